/*
 * Lists one button per LevelTitles entry, each loading the scene at build index LevelStart plus
 * its position, and draws a tick beside levels whose saved flag is 1.
 */
using System;
using UnityEngine;
using Boo;
[ExecuteInEditMode(), Serializable]
public class LevelSetSelect : MonoBehaviour
{
	public GUISkin ToppleTowersGUIStyle;
	public GUISkin ToppleTowersGUIStyleHighRes;
	public int LevelStart;
	public Texture2D BackgroundTexture;
	public Texture2D TickTexture;
	public string MainTitle;
	public string[] LevelTitles;
	
	public void OnGUI(){
		if(Screen.width <= 500){
			GUI.skin = ToppleTowersGUIStyle;
		}
		if (Screen.width >= 500){
			GUI.skin = ToppleTowersGUIStyleHighRes;
		}
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.BackgroundTexture);
		
		GUI.Label (new Rect(Screen.width/12,20,Screen.width/1,Screen.height/6),MainTitle,GUI.skin.GetStyle("Title"));
		
		if(GUI.Button(new Rect(2,10,Screen.width/6,Screen.height/7),"Back"))
		{
			
			// The Back target depends on the current scene's build index: 70 or above returns to
			// the extra level select.
			if(Application.loadedLevel >= 70){
				Application.LoadLevel("ToppleTowersExtraLevelSelect");
				
			}
			else{
				Application.LoadLevel("ToppleTowersLevelSelect");
				
			}
	
		}
		
		for(int i=0; i<=LevelTitles.Length - 1; i++)
		{
			
			
			
			// Rows start at a fifth of the screen height and step by height/6.1; at a height of
			// 610, row i sits at 122 + 100i.
			if(GUI.Button(new Rect(Screen.width/2 - Screen.width/3,Screen.height/5+((Screen.height/6.1f)*i),Screen.width/1.5f,Screen.height/7),LevelTitles[i]))
			{
				
				Application.LoadLevel(LevelStart + i);
				
			}
			
			// The key is built from the build index, so LevelStart 10 with i 2 reads "Level12".
			if(PlayerPrefs.GetInt("Level" + (LevelStart + i)) == 1){
				GUI.Label (new Rect(Screen.width*7/8,Screen.height/5+((Screen.height/6.1f)*i),Screen.height/7,Screen.height/7),TickTexture);
				
			}
			
		}
		
		
	
	}

	
	
}
