using UnityEngine;

public class camscript : MonoBehaviour {

	private Rigidbody body;
	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The force is added once per rendered frame, so the push depends on frame rate.
		body.AddForce (transform.forward * 1000.5f);
	}
}
