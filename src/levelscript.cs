/*
 * Level-select screen: at start it hides each lock object whose number is at most the stored
 * "unlock" value, and each button method loads one level by scene name.
 */
using UnityEngine;

public class levelscript : MonoBehaviour {
	
	public GameObject lock2;
	public GameObject lock3;
	public GameObject lock4;
	public GameObject lock5;
	public GameObject lock6;
	public GameObject lock7;
	public GameObject lock8;
	public GameObject lock9;
	public GameObject lock10;
	
	
	// Use this for initialization
	void Start () {
		
		// With no saved value GetInt returns 0, so every lock stays visible; for example, an
		// unlock value of 4 hides lock2, lock3 and lock4.
		if(PlayerPrefs.GetInt("unlock")>=2)
		{
			lock2.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=3)
		{
			lock3.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=4)
		{
			lock4.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=5)
		{
			lock5.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=6)
		{
			lock6.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=7)
		{
			lock7.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=8)
		{
			lock8.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=9)
		{
			lock9.SetActive(false);
		}
		if(PlayerPrefs.GetInt("unlock")>=10)
		{
			lock10.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// level1 to level10 each load the scene of the same name; level1 has no lock object.
	/// </summary>
	public void level1()
	{
		Application.LoadLevel("level1");
	}
	
	public void level2()
	{
		Application.LoadLevel("level2");
	}
	
	public void level3()
	{
		Application.LoadLevel("level3");
	}
	
	public void level4()
	{
		Application.LoadLevel("level4");
	}
	
	public void level5()
	{
		Application.LoadLevel("level5");
	}
	
	public void level6()
	{
		Application.LoadLevel("level6");
	}
	
	public void level7()
	{
		Application.LoadLevel("level7");
	}
	
	public void level8()
	{
		Application.LoadLevel("level8");
	}
	
	public void level9()
	{
		Application.LoadLevel("level9");
	}
	
	public void level10()
	{
		Application.LoadLevel("level10");
	}
}
