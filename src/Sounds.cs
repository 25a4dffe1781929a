/*
 * Enables or disables the music and sound sources at start from saved flags: 2 disables, 0
 * enables, and other values leave each source as it is.
 */
using UnityEngine;
 
public class Sounds : MonoBehaviour {
 public AudioSource aud;
 public AudioSource aud1;
 public AudioClip psound;
 public AudioClip gsound;
 public AudioClip collidesound;
 
  void Start ()
  {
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
  }
 
 void Update ()
    {
    }
}
