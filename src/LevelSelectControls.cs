/*
 * Draws an area selection screen with a title, a Back button to game mode selection and two icon
 * buttons that each load a level set scene. Update moves this object and shifts InputVector with
 * one-finger drags scaled by speed.
 */
using System;
using UnityEngine;
using Boo;
[ExecuteInEditMode(), Serializable]
public class LevelSelectControls : MonoBehaviour
{
	public Vector2 scrollViewVector = Vector2.zero;
	public string innerText = "I am inside the ScrollView";
	public GUISkin ToppleTowerGUISkin;
	public GUISkin ToppleTowersGUIStyle;
	public GUISkin ToppleTowersGUIStyleHighRes;
	//Scroll Code
	public int Xinput;
	public Vector2 InputVector;
	public Texture2D BackgroundTexture;
	public Texture LevelIcon1;
	public Texture LevelIcon2;
	public Texture LevelIcon3;
	public Texture LevelIcon4;
	public Texture LevelIcon5;
	public Texture LevelIcon6;
	public Texture LevelIcon7;
	public Texture LevelIcon8;
	public Texture LevelIcon9;
	
	public int touchZoneWidth = 60;
	public int touchZoneHeight = 60;
	
	private bool leftStickDown;
	private bool rightStickDown;
	private Rect leftStickBounds;
	private Vector2 leftStickCenter;
	
	private int leftStickTouchId = -1;
	private int rightStickTouchId = -1;
		
	public float speed = 100;
	

	
	
	public void OnGUI(){
		
		
		if(Screen.width <= 500){
			GUI.skin = ToppleTowersGUIStyle;
		}
		if (Screen.width >= 500){
			GUI.skin = ToppleTowersGUIStyleHighRes;
		}
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.BackgroundTexture);
		
		GUI.Label (new Rect(Screen.width/12,20,Screen.width/1,Screen.height/6),"Area Selection",GUI.skin.GetStyle("Title"));
		
		if(GUI.Button(new Rect(2,10,Screen.width/6,Screen.height/7),"Back"))
		{
			
			Application.LoadLevel("ToppleTowersGameModeSelection");
			
		}
		
		
		
		
		
		// The skin is switched after the title and Back button so that only the icon buttons use
		// ToppleTowerGUISkin; the next call picks a skin by width again first.
		GUI.skin = ToppleTowerGUISkin;

		// Icons are squares a quarter of the screen height on a side; on a 1024-wide screen they
		// start near x 351 and x 569.
		if(GUI.Button(new Rect((Screen.width/2.92f),Screen.height/5,Screen.height*0.25f,Screen.height*0.25f),LevelIcon1)){
			
			Application.LoadLevel("ToppleTowersLevelSet2");
		}
		if(GUI.Button(new Rect((Screen.width/1.8f),Screen.height/5,Screen.height*0.25f,Screen.height*0.25f),LevelIcon2)){
			
			Application.LoadLevel("ToppleTowersLevelSet3");
		}
		
	
	
		
	}
	
		
	/// <summary>
	/// Only the first touch in its Moved phase is handled; taps and resting fingers change nothing.
	/// </summary>
	public void Update(){
		if(Input.touchCount > 0)
{
    if(Input.GetTouch(0).phase == TouchPhase.Moved)
    {
			Vector2 theDelta = Input.GetTouch(0).deltaPosition; 
        transform.Translate(-theDelta.x*speed,-theDelta.y*speed,0);
		// y is reset to 0 and x falls by the horizontal drag times speed; at speed 100, a 3-pixel
		// rightward drag subtracts 300.
		InputVector = new Vector2(InputVector.x - theDelta.x*speed, 0);
    }
}
}
}
