using UnityEngine;

public class camscript : MonoBehaviour {

	private Rigidbody rd;
	// Use this for initialization
	void Start () {
		rd = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The force is added once per rendered frame, so the push depends on frame rate.
		rd.AddForce (transform.forward * 1000.5f);
	}
}
