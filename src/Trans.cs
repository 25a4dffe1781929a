/*
 * Sets Time.timeScale to 1 at start, restoring normal speed.
 */
using UnityEngine;
 
public class Trans : MonoBehaviour {
  void Start ()
  {
   Time.timeScale = 1f;
  }
 
 void Update ()
    {
    }
}
