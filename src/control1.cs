/*
 * Holds the shared ball count, sets it for the level at start, and launches a ball on each left
 * click.
 */
using UnityEngine;

public class control1 : MonoBehaviour {
	
	public Rigidbody sphere;
	public GameObject instanite;

	/// <summary>
	/// Static so _Player and guiscript can read and change it: 25 for levels 1 to 3, 35 for levels
	/// 4 and 5, 40 for levels 6 and 7, and 45 for levels 8 to 10. Other scene names keep the
	/// previous value.
	/// </summary>
	public static int ballleft;


	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName=="level1" || Application.loadedLevelName=="level2" || Application.loadedLevelName=="level3")
		{
			ballleft = 25;
		}
		else if(Application.loadedLevelName=="level4" || Application.loadedLevelName=="level5")
		{
			ballleft = 35;
		}
		else if(Application.loadedLevelName=="level6" ||Application.loadedLevelName=="level7")
		{
			ballleft = 40;
		}
		else if(Application.loadedLevelName=="level8" || Application.loadedLevelName=="level9" || Application.loadedLevelName=="level10")
		{
			ballleft = 45;
		}



	}

		private void Update()
		{

			if (Input.GetMouseButtonDown (0)) {

	
			ballleft--;
			
			Vector3 screenpoint = Input.mousePosition;
			// The cursor is projected 20 units in front of the camera, and the throw force is the
			// offset from this object to that point times 100, so farther points throw harder.
			screenpoint.z = 20;
			
			Vector3 worldpoint = Camera.main.ScreenToWorldPoint (screenpoint);
			Rigidbody ball = Instantiate (sphere, instanite.transform.position, Quaternion.identity);
			ball.AddForce((worldpoint - transform.position) * 100);
			}

				}



		}
