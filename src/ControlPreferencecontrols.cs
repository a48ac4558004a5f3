/*
 * Draws a full-screen control settings page with a sensitivity slider stored in PlayerPrefs, two
 * axis-invert toggles and a reset-to-defaults confirmation. ConfirmDefaults switches between the
 * main page (0) and the confirmation dialog (1), and DefaultsReset at 1 shows a notice. Start
 * loads the invert flags from PlayerPrefs. Back saves the flags and loads the "Preferences" scene.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class ControlPreferencecontrols : MonoBehaviour
{	
	public GUISkin ToppleTowersGUIStyle ;
	public GUISkin ToppleTowersGUIStyleHighRes ;
	//Define some preference controls
	public bool ToggleXInvert = true ;
	public bool ToggleYInvert = true ;
	public bool DynamicLighting = true ;
	public bool DynamicReflections = true ;
	public Texture2D BackgroundTexture ;

	/// <summary>
	/// Boxed ints compared with object.Equals; DefaultsReset stays null, so the notice stays
	/// hidden, until a reset is confirmed.
	/// </summary>
	public object ConfirmDefaults ;
	public object DefaultsReset ;

	//Tab selection grid
	public object ShaderselectionGridInt ;
	public string[] ShaderselectionStrings = new string[] {"Low Quality", "High Quality"};
	public object DefinitionselectionGridInt ;
	public string[] DefinitionselectionStrings = new string[] {"Low", "Medium", "High"};
	public object SmoothingselectionGridInt ;
	public string[] SmoothingselectionStrings = new string[] {"None", "Bilinear", "Trilinear"};


	public void Start () {
		ConfirmDefaults = 0;
		ShaderselectionGridInt = PlayerPrefs.GetInt("ShaderQuality");
		DefinitionselectionGridInt = PlayerPrefs.GetInt("GraphicsQuality");
		SmoothingselectionGridInt = PlayerPrefs.GetInt("SmoothingQuality");

		// Any stored value other than 1, including a missing key read as 0, leaves the toggle off.
		if (PlayerPrefs.GetInt("InvertX") == 1) ToggleXInvert = true ; else ToggleXInvert = false;
		if (PlayerPrefs.GetInt("InvertY") == 1) ToggleYInvert = true ; else ToggleYInvert = false;
		}	 

	public void OnGUI () {
		if (Screen.width <= 500) {
			GUI.skin = ToppleTowersGUIStyle;
		}

		if (Screen.width >= 500) {
			GUI.skin = ToppleTowersGUIStyleHighRes;
		}

		GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), BackgroundTexture);

	  if  ( object.Equals(ConfirmDefaults, 0) ){ 
		
		if (object.Equals(DefaultsReset, 1)){
		 
		GUI.Label (new Rect(Screen.width/2-220,60,Screen.width/2,Screen.height/5), "Defaults have been reset");
		
		}

		GUI.Label (new Rect(Screen.width/2-Screen.width/2.3f,Screen.height/4,Screen.width/2,Screen.height/6), "Control Sensitivity");
		// Reads and writes the same key on every GUI pass, with a slider range of 0.1 to 1.
		PlayerPrefs.SetFloat("ControlSensitivity", GUI.HorizontalSlider (new Rect (Screen.width/2-Screen.width/2.3f, Screen.height/2.8f, Screen.width/2.6f, Screen.height/6), PlayerPrefs.GetFloat("ControlSensitivity"),0.1f,1));

		// The toggles change only the fields; PlayerPrefs is updated only when Back is pressed.
		ToggleXInvert = GUI.Toggle(new Rect (Screen.width/20, Screen.height/2, Screen.width/3.3f,Screen.height/5),ToggleXInvert, "Invert X Axis");
		ToggleYInvert = GUI.Toggle(new Rect (Screen.width/20, Screen.height/1.3f, Screen.width/3.3f,Screen.height/5),ToggleYInvert, "Invert Y Axis");
	
		//Back button
		if (GUI.Button (new Rect (10,10,Screen.width/6,Screen.height/7),"Back")){
			// Before saving, the stored GameSpeed is also copied into Time.maximumDeltaTime.
			Time.maximumDeltaTime = PlayerPrefs.GetFloat("GameSpeed");
			if (ToggleYInvert) PlayerPrefs.SetInt("InvertY",1); else PlayerPrefs.SetInt("InvertY",0);
			if (ToggleXInvert) PlayerPrefs.SetInt("InvertX",1); else PlayerPrefs.SetInt("InvertX",0);
			Application.LoadLevel("Preferences");
		}
		// The confirmation dialog replaces the main page from the next GUI pass on.
		if (GUI.Button (new Rect (Screen.width-Screen.width/3-10,10,Screen.width/3,Screen.height/7),"Reset to defaults"))
			ConfirmDefaults = 1;
		}

		if  (object.Equals(ConfirmDefaults, 1)){
		GUI.Label (new Rect(Screen.width/2-220,100,300,50), "Are you sure you would like to reset to defaults ? ");
			
			// The quality keys are left as they are.
			if (GUI.Button (new Rect(Screen.width/2-220,200,120,50),"Yes")){
				

				PlayerPrefs.SetFloat("SoundEffectVolume", 0.5f);
				PlayerPrefs.SetInt("InvertX",0);
				PlayerPrefs.SetInt("InvertY",0);
				// The toggles are cleared as well; without this, Back would write the old toggle
				// states over the reset invert keys.
				ToggleXInvert = false;
				ToggleYInvert = false;
				PlayerPrefs.SetInt("DynamicLighting",1);
				PlayerPrefs.SetInt("DynamicReflections",1);
				PlayerPrefs.SetInt("SunRotation",90);
				PlayerPrefs.SetInt("CameraType",0);
				PlayerPrefs.SetFloat("FieldOfView",45);
				PlayerPrefs.SetFloat("ControlSensitivity",0.5f);
				// Raises the notice and goes back to the main page.
				DefaultsReset = 1;
				ConfirmDefaults = 0;
			}
			
			if (GUI.Button (new Rect(Screen.width/2-80,200,120,50),"No"))
				ConfirmDefaults = 0;
		}
	}
}
