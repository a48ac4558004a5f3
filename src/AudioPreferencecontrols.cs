/*
 * Draws a full-screen audio settings page with a volume slider stored in PlayerPrefs and a
 * reset-to-defaults confirmation. ConfirmDefaults switches between the main page (0) and the
 * confirmation dialog (1). DefaultsReset set to 1 shows a notice on the main page after a reset.
 * Start reads three quality indices from PlayerPrefs, and Back writes them back unchanged before
 * loading the "Preferences" scene.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class AudioPreferencecontrols : MonoBehaviour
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
	/// Both hold boxed ints compared with object.Equals, so they must stay ints; DefaultsReset is
	/// null until Yes is pressed, which keeps the notice hidden.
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
		}	 

	public void OnGUI () {
		// Narrow screens get the low-resolution skin and wider screens the high-resolution one.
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

		// Positions scale with the screen; at width 1024 the label's x is 512 - 445.2 = 66.8.
		GUI.Label (new Rect(Screen.width/2-Screen.width/2.3f,Screen.height/4,Screen.width/2,Screen.height/6), "Volume");
		// Reads and writes the same key on every GUI pass, so the slider shows and keeps the
		// stored volume in the 0 to 1 range.
		PlayerPrefs.SetFloat("SoundEffectVolume", GUI.HorizontalSlider (new Rect (Screen.width/2-Screen.width/2.3f, Screen.height/2.8f, Screen.width/2.6f, Screen.height/6), PlayerPrefs.GetFloat("SoundEffectVolume"),0,1));

		//Back button
		if (GUI.Button (new Rect (10,10,Screen.width/6,Screen.height/7),"Back")){
			// The casts unbox the ints read in Start; nothing on this page changes them, so the
			// stored quality values stay as they were.
			PlayerPrefs.SetInt("ShaderQuality", (int)ShaderselectionGridInt);
			PlayerPrefs.SetInt("GraphicsQuality", (int)DefinitionselectionGridInt);
			PlayerPrefs.SetInt("SmoothingQuality", (int)SmoothingselectionGridInt);
		Application.LoadLevel("Preferences");
		}
		// The confirmation dialog replaces the main page from the next GUI pass on.
		if (GUI.Button (new Rect (Screen.width-Screen.width/3-10,10,Screen.width/3,Screen.height/7),"Reset to defaults"))
			ConfirmDefaults = 1;
	
		}
	
		if  (object.Equals(ConfirmDefaults, 1)){
		GUI.Label (new Rect(Screen.width/2-220,100,300,50), "Are you sure you would like to reset to defaults ? ");
			
			if (GUI.Button (new Rect(Screen.width/2-220,200,120,50),"Yes")){
				

				// Writes fixed defaults for several keys that are not shown on this page; the
				// quality keys are left as they are.
				PlayerPrefs.SetFloat("SoundEffectVolume", 0.5f);
				PlayerPrefs.SetInt("InvertX",0);
				PlayerPrefs.SetInt("InvertY",0);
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
