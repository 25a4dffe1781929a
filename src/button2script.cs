/*
 * When a ball hits this object, it starts both door animations and disables the collider object.
 * In level3, level5, level7 and level10 it also spawns the admob prefab, at most once per
 * instance, because isadshow is cleared after the first spawn.
 */
using UnityEngine;

public class button2script : MonoBehaviour {

	public GameObject leftdoor1;
	public GameObject rightdoor1;
	public GameObject playerscript1;
	public GameObject colliderr;
	public GameObject admob;
	
	private bool isadshow = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnCollisionEnter(Collision _col)
	{
		if(_col.gameObject.tag=="ball")
		{
			leftdoor1.GetComponent<Animator> ().enabled = true;
			rightdoor1.GetComponent<Animator> ().enabled = true;
			
			colliderr.SetActive(false);
			if(Application.loadedLevelName=="level3" || Application.loadedLevelName=="level5" || Application.loadedLevelName=="level7" || Application.loadedLevelName=="level10")
			{
				if (isadshow)
				{
					Instantiate (admob);
					isadshow = false;
				}
			}
		}
	}
}
