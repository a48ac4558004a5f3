/*
 * Plays a six-frame splash animation at startup. Start locks the display to landscape and records
 * Startup=1 in PlayerPrefs. OnGUI follows the device's landscape orientation, holds the time scale
 * at 0.4, and draws the splash frame chosen by the time since the level loaded.
 */
using UnityEngine;

[System.Serializable]
public class CloseLevelAfterCacheing : MonoBehaviour {
	public float loadingprogress;
	public int framejumper ;
	
	 public void Start () {
		iPhoneSettings.verticalOrientation = false;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		PlayerPrefs.SetInt("Startup",1);
	}	 
	
	 public void OnGUI () {
      if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
      if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) iPhoneSettings.screenOrientation = iPhoneScreenOrientation.LandscapeRight;
	// Set on every GUI pass, so timeSinceLevelLoad, which is scaled time, runs at 0.4 of real
	// speed and each 0.05 slot lasts 0.125 real seconds.
	Time.timeScale = 0.4f;
		
		// Slots are 0.05 wide; at 0.12 the third frame is drawn, at exactly 0 nothing is drawn,
		// and past 0.25 the last frame stays on screen. Each pass loads the texture from Resources
		// again.
		if (Time.timeSinceLevelLoad > 0 && Time.timeSinceLevelLoad <= 0.05f) GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), Resources.Load("ToppleTowersSplashScreen/WelvalioSplashScreen_000001",typeof(Texture)) as Texture);
		if (Time.timeSinceLevelLoad > 0.05f && Time.timeSinceLevelLoad <= 0.1f) GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), Resources.Load("ToppleTowersSplashScreen/WelvalioSplashScreen_000002",typeof(Texture)) as Texture);
		if (Time.timeSinceLevelLoad > 0.1f && Time.timeSinceLevelLoad <= 0.15f) GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), Resources.Load("ToppleTowersSplashScreen/WelvalioSplashScreen_000003",typeof(Texture)) as Texture);
		if (Time.timeSinceLevelLoad > 0.15f && Time.timeSinceLevelLoad <= 0.2f) GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), Resources.Load("ToppleTowersSplashScreen/WelvalioSplashScreen_000004",typeof(Texture)) as Texture);
		if (Time.timeSinceLevelLoad > 0.2f && Time.timeSinceLevelLoad <= 0.25f) GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), Resources.Load("ToppleTowersSplashScreen/WelvalioSplashScreen_000005",typeof(Texture)) as Texture);
		if (Time.timeSinceLevelLoad > 0.25f) GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), Resources.Load("ToppleTowersSplashScreen/WelvalioSplashScreen_000006",typeof(Texture)) as Texture);
	}	 
}
