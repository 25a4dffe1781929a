/*
 * Runs the in-level menus: it ends the game once the shared ball count reaches zero, toggles pause
 * with Escape, and offers restart and main-menu actions. Pausing freezes time and disables the
 * _Player and control1 components on playerscript, so nothing moves or throws. The ad counting
 * also used by _Player runs here once per instance, on either the first pause or the first time
 * the balls run out.
 */
using UnityEngine;

public class guiscript : MonoBehaviour {
	
	public GameObject pausepanel;
	public GameObject hud2;
	public GameObject playerscript;
	public GameObject pausebutton;
	public GameObject gameoverpanel;
	public GameObject back1;
	
	public GameObject adpanel;
	
	private bool ispaused;
	
	
	
	private bool isadshow;
	// Use this for initialization
	void Start () {
		
		isadshow = true;
		
		PlayerPrefs.SetInt ("ADs_on", 0);
		
		pausepanel.SetActive (false);

		gameoverpanel.SetActive (false);

	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame while the player is out of balls; the count is clamped to 0 and
		// gameover is invoked after 0.3 s of scaled time.
		if (control1.ballleft <= 0) {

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


						control1.ballleft = 0;
						Invoke ("gameover", 0.3f);
				}


		// Escape pauses the game while it is running and resumes it while it is paused.
		if (Input.GetKeyDown (KeyCode.Escape) && !ispaused) {		
			pause ();
		} else if (Input.GetKeyDown (KeyCode.Escape) && ispaused) {		
			resume ();		
		}
	}

	public void restart ()
	{	
		Application.LoadLevel (Application.loadedLevel);
		// The time scale is global and survives scene loads, so it is restored here as well.
		Time.timeScale = 1;
	}

	public void pause ()
	{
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

		Time.timeScale = 0;
		pausepanel.SetActive (true);

		back1.SetActive (true);
		playerscript.GetComponent<_Player> ().enabled = false;
		playerscript.GetComponent<control1> ().enabled = false;
		pausebutton.SetActive (false);
		ispaused = true;
	}

	public void resume ()
	{
		Time.timeScale = 1;
		pausepanel.SetActive (false);
		back1.SetActive (false);
		playerscript.GetComponent<_Player> ().enabled = true;
		playerscript.GetComponent<control1> ().enabled = true;
		pausebutton.SetActive (true);
		ispaused = false;
	}
	void gameover ()
	{
		gameoverpanel.SetActive (true);
		back1.SetActive (true);
		Time.timeScale = 0;
		hud2.SetActive (false);
		
	}

	public void mainmenu ()
	{
		// Loads scene index 0 and restores the time scale, for the same reason as restart.
		Application.LoadLevel (0);
		Time.timeScale = 1;
	}
}
