/*
 * Main-menu controller: it switches between the main HUD and the levels, help and settings panels,
 * opens a quit prompt on Escape, and stores the music and sound choices in preferences. Update
 * polls those preferences every frame to enable the menu music and show the matching on or off
 * button, so a settings change shows at once.
 */
using UnityEngine;
using UnityEngine.UI;
public class menuscript : MonoBehaviour {
	
	public GameObject hud;
	public GameObject levelspanel;
	public GameObject helppanel;
	public GameObject settingpanel;
	
	public GameObject soundonbutton;
	public GameObject soundoffbutton;
	
	public GameObject musiconbutton;
	public GameObject musicoffbutton;
	
	public GameObject quitpanel;
	
	/// <summary>
	/// isquit is true while the quit panel is open; notquit blocks that panel while a submenu is
	/// open.
	/// </summary>
	private bool isquit;
	
	private bool notquit;

	public AudioSource mainaud;

	/// <summary>
	/// Copied from preferences at start only and not refreshed when the settings change.
	/// </summary>
	public int  musicplay,soundplay;
	
	
	// Use this for initialization
	void Start () {
		
		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		levelspanel.SetActive(false);
		hud.SetActive(true);
		settingpanel.SetActive(false);
		helppanel.SetActive(false);
		quitpanel.SetActive(false);
		musicplay=PlayerPrefs.GetInt("playmusic");
		soundplay=PlayerPrefs.GetInt("playsound");



		

	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape opens the quit prompt only when no submenu is open, and closes the prompt if it
		// is already open.
		if(Input.GetKeyDown(KeyCode.Escape) && !isquit && !notquit)
		{
			quitpanel.SetActive(true);
			isquit=true;
			
		}else if(Input.GetKeyDown(KeyCode.Escape) && isquit)
		{
			
			quitpanel.SetActive(false);
			isquit=false;
		}
				
		// A value of 2 means off and 0 means on; a missing key reads as 0, so music and sound
		// default to on.
		if(PlayerPrefs.GetInt("playmusic")==2)
		{
			mainaud.enabled=false;
			musicoffbutton.SetActive(true);
	     	musiconbutton.SetActive(false);
		}
		if(PlayerPrefs.GetInt("playmusic")==0)
		{
			mainaud.enabled=true;
			musicoffbutton.SetActive(false);
	     	musiconbutton.SetActive(true);
		}
		
		
		if(PlayerPrefs.GetInt("playsound")==2)
		{
			soundoffbutton.SetActive(true);
	     	soundonbutton.SetActive(false);
		}
		if(PlayerPrefs.GetInt("playsound")==0)
		{
			soundonbutton.SetActive(true);
	     	soundoffbutton.SetActive(false);
		}
		
		
		
	}
	
	/// <summary>
	/// Each method that opens a panel sets notquit, and its closing partner (home, cross or cross1)
	/// clears it.
	/// </summary>
	public void play()
	{
		notquit=true;
		
		hud.SetActive(false);
		levelspanel.SetActive(true);
        
	}
	
	public void home()
	{
		notquit=false;
		
		hud.SetActive(true);
		levelspanel.SetActive(false);
        
	}
	
	public void help()
	{
		notquit=true;
		helppanel.SetActive(true);
		hud.SetActive(false);
		
	}
	
	public void cross()
	{
		notquit=false;
		helppanel.SetActive(false);
		hud.SetActive(true);
		
	}
	
	public void setting()
	{
		notquit=true;
		settingpanel.SetActive(true);
		hud.SetActive(false);
		
	}
	
	public void cross1()
	{
		notquit=false;
		settingpanel.SetActive(false);
		hud.SetActive(true);
	}
	
	public void fb_page()
	{
		Application.OpenURL("https://www.facebook.com/examplegames/");
	}


	/// <summary>
	/// Only saves the choice; _Player reads playsound when a level starts.
	/// </summary>
	public void soundoff()
	{
		PlayerPrefs.SetInt("playsound",2);		
	}
	
	public void soundon()
	{
		PlayerPrefs.SetInt("playsound",0);		
	}
	
	public void musicoff()
	{
		PlayerPrefs.SetInt("playmusic",2);		
	}
	
	public void musicon()
	{
		PlayerPrefs.SetInt("playmusic",0);		
	}
	
	public void yes()
	{
		Application.Quit();
	}
	
	public void no()
	{
		quitpanel.SetActive(false);
		isquit=false; 
	}
	
	
	
}
