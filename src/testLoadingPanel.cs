using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class testLoadingPanel : MonoBehaviour 
{
	public Slider load;
	private bool loading;		
	
	// Use this for initialization
	void Start () 
	{
		loading=false;
		load.value=0f;
		Time.timeScale=1;
		
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// Fills at 0.35 per second and passes 0.9 after about 2.6 s. The loading flag keeps the
		// load from running twice.
		load.value+=0.35f*Time.deltaTime;
		
		if(load.value>0.9f && !loading)
		{
			
			LoadNewLevel();
			loading=true;
		}
	}
	
	void LoadNewLevel()
	{
		
		// Loads build index 1.
		SceneManager.LoadScene(1);
		
	}
}
