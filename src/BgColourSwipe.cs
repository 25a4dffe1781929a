/*
 * Cycles a UI Image's colour by moving its red, green and blue channels down toward 0 and back up
 * to 1, each at its own rate, on a cached copy that is written back every frame.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class BgColourSwipe : MonoBehaviour {
 private Color color;
 private bool isRedFalling, isGreenFalling, isBlueFalling;
 // Use this for initialization
 void Start () {
   
  isRedFalling = true;
  isGreenFalling = true;
  isBlueFalling = true;
  color = GetComponent<Image> ().color;
 }
 
 // Update is called once per frame
 void Update () {
  // A channel's direction flips only after it has passed a bound, so it can sit slightly outside 0
  // to 1 for a frame.
  if(color.r<=0){
   isRedFalling = false;
  }
  if(color.r>=1){
   isRedFalling = true;
  }
 
 
  if(color.g<=0){
   isGreenFalling = false;
  }
  if(color.g>=1){
   isGreenFalling = true;
  }
 
 
  if(color.b<=0){
   isBlueFalling = false;
  }
  if(color.b>=1){
   isBlueFalling = true;
  }
 
  // Rates are per second; red falls at 0.1, so going from 1 to 0 takes about 10 seconds.
  if(isRedFalling == true){
   color.r -= 0.1f * Time.deltaTime;
  }
  else{
   color.r += 0.2f * Time.deltaTime;
  }
 
  if(isGreenFalling == true){
   color.g -= 0.3f * Time.deltaTime;
  }
  else{
   color.g += 0.4f * Time.deltaTime;
  }
 
  if(isBlueFalling == true){
   color.b -= 0.5f * Time.deltaTime;
  }
  else{
   color.b += 0.6f * Time.deltaTime;
  }
   GetComponent<Image> ().color = new Color (color.r, color.g, color.b, color.a);
 
 }
}
