/*
 * Runs the graphics preference screen: Start loads three saved quality indexes, and OnGUI lets the
 * player change them in selection grids, saving them only when Back is pressed. ConfirmDefaults
 * switches between the settings panel at 0 and a yes/no reset prompt at 1. Confirming writes fixed
 * defaults for other preference keys and sets DefaultsReset so a notice appears on the settings
 * panel.
 */
using System;
using UnityEngine;
using Boo;
using Boo.Lang.Runtime;
[ExecuteInEditMode(), Serializable]
public class GraphicsPreferencecontrols : MonoBehaviour
{
	public GUISkin ToppleTowersGUIStyle;
	public GUISkin ToppleTowersGUIStyleHighRes;
	public bool ToggleXInvert = true;
	public bool ToggleYInvert = true;
	public bool DynamicLighting = true;
	public bool DynamicReflections = true;
	public Texture2D BackgroundTexture;
	/// <summary>
	/// Holds boxed ints compared through RuntimeServices.EqualityOperator; a null value matches
	/// neither panel.
	/// </summary>
	public object ConfirmDefaults;
	/// <summary>
	/// Stays null until the reset is confirmed, so the notice shows only after that.
	/// </summary>
	public object DefaultsReset;
	public object ShaderselectionGridInt;
	public string[] ShaderselectionStrings = new string[]{"Low Quality", "High Quality"};
	public object DefinitionselectionGridInt;
	public string[] DefinitionselectionStrings = new string[]{"Low", "Medium", "High", "Native"};
	public object SmokeselectionGridInt;
	public string[] SmokeselectionStrings = new string[]{"Off", "Low", "High", "Physics Based"};
	
	
	
	
	public void Start(){
		
		
			ConfirmDefaults = 0;
			
		// PlayerPrefs.GetInt gives 0 for a missing key, so a first run selects the first option of
		// each grid.
		ShaderselectionGridInt = PlayerPrefs.GetInt("ShaderQuality");
		DefinitionselectionGridInt = PlayerPrefs.GetInt("GraphicsQuality");
		SmokeselectionGridInt = PlayerPrefs.GetInt("SmokeQuality");
		
		
		
		
	}
	

	
	public void OnGUI(){
		
		if(Screen.width <= 500){
			GUI.skin =ToppleTowersGUIStyle;
		}
		if (Screen.width >= 500){
			GUI.skin =ToppleTowersGUIStyleHighRes;
		}
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.BackgroundTexture);
		
		// The two panel checks are separate ifs rather than else-if, so pressing Reset sets 1
		// during this pass and the prompt draws in the same call as the settings panel.
		if(RuntimeServices.EqualityOperator(ConfirmDefaults, 0)){
			
			if(RuntimeServices.EqualityOperator(DefaultsReset, 1)){
				
				
			GUI.Label (new Rect((Screen.width/2)-220,60,Screen.width/2,Screen.height/5),"Defaults have been reset");
			
			}
			// x is width/2 minus width/2.3; a 920-pixel width gives 460 - 400 = 60.
			GUI.Label (new Rect((Screen.width/2)- (Screen.width/2.3f),Screen.height/4,Screen.width/2,Screen.height/6),"Shader Quality");
		
		// The grid returns the chosen index, which is stored back as a boxed int and unboxed again
		// on the next call.
		ShaderselectionGridInt = GUI.SelectionGrid(new Rect(Screen.width/14,(Screen.height/2)-Screen.height/6,Screen.width/2,Screen.height/10),Boo.Lang.Runtime.RuntimeServices.UnboxInt32(ShaderselectionGridInt), ShaderselectionStrings, 2);
			
			
			GUI.Label (new Rect((Screen.width/2)- (Screen.width/2.3f),Screen.height/2,Screen.width/2,Screen.height/6),"Definition");
			
			DefinitionselectionGridInt = GUI.SelectionGrid(new Rect(Screen.width/14,Screen.height/1.7f,Screen.width/1.5f,Screen.height/10),Boo.Lang.Runtime.RuntimeServices.UnboxInt32(DefinitionselectionGridInt), DefinitionselectionStrings, 4);
			
			GUI.Label (new Rect((Screen.width/2)- (Screen.width/2.3f),Screen.height/1.35f,Screen.width/2,Screen.height/6),"Cannon Smoke");
			
			SmokeselectionGridInt = GUI.SelectionGrid(new Rect(Screen.width/14,(Screen.height/1)-Screen.height/6,Screen.width/1.1f,Screen.height/10),Boo.Lang.Runtime.RuntimeServices.UnboxInt32(SmokeselectionGridInt), SmokeselectionStrings, 4);
			
			// Selections are written to PlayerPrefs only on this button; until then they live only
			// in the fields.
			if(GUI.Button(new Rect(10,10,Screen.width/6,Screen.height/7),"Back"))
			{
				PlayerPrefs.SetInt("ShaderQuality",Boo.Lang.Runtime.RuntimeServices.UnboxInt32(ShaderselectionGridInt));
				PlayerPrefs.SetInt("GraphicsQuality",Boo.Lang.Runtime.RuntimeServices.UnboxInt32(DefinitionselectionGridInt));
				PlayerPrefs.SetInt("SmokeQuality",Boo.Lang.Runtime.RuntimeServices.UnboxInt32(SmokeselectionGridInt));
				
				Application.LoadLevel("Preferences");
				
				
			}
			if(GUI.Button(new Rect(Screen.width-Screen.width/3-10,10,Screen.width/3,Screen.height/7),"Reset to defaults")){
				ConfirmDefaults = 1;
			}
		
		}
		
		
		
			if(RuntimeServices.EqualityOperator(ConfirmDefaults, 1)){
			
			
			GUI.Label (new Rect((Screen.width/2)-220,100,300,50),"Are you sure you would like to reset to defaults ? ");
			
			if(GUI.Button(new Rect((Screen.width/2)-220,200,120,50),"Yes")){
				
				
				// Writes fixed values for the sound, inversion, lighting, sun, camera, view and
				// sensitivity keys.
				PlayerPrefs.SetFloat("SoundEffectVolume",0.5f);
				PlayerPrefs.SetInt("InvertX",0);
				PlayerPrefs.SetInt("InvertY",0);
				PlayerPrefs.SetInt("DynamicLighting",1);
				PlayerPrefs.SetInt("DynamicReflections",1);
				PlayerPrefs.SetInt("SunRotation",90);
				PlayerPrefs.SetInt("CameraType",0);
				PlayerPrefs.SetFloat("FieldOfView",45);
				PlayerPrefs.SetFloat("ControlSensitivity",0.5f);
				
				DefaultsReset = 1;
				// Going back to 0 restores the settings panel on the next GUI call, where
				// DefaultsReset of 1 shows the notice.
				ConfirmDefaults = 0;
				
				
				
			}
			
			if(GUI.Button(new Rect((Screen.width/2)-80,200,120,50),"No")){
				
				// Leaves every preference as it was and returns to the settings panel.
				ConfirmDefaults = 0;
			}
			
		
		
		
		
		}
		
		
		
		
		
		
	}
}
