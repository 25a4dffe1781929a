using UnityEngine;

public class rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Adds 0.3 degrees about local Z per frame, plus 6 on level6, so the spin speed depends on
		// frame rate.
		transform.localEulerAngles += new Vector3(0, 0, 0.3f);
		if(Application.loadedLevelName=="level6")
		{
			transform.localEulerAngles += new Vector3(0, 0, 6f);
		}
	}
}
