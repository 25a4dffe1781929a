/*
 * Shows an interstitial ad whenever the saved ADs_on flag is 1, then clears the flag so later
 * frames skip it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class clicktoloadinterstitial : MonoBehaviour
{
 
  void Start ()
  {
    AdmobVNTIS_Interstitial inter = AdmobVNTIS_Interstitial._get();
    // The ad-opened handler is attached only if an interstitial instance exists.
    if (inter != null)
    inter.OnAdOpened += callThisMethodWhenAdOpened;
 
    }
 
  void Update (){
    if (PlayerPrefs.GetInt ("ADs_on") == 1) {
      AdmobVNTIS_Interstitial._showInterstitialImmediately();
      PlayerPrefs.SetInt ("ADs_on", 0);
    }
    }
    private void callThisMethodWhenAdOpened()
  {
     
  }
}
