/*
 * Handles a thrown ball's hits: enemy, friend and glass pieces are knocked loose and the ball is
 * removed shortly after, while scoring triggers set static flags. Those flags are shared by every
 * instance and reset whenever any ball starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class ThrowPlayerObj : MonoBehaviour {
 /// <summary>
 /// Unlike the score and sound flags, isHit is not cleared in Start.
 /// </summary>
 public static bool isHit = false;
 public static bool scoreblue;
 public static bool scorered;
 public static bool scoregreen;
 public float force;
 /// <summary>
 /// These are the highest sibling indexes hit so far, kept per instance, so each new ball counts
 /// from 0 again.
 /// </summary>
 int highestfriend = 0;
 int highestenemy = 0;
 public static bool glasssound;
 
  void Start ()
  {
   scorered = false;
   scoreblue = false;
   scoregreen = false;
   glasssound = false;
  }
 
 void Update ()
 {
 }
 
 void OnCollisionEnter(Collision _col)
  {
      if (_col.gameObject.tag == "enemy") {
    glasssound = true;
   _col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-200f,0f,0f));
    var index = _col.gameObject.transform.GetSiblingIndex ();
    // highestenemy only grows, so every child up to the highest index hit so far is released. Hitting
    // index 3 frees children 0 to 3. This needs each of those root children to have a Rigidbody.
    if (index > highestenemy) {
     highestenemy = index;
    }
    for (int i=0; i<=highestenemy; i++) {
     _col.gameObject.transform.root.GetChild (i).GetComponent<Rigidbody> ().useGravity = true;
     _col.gameObject.transform.root.GetChild (i).GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
    }
    Destroy (gameObject, 0.1f);
   }
   if (_col.gameObject.tag == "friend") {
    // Friends are pushed along the ball's forward direction scaled by force, while enemies and
    // glass get a fixed push toward negative x.
    _col.gameObject.GetComponent<Rigidbody> ().AddForce (transform.forward * force);
    var index = _col.gameObject.transform.GetSiblingIndex ();
    if (index > highestfriend) {
     highestfriend = index;
    }
    for (int i=0; i<=highestfriend; i++) {
     _col.gameObject.transform.root.GetChild (i).GetComponent<Rigidbody> ().useGravity = true;
     _col.gameObject.transform.root.GetChild (i).GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
    }
    Destroy (gameObject, 0.1f);
   }
 
   // Glass is freed on its own, without releasing its siblings.
   if (_col.gameObject.tag == "fglass") {
    glasssound = true;
    _col.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
    _col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-200f,0f,0f));
    _col.gameObject.GetComponent<Rigidbody> ().useGravity = true;
    Destroy (gameObject, 0.1f);
    }
   if (_col.gameObject.tag == "destroyer") {
    // The method is found by name after 0.2 seconds, so renaming destroyball stops the removal.
    Invoke ("destroyball", 0.2f);
   }
  }
 void destroyball()
 {
  Destroy (gameObject);
 }
 void OnTriggerEnter (Collider col)
  {
      if (col.gameObject.tag == "friend") {
    isHit = true;
   }
      if (col.gameObject.tag == "baller") {
    scoregreen = true;
    // Turning off the scorer's BoxCollider stops it from triggering again, so each scorer sets its
    // flag only once.
    col.gameObject.GetComponent<BoxCollider> ().enabled = false;
   }
   if (col.gameObject.tag == "scorerred") {
    scorered = true;
    col.gameObject.GetComponent<BoxCollider> ().enabled = false;
   }
   if (col.gameObject.tag == "scorerblue") {
    scoreblue = true;
    col.gameObject.GetComponent<BoxCollider> ().enabled = false;
   }
  }
 private void restart()
    {
        Application.LoadLevel (Application.loadedLevel);
    }
}
