/*
 * Moves the player forward at a slowly rising speed, turns static hit flags from ThrowPlayerObj
 * into score and ball changes, and ends the level either by reaching a per-level score target or
 * by hitting a finish door. Each frame Update reads and clears the flags, refreshes the HUD texts
 * from counter and the static control1.ballleft, then compares counter with the target for the
 * loaded scene. Both endings freeze time and show a panel. Completion also records progress in the
 * "unlock" preference that levelscript reads. Both endings share one per-scene ad-count step
 * guarded by isadshow.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Player : MonoBehaviour
{
		/// <summary>
		/// Score for this scene; it starts at the inspector value and only grows, by 5 or 10 per
		/// scored hit.
		/// </summary>
		public int counter;

		public GameObject ballpanel;
		public Text ballcount;
		public Text scorecount;
		public Text targetcount;

		public GameObject gameoverpanel1;

		public GameObject back;
		public GameObject hud1;
	
		public GameObject adpanel;
	
		public float speed;
		private int levelnumber;
	
		/// <summary>
		/// Static, so it outlives this instance; it is set true when the level is completed or
		/// lost.
		/// </summary>
		public static bool nopause;

		public GameObject highglass1;
		public GameObject levelcomplete;
		private bool trailcomplete;

		public GameObject smallglass1;
		public GameObject highglass2;
		
		private bool isadshow;
	
		public GameObject admob;
	
		public AudioSource aud;
		public AudioSource aud1;
		public AudioClip psound;
		public AudioClip gsound;
		public AudioClip collidesound;
	
		void Start ()
		{
				// Resets the global time scale, which a pause, completion or game over in an
				// earlier scene may have left at 0.
				Time.timeScale = 1;
				isadshow = true;
				if (!PlayerPrefs.HasKey ("owngamead"))
						PlayerPrefs.SetInt ("owngamead", 0);

				// ADs_on is cleared at every scene start; loadpanel and gameoverr set it back to
				// 1.
				PlayerPrefs.SetInt ("ADs_on", 0);
				// A preference value of 2 disables the audio source and 0 enables it; any other
				// value leaves the inspector state.
				if (PlayerPrefs.GetInt ("playmusic") == 2) {
						aud1.enabled = false;
				}
				if (PlayerPrefs.GetInt ("playmusic") == 0) {
						aud1.enabled = true;
				}
				if (PlayerPrefs.GetInt ("playsound") == 2) {
						aud.enabled = false;
				}
				if (PlayerPrefs.GetInt ("playsound") == 0) {
						aud.enabled = true;
				}
				levelcomplete.SetActive (false);
				ballpanel.SetActive (false);
				gameoverpanel1.SetActive (false);
		}

		void FixedUpdate ()
		{
				// Adds 0.0007 per physics step, so the forward speed keeps growing for as long as
				// the scene runs.
				speed += 0.0007f;
		}

		void Update ()
		{
	
				// The distance moved each frame is speed times the frame's duration, so movement
				// does not depend on frame rate.
				transform.position += transform.forward * speed * Time.deltaTime;

				if (Application.loadedLevelName == "level6" || Application.loadedLevelName == "level7") {
						if (Vector3.Distance (highglass1.transform.position, transform.position) < 115) {
						}

				}
				if (Application.loadedLevelName == "level6" || Application.loadedLevelName == "level7") {
						if (Vector3.Distance (smallglass1.transform.position, transform.position) < 85) {
						}
				}
				if (Application.loadedLevelName == "level6" || Application.loadedLevelName == "level7") {
						if (Vector3.Distance (highglass2.transform.position, transform.position) < 117) {
						}
				}

				// Each flag is cleared right after use, so one hit is counted once and not on
				// every frame it stays set.
				if (ThrowPlayerObj.scorered) {
						aud.PlayOneShot (psound, 1);
						counter += 5;
						ThrowPlayerObj.scorered = false;
				}
				if (ThrowPlayerObj.scoreblue) {
						aud.PlayOneShot (psound, 1);
						counter += 10;
						ThrowPlayerObj.scoreblue = false;
				}
				if (ThrowPlayerObj.scoregreen) {
						aud.PlayOneShot (psound, 0.5f);
						// Green hits give balls instead of points, adding 3 to the shared static
						// ball count.
						control1.ballleft += 3;
						ThrowPlayerObj.scoregreen = false;
				}
				if (ThrowPlayerObj.glasssound) {
						aud.PlayOneShot (gsound, 0.5f);
						ThrowPlayerObj.glasssound = false;
				}

				ballcount.text = control1.ballleft.ToString ();
				scorecount.text = counter.ToString ();	
		
		// The target for each scene is 80 for level1, rising to 350 for level10; a scene with any
		// other name shows no target and never completes this way.
		if (Application.loadedLevelName == "level1") {
			
			targetcount.text = "80";
			// Once the target is reached this branch runs every frame; the 0.05 s delay runs on
			// scaled time, and loadpanel sets the time scale to 0.
			if (counter >= 80) {
								Invoke ("loadpanel", 0.05f);
								nopause = true;
			}
			
		} else if (Application.loadedLevelName == "level2") {
			
			targetcount.text = "100";
			if (counter >= 100) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level3") {
			
			targetcount.text = "120";
			
			if (counter >= 120) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level4") {
			
			targetcount.text = "150";
			
			if (counter >= 150) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level5") {
			
			targetcount.text = "170";
			
			if (counter >= 170) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level6") {
			
			targetcount.text = "180";
			
			if (counter >= 180) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level7") {
			
			targetcount.text = "200";
			
			if (counter >= 200) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level8") {
			
			targetcount.text = "240";
			
			if (counter >= 240) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level9") {
			
			targetcount.text = "300";
			
			if (counter >= 300) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
			
		} else if (Application.loadedLevelName == "level10") {
			
			targetcount.text = "350";
			
			if (counter >= 350) {
								nopause = true;
								Invoke ("loadpanel", 0.05f);
			}
		}

	}

	public void loadpanel()
	{
		// Ad counting for levels 1 to 3: owngamead goes up by one per ending, and when it passes 2
		// (for example from 2 to 3) ADs_on is set and the count resets to 0; otherwise the ad
		// panel is shown. Other levels set ADs_on every time.
		if (isadshow) {
			if (Application.loadedLevelName == "level1" || Application.loadedLevelName == "level2" || Application.loadedLevelName == "level3") {
								PlayerPrefs.SetInt ("owngamead", PlayerPrefs.GetInt ("owngamead") + 1);
								if (PlayerPrefs.GetInt ("owngamead") > 2) {
										PlayerPrefs.SetInt ("ADs_on", 1);
										PlayerPrefs.SetInt ("owngamead", 0);
								} else {
										adpanel.SetActive (true);
								}
						} else
								PlayerPrefs.SetInt ("ADs_on", 1);
						// Cleared so that later calls in the same scene skip the counting and do
						// not raise owngamead again.
						isadshow = false;
				}
				// Keeps only the highest scene index reached; levelscript hides lock N when this
				// value is at least N.
				if (PlayerPrefs.GetInt ("unlock") < Application.loadedLevel)
						PlayerPrefs.SetInt ("unlock", Application.loadedLevel);
				back.SetActive (true);
				levelcomplete.SetActive (true);
				// Freezes physics, movement and pending scaled-time invokes until a scene load or
				// a time reset.
				Time.timeScale = 0;
				hud1.SetActive (false);
		}

		/// <summary>
		/// An enemy hit only switches on the enemy's gravity so it falls; touching the finish door
		/// plays a sound and ends the game after half a second.
		/// </summary>
		void OnCollisionEnter (Collision col)
		{	
				if (col.gameObject.tag == "enemy") {
						col.gameObject.GetComponent<Rigidbody> ().useGravity = true;
				}
				if (col.gameObject.tag == "finishdoor") {
						aud.PlayOneShot (collidesound, 2);
						Invoke ("gameoverr", 0.5f);
				}

		}

		void hidepanel ()
		{
				ballpanel.SetActive (false);
		}

		void OnTriggerEnter (Collider col)
		{
				// Touching a friend costs 5 balls unless ThrowPlayerObj.isHit is set; the ball
				// panel then shows for 0.65 s.
				if (!ThrowPlayerObj.isHit && col.gameObject.tag == "friend") {
						aud.PlayOneShot (collidesound, 2);
						control1.ballleft -= 5;
						ballpanel.SetActive (true);
						Invoke ("hidepanel", 0.65f);
				}
		}
		
		void OnTriggerExit (Collider col)
		{
				if (col.gameObject.tag == "friend") {
						ThrowPlayerObj.isHit = false;
						ThrowPlayerObj.glasssound = false;
						// The friend object is disabled on exit so it cannot trigger the penalty
						// again.
						col.gameObject.SetActive (false);
				}
		}
	
		/// <summary>
		/// next1 to next9 each load, by scene name, the level that follows their number.
		/// </summary>
		public void next1 ()
		{
				Application.LoadLevel ("level2");

		}

		public void next2 ()
		{
				Application.LoadLevel ("level3");
		}

		public void next3 ()
		{
				Application.LoadLevel ("level4");
		}

		public void next4 ()
		{
				Application.LoadLevel ("level5");
		}

		public void next5 ()
		{
				Application.LoadLevel ("level6");
		}

		public void next6 ()
		{
				Application.LoadLevel ("level7");
		}

		public void next7 ()
		{
				Application.LoadLevel ("level8");

		}

		public void next8 ()
		{
				Application.LoadLevel ("level9");
		}

		public void next9 ()
		{
				Application.LoadLevel ("level10");
		}
	/// <summary>
	/// Shows the game-over panels and freezes time, then runs the same once-per-scene ad counting
	/// as loadpanel.
	/// </summary>
	public void gameoverr()
	{
		adpanel.SetActive(true);
		gameoverpanel1.SetActive (true);
		back.SetActive(true);
		Time.timeScale = 0;
		hud1.SetActive(false);
		nopause = true;
		
		if (isadshow) {
			if (Application.loadedLevelName == "level1" || Application.loadedLevelName == "level2" || Application.loadedLevelName == "level3") {
				PlayerPrefs.SetInt ("owngamead", PlayerPrefs.GetInt ("owngamead") + 1);
				if (PlayerPrefs.GetInt ("owngamead") > 2) {
					PlayerPrefs.SetInt ("ADs_on", 1);
					PlayerPrefs.SetInt ("owngamead", 0);
				} else {
					adpanel.SetActive (true);
				}
			} else
				PlayerPrefs.SetInt ("ADs_on", 1);
			isadshow = false;
		}
	}
}
