using UnityEngine;

public class tirerotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Adds 3 degrees per frame, so the spin speed depends on frame rate.
		transform.localEulerAngles += new Vector3(0, 0, 3);

	}
}
