/*
 * Draws a full-screen mode menu on every GUI pass, choosing a skin by screen width, and loads the
 * start screen, tutorial set or level select scene when the matching button is pressed.
 */
using System;
using UnityEngine;
using Boo;
[Serializable]
public class GameModeControls : MonoBehaviour
{
	public Texture2D BackgroundTexture;
	public GUISkin ToppleTowersGUIStyle;
	public GUISkin ToppleTowersGUIStyleHighRes;

	
	public void OnGUI(){

		
		Time.timeScale = 0.004f;
		
		// At exactly 500 pixels both tests pass and the high-res skin is the one kept.
		if(Screen.width <= 500){
			GUI.skin = ToppleTowersGUIStyle;
		}
		if (Screen.width >= 500){
			GUI.skin = ToppleTowersGUIStyleHighRes;
		}
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.BackgroundTexture);
		
		if(GUI.Button(new Rect(2,10,Screen.width/6,Screen.height/7),"Back"))
		{
			
			Application.LoadLevel("ToppleTowersStartScreen");
			
		}
		
		
		// The top edge is height minus height/1.5, a third of the way down; a 900-pixel height
		// gives 300.
		if(GUI.Button(new Rect(Screen.width/5,Screen.height-Screen.height/1.5f,Screen.width/4,Screen.height/5),"Tutorial"))
		{
			
			Application.LoadLevel("ToppleTowersLevelSet1");
			
		}
		
		if(GUI.Button(new Rect(Screen.width/5,Screen.height-Screen.height/3,Screen.width/4,Screen.height/5),"Main Game"))
		{
			
			Application.LoadLevel("ToppleTowersLevelSelect");
			
			
		}
		
		
		
		
	}
}
