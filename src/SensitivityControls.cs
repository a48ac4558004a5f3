/*
 * Runs a tutorial level where the player sets control, camera, graphics and volume preferences
 * while the cannon game keeps running underneath. Start slows time and caches the two touch-look
 * components, and all other work happens in OnGUI. Each call there first plays a short title spin,
 * then steps through tutorial pages chosen by MessagePosition and draws the cannon-ball count and
 * two height bars read from GreenBrickHeightCount. It also drives a state machine kept in the
 * Gamestatus string. Settings are written straight to PlayerPrefs, and each scene exit restores
 * Time.timeScale and stores the sun's angle before loading.
 */
using System;
using UnityEngine;

[Serializable]

public class SensitivityControls : MonoBehaviour
{
    
	// Public variables
	public Transform CannonBall;
	public AudioClip CannonFire;
	public AudioClip SuccessNoise;
	public AudioClip FailNoise;
	public Texture2D targetTexture;
	public Texture2D ToppleTowerFireButton;
	public float SecondIncrementor;
	/// <summary>
	/// Set to 1 when a touch is seen during the opening window; any positive value skips the title
	/// spin and shows the tutorial at once.
	/// </summary>
	public int SkipCameraSpin;
	public Texture2D TitleTexture;
	public Texture2D CannonBallStatus;
	public Texture2D GreenBarTexture;
	public Texture2D RedBarTexture;
	public Texture2D TargetMarkerTexture;
	public Texture2D SuccessIcon;
	public Texture2D FailIcon;
	public Texture2D OutofCannonBallsIcon;
	public Texture2D GreenBlockTooLowIcon;
	/// <summary>
	/// Highest red total that still counts as success; it is also drawn as the marker on the red
	/// bar.
	/// </summary>
	public float SuccessTarget;
	/// <summary>
	/// Green total the player must reach: below it the level fails. It is also drawn as the marker
	/// on the green bar.
	/// </summary>
	public float FailTarget;
	/// <summary>
	/// Height units per pixel for the green bar and its marker: a total of 50 with a value of 0.5
	/// gives a 100-pixel bar. Must be non-zero for a usable height.
	/// </summary>
	public float GreenStatusBarIncrementor;
	public float RedStatusBarIncrementor;
	/// <summary>
	/// Shots left. Each shot takes one, and reaching zero starts the hourglass countdown.
	/// </summary>
	public int CannonBalls;	
	public GameObject CameraCapsuleObject;
	public GameObject CameraYaxisObject;
	public MouseLookiPhone iphoneyaxisscript;
	/// <summary>
	/// Game time at which the hourglass animation began; its frame index is measured from here.
	/// </summary>
	public float HourGlassStartTime;
	public float HourGlassFrameIndex;
	/// <summary>
	/// Game time at which the Success state was entered; HandOfFateFrameIndex counts from it.
	/// </summary>
	public float HandOfFateStartTime;
	public float HandOfFatePreviousFrameIndex;
	public float HandOfFateFrameIndex;
	/// <summary>
	/// Chooses the HandOfFate texture and the result icon's alpha: it falls toward 1 on success and
	/// rises toward 120 on failure.
	/// </summary>
	public float HandOfFatePosition;
	/// <summary>
	/// The oscillation range closes from both ends; when the lower limit passes 60, the outcome
	/// branches take over.
	/// </summary>
	public float HandOfFateLowerLimit;
	public float HandOfFateUpperLimit;
	public GUISkin ToppleTowerGUISKIN;
	public GUISkin TutorialSkin;
	/// <summary>
	/// Overwritten from the InvertX and InvertY prefs on tutorial page 2, so these defaults only
	/// matter before that page.
	/// </summary>
	public bool ToggleXInvert = true;
	public bool ToggleYInvert = true;
	public bool DynamicLighting = true;
	public bool DynamicReflections = true;
	/// <summary>
	/// Game time at which a Fail or No Cannon Balls screen reloads the level; it is also the base
	/// of their fade-in alpha.
	/// </summary>
	public float statetransitiontimer;
	/// <summary>
	/// Holds "", "Pause", "Fail", "Success" or "No Cannon Balls"; the empty string is the normal
	/// playing state.
	/// </summary>
	public string Gamestatus;
	/// <summary>
	/// The state to return to when Resume Game is pressed.
	/// </summary>
	public string StatusBeforePause;
	/// <summary>
	/// "Yes" or "No", reset to "No" at the top of every OnGUI call; the Fire and Reload buttons are
	/// drawn only while it is "Yes".
	/// </summary>
	public string FireButtonEnable;
	/// <summary>
	/// Empty, "Success" or "Fail": the outcome chosen by the HandOfFate sequence. Once it is
	/// "Success", the tutorial pages are hidden.
	/// </summary>
	public string DeterminedStatus;
	/// <summary>
	/// Game time until which the cannon is reloading and shows Reload instead of Fire.
	/// </summary>
	public float CannonReloading = 0;
	public string CannonString;
	/// <summary>
	/// 0 before the hourglass starts, 1 while it plays, 2 once it has finished and the level should
	/// end.
	/// </summary>
	public int NoCannonBallCountDown;
	public Transform CameraCapsule;
	public MouseLookiPhone iphonelookscript;
	public GameObject Sun;
	/// <summary>
	/// Current tutorial page, from 0 to 21; page 0 is skipped automatically.
	/// </summary>
	public int MessagePosition;
	public float MessageTimer;
	GameObject Reflections;
	/// <summary>
	/// 0 for the Automatic camera, 1 for Fixed, matching the CameraType pref.
	/// </summary>
	public int selectionGridInt = 0;

	// Use this for initialization
	public virtual void Start()
	{
		// Time runs at 0.004 of real speed, so every game-time constant in this class is tiny:
		// 0.01 game seconds is 2.5 real seconds.
		Time.timeScale = 0.004f;
		Sun = GameObject.Find("Sun");
		// Turns off the GUILayout pass, so OnGUI must use only fixed-rectangle GUI calls, which it
		// does.
		useGUILayout = false;
		DeterminedStatus = String.Empty;
		// Both camera objects must carry a MouseLookiPhone, because the enable and disable helpers
		// use these references without null checks.
		iphonelookscript = (MouseLookiPhone) CameraCapsuleObject.GetComponent(typeof(MouseLookiPhone));
		iphoneyaxisscript = (MouseLookiPhone) CameraYaxisObject.GetComponent(typeof(MouseLookiPhone));
		SkipCameraSpin = 0;
	}

	/// <summary>
	/// Stops both look scripts, so touches on sliders, toggles and grids do not also turn the
	/// camera.
	/// </summary>
	public virtual void DisableTouchInput()
	{
		this.iphonelookscript.enabled = false;
		this.iphoneyaxisscript.enabled = false;
	}

	public virtual void EnableTouchInput()
	{
		this.iphonelookscript.enabled = true;
		this.iphoneyaxisscript.enabled = true;
	}

	/// <summary>
	/// Stops at 21: at 20 it still increments, and at 21 it does nothing. Only the page-21 Continue
	/// button leaves the tutorial.
	/// </summary>
	public virtual void NextTutorialMessage()
	{
		if (MessagePosition <= 20)
		{
			MessagePosition += 1;
			MessageTimer = Time.timeSinceLevelLoad + 0.03f;
		}
	}

	/// <summary>
	/// Stops at 0. Going back from page 1 to 0 bounces straight back to 1 on the next call, because
	/// page 0 auto-advances.
	/// </summary>
	public virtual void PreviousTutorialMessage()
	{
		if (MessagePosition >= 1)
		{
			MessagePosition -= 1;
			MessageTimer = Time.timeSinceLevelLoad + 0.03f;
		}
	}

	/// <summary>
	/// Unity calls this once per GUI event, not once per frame. The state changes and sounds below
	/// can therefore repeat within a single frame.
	/// </summary>
	public virtual void OnGUI()
	{
		Ray ray;
		RaycastHit hit;
		float DistanceCalc;
		// Cleared on every call, so any "Yes" set elsewhere lasts only until the next GUI event.
		FireButtonEnable = "No";
		GUI.skin = ToppleTowerGUISKIN;
		// The opening window covers game time above 0 up to 0.01, about 2.5 real seconds at the
		// 0.004 time scale.
		if (Time.timeSinceLevelLoad > 0 && Time.timeSinceLevelLoad <= 0.01f)
		{
			PlayerPrefs.SetInt("CurrentLevel", Application.loadedLevel);
			PlayerPrefs.SetInt("Startup", 1);
			// A touch anywhere during the window skips the rest of the title spin.
			if (iPhoneInput.touchCount > 0)
			{
				SkipCameraSpin = 1;
			}
		}
		if (Time.timeSinceLevelLoad > 0 && Time.timeSinceLevelLoad <= 0.01f)
		{
			if (SkipCameraSpin <= 0)
			{
				Camera.main.fieldOfView = 60;
				DisableTouchInput();
				var rotation = CameraCapsule.rotation;
				// Asin(Sin(x)) folds the angle into a triangle wave between -π/2 and π/2. The
				// result is written straight into the quaternion's y component, so the capsule
				// swings back and forth.
				rotation.y = Mathf.Asin(Mathf.Sin(Time.timeSinceLevelLoad * 300 - 1));
				CameraCapsule.rotation = rotation;
				var titleColour = GUI.color;
				// At t = 0.005, Sin(0.5) ≈ 0.48, so the title alpha is about 0.52 and fades as t
				// rises.
				titleColour.a = 1 - Mathf.Sin(Time.timeSinceLevelLoad * 100);
				GUI.color = titleColour;
				GUI.Label(new Rect(0, 20, 512, 256), TitleTexture);
				var crosshairColour = GUI.color;
				// This equals Sin(t*100), the complement of the title alpha, so the crosshair
				// fades in as the title fades out.
				crosshairColour.a = 1 - (1 - Mathf.Sin(Time.timeSinceLevelLoad * 100));
				GUI.color = crosshairColour;
				GUI.Label(new Rect(Screen.width / 2 - 12.5f, Screen.height / 2 - 25, 25, 50), targetTexture);
				CannonString = CannonBalls.ToString();
				GUI.Label(new Rect(20, 250, 70, 70), CannonBallStatus);
				GUI.Label(new Rect(48, 275, 60, 60), CannonString);
				// Each bar grows upward from 20 px above the bottom edge, and its top sits at
				// Screen.height − 20 − height.
				GUI.DrawTexture(new Rect(Screen.width - 30, Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor), 16, Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor)), GreenBarTexture);
				GUI.DrawTexture(new Rect(Screen.width - 32, Screen.height - 20 - Mathf.RoundToInt(FailTarget / GreenStatusBarIncrementor), 20, 4), TargetMarkerTexture);
				GUI.DrawTexture(new Rect(Screen.width - 60, Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor), 16, Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor)), RedBarTexture);
				GUI.DrawTexture(new Rect(Screen.width - 63, Screen.height - 20 - Mathf.RoundToInt(SuccessTarget / RedStatusBarIncrementor), 20, 4), TargetMarkerTexture);
				// The Fire button during the spin has no effect.
				if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height - 70, 120, 70), "Fire"))
				{
				}
			}
		}
		if (Time.timeSinceLevelLoad > 0.01f || SkipCameraSpin > 0)
		{
			// Starts every call from the saved field of view. The automatic camera below replaces
			// it only when the ray hits something.
			Camera.main.fieldOfView = PlayerPrefs.GetFloat("FieldOfView");
			if (PlayerPrefs.GetInt("CameraType") != 1)
			{
				// Casts from the centre of the camera on this GameObject and checks hits up to 100
				// units away.
				ray = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
				if (Physics.Raycast(ray, out hit, 100))
				{
					// The field of view is the reciprocal of the distance: a hit at 0.05 gives
					// 20°, while 0.01 gives 100, which is capped at 90.
					DistanceCalc = 1 / hit.distance;
					if (!(DistanceCalc > 90))
					{
						Camera.main.fieldOfView = DistanceCalc;
					}
					else
					{
						Camera.main.fieldOfView = 90;
					}
				}
			}
			// Enabled on every call; pages that need the screen for controls disable input again
			// further down, and that later call wins.
			EnableTouchInput();
			GUI.skin = TutorialSkin;
			// All tutorial pages and navigation buttons are hidden once the outcome is Success.
			if (DeterminedStatus != "Success")
			{
				if (GUI.Button(new Rect(Screen.width / 2 + 80, Screen.height / 2 - 50, 60, 100), "Next"))
				{
					NextTutorialMessage();
				}
				if (GUI.Button(new Rect(Screen.width / 2 + 80, Screen.height / 2 - 150, 60, 100), "Previous"))
				{
					PreviousTutorialMessage();
				}
				// Page 0 has no content and advances to page 1 on the first call after the opening
				// window.
				if (Time.timeSinceLevelLoad > 0.01f && MessagePosition == 0)
				{
					NextTutorialMessage();
				}
				if (MessagePosition == 1)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Adjust the control sensitivity slider and then press the next button to test the selected sensitivity");
					// The slider writes to PlayerPrefs on every call, so the sensitivity changes
					// live between 0.1 and 1.
					PlayerPrefs.SetFloat("ControlSensitivity", GUI.HorizontalSlider(new Rect(100, 300, 300, 30), PlayerPrefs.GetFloat("ControlSensitivity"), 0.1f, 1));
					GUI.Label(new Rect(100, 260, 300, 50), "Cannon Movement Sensitivity");
				}
				if (MessagePosition == 2)
				{
					// Loads the saved invert flags here, so the toggles on page 3 start from the
					// stored values.
					if (PlayerPrefs.GetInt("InvertX") == 1)
					{
						ToggleXInvert = true;
					}
					else
					{
						ToggleXInvert = false;
					}
					if (PlayerPrefs.GetInt("InvertY") == 1)
					{
						ToggleYInvert = true;
					}
					else
					{
						ToggleYInvert = false;
					}
					EnableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Try moving your cannon with the new sensitivity press next to confirm the setting or press previous to adjust it");
				}
				if (MessagePosition == 3)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Select the appropriate checkbox if you would like to invert the controls");
					// Changes made here are stored only when page 4 is reached.
					ToggleXInvert = GUI.Toggle(new Rect(100, 270, 100, 30), ToggleXInvert, "Invert X Axis");
					ToggleYInvert = GUI.Toggle(new Rect(250, 270, 100, 30), ToggleYInvert, "Invert Y Axis");
				}
				if (MessagePosition == 4)
				{
					// Moving from page 3 to page 4 is what saves the invert choices.
					if (ToggleYInvert)
					{
						PlayerPrefs.SetInt("InvertY", 1);
					}
					else
					{
						PlayerPrefs.SetInt("InvertY", 0);
					}
					if (ToggleXInvert)
					{
						PlayerPrefs.SetInt("InvertX", 1);
					}
					else
					{
						PlayerPrefs.SetInt("InvertX", 0);
					}
					EnableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "This section will explain the camera options. Press next to read though the details.");
				}
				if (MessagePosition == 5)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "One of the most complexed aspects of Topple Towers is the camera");
				}
				if (MessagePosition == 6)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Some people find it dificult to be able to judge the distance and size that objects are");
				}
				if (MessagePosition == 7)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "The default automatic camera is designed to address this issue");
				}
				if (MessagePosition == 8)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "The camera will vary it\'s field of view based on the distance to the object it is currently pointing at");
				}
				if (MessagePosition == 9)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "It is easiest to judge the distance to objects while pointing at the ground and rotate around the tower");
				}
				if (MessagePosition == 10)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "It is useful to look at the reflections in the marble floor to view higher objects");
				}
				if (MessagePosition == 11)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Once you have lined up harizontaly with the object you want to fire at next line up verticaly to it by tilting the cannon");
				}
				if (MessagePosition == 12)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "The cammera will zoom and focus in on the object to give you a clearer view of it and a better idea of it\'s size");
				}
				if (MessagePosition == 13)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "This camera also allows the game to run with better performance and higher quality graphics than with a fixed camera");
				}
				if (MessagePosition == 14)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "If you prefer you can switch to a fixed camera on the next screen and manualy set the zoom level");
					// Loads the saved camera type, so the grid on page 15 starts from it.
					selectionGridInt = PlayerPrefs.GetInt("CameraType");
				}
				if (MessagePosition == 15)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Please Select the type of camera and set the field of view for the fixed camera. Press next to test you setup");
					var selStrings = new []{"Automatic", "Fixed"};
					// The choice is stored immediately; the field-of-view slider below has a range
					// of 10 to 90 degrees.
					selectionGridInt = GUI.SelectionGrid(new Rect(Screen.width / 2 - 150, Screen.height / 2 + 55, 100, 100), selectionGridInt, selStrings, 1);
					if (selectionGridInt == 0)
					{
						PlayerPrefs.SetInt("CameraType", 0);
					}
					if (selectionGridInt == 1)
					{
						PlayerPrefs.SetInt("CameraType", 1);
					}
					PlayerPrefs.SetFloat("FieldOfView", GUI.HorizontalSlider(new Rect(200, 305, 150, 30), PlayerPrefs.GetFloat("FieldOfView"), 10, 90));
					GUI.Label(new Rect(200, 265, 150, 50), "Field Of View");
				}
				if (MessagePosition == 16)
				{
					EnableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Please test out your camera setup. If you need to make further changes please press the previous button");
					// Loads the graphics prefs into the fields, so the toggles on pages 18 and 19
					// start from the stored values.
					if (PlayerPrefs.GetInt("DynamicLighting") == 1)
					{
						DynamicLighting = true;
					}
					else
					{
						DynamicLighting = false;
					}
					if (PlayerPrefs.GetInt("DynamicReflections") == 1)
					{
						DynamicReflections = true;
					}
					else
					{
						DynamicReflections = false;
					}
				}
				if (MessagePosition == 17)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "The next few screens relate to graphics settings. Note that any changes will only take effect after starting the next level");
				}
				if (MessagePosition == 18)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Would you like physics based smoke ? It looks better but may slow down the game on older devices using a fixed camera.");
					// This toggle edits DynamicReflections, but it is stored only when page 19 is
					// shown.
					DynamicReflections = GUI.Toggle(new Rect(100, 270, 200, 30), DynamicReflections, "Physics Based Smoke");
				}
				if (MessagePosition == 19)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Would you like Dynamic Lighting ? Dynamic Lighting enables a day / night cycle and torch flicker effects.");
					DynamicLighting = GUI.Toggle(new Rect(100, 270, 200, 30), DynamicLighting, "Dynamic Lighting");
					// Stores both graphics flags on every call to this page, including the page-18
					// choice.
					if (DynamicLighting)
					{
						PlayerPrefs.SetInt("DynamicLighting", 1);
					}
					else
					{
						PlayerPrefs.SetInt("DynamicLighting", 0);
						// With dynamic lighting off, the sun angle is stored as 90.
						PlayerPrefs.SetInt("SunRotation", 90);
					}
					if (DynamicReflections)
					{
						PlayerPrefs.SetInt("DynamicReflections", 1);
					}
					else
					{
						PlayerPrefs.SetInt("DynamicReflections", 0);
					}
				}
				if (MessagePosition == 20)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Adjust the volume slider to set the sound effects volume");
					PlayerPrefs.SetFloat("SoundEffectVolume", GUI.HorizontalSlider(new Rect(100, 300, 300, 30), PlayerPrefs.GetFloat("SoundEffectVolume"), 0, 1));
					GUI.Label(new Rect(100, 260, 300, 50), "Sound Effects Volume");
				}
				if (MessagePosition == 21)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 150, 240, 200), "Press the continue button to save settings and return to the main menu");
					GUI.skin = ToppleTowerGUISKIN;
					// Exit path: restores the time scale, because Time.timeScale carries over into
					// the next scene, and saves the sun's x angle first.
					if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height - 60, 120, 50), "Continue"))
					{
						Time.timeScale = 0.004f;
						PlayerPrefs.SetInt("SunRotation", (int) Sun.transform.localEulerAngles.x);
						Application.LoadLevel("ToppleTowersStartScreen");
					}
				}
			}
			// Shown instead of the tutorial pages once the outcome is Success.
			if (DeterminedStatus == "Success")
			{
				GUI.Label(new Rect(2, 60, 150, 180), "Well done  press the Continue button to proceed to the next tutorial");
			}
			GUI.skin = ToppleTowerGUISKIN;
			GUI.Label(new Rect(Screen.width / 2 - 12.5f, Screen.height / 2 - 25, 25, 50), targetTexture);
			CannonString = CannonBalls.ToString();
			GUI.Label(new Rect(20, 250, 70, 70), CannonBallStatus);
			GUI.Label(new Rect(48, 275, 60, 60), CannonString);
			GUI.DrawTexture(new Rect(Screen.width - 30, Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor), 16, Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor)), GreenBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - 32, Screen.height - 20 - Mathf.RoundToInt(FailTarget / GreenStatusBarIncrementor), 20, 4), TargetMarkerTexture);
			GUI.DrawTexture(new Rect(Screen.width - 60, Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor), 16, Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor)), RedBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - 63, Screen.height - 20 - Mathf.RoundToInt(SuccessTarget / RedStatusBarIncrementor), 20, 4), TargetMarkerTexture);
			// True when the green total is below FailTarget and the state is neither Fail nor
			// Success.
			if (!(GreenBrickHeightCount.TotalGreenheight >= FailTarget || Gamestatus == "Fail" || Gamestatus == "Success"))
			{
				// The Fail screen lasts 0.002 game seconds, about 0.5 real seconds, before the
				// level reloads.
				statetransitiontimer = Time.time + 0.002f;
				SecondIncrementor = Time.timeSinceLevelLoad;
				audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
				audio.clip = FailNoise;
				audio.pitch = 1;
				audio.Play();
				Gamestatus = "Fail";
			}
			// True when green ≥ FailTarget, red ≤ SuccessTarget and the game is not paused.
			if (!(GreenBrickHeightCount.TotalGreenheight < FailTarget || GreenBrickHeightCount.TotalRedheight > SuccessTarget || Gamestatus == "Pause"))
			{
				// The HandOfFate timer and limits are reset only on the call that enters Success,
				// not on later calls.
				if (Gamestatus != "Success")
				{
					HandOfFateStartTime = Time.time;
					HandOfFateLowerLimit = 0;
					HandOfFateFrameIndex = 0;
				}
				Gamestatus = "Success";
			}
			// Runs only while the state is empty, so a pause or an outcome stops the hourglass.
			if (CannonBalls == 0 && Gamestatus == String.Empty && NoCannonBallCountDown < 2)
			{
				if (NoCannonBallCountDown == 0)
				{
					HourGlassStartTime = Time.time;
				}
				NoCannonBallCountDown = 1;
				// The index rises by 1 every 0.00006 game seconds; after 0.003 game seconds it is
				// 50.
				HourGlassFrameIndex = (Time.time - HourGlassStartTime) / 0.00006f;
				// Loads one texture per frame index from Resources, starting at HourGlass0, so a
				// texture is needed for each index up to 486.
				GUI.DrawTexture(new Rect(0, Screen.height / 2 - 64, 128, 128), (Texture) Resources.Load("HourGlass/HourGlass" + Mathf.CeilToInt(HourGlassFrameIndex), typeof(Texture)));
				// Ends once the index passes 485, after about 0.0291 game seconds or 7.3 real
				// seconds.
				if (Mathf.CeilToInt(HourGlassFrameIndex) > 485)
				{
					NoCannonBallCountDown = 2;
				}
			}
			if (NoCannonBallCountDown == 2 && Gamestatus == String.Empty)
			{
				Gamestatus = "No Cannon Balls";
				// The No Cannon Balls screen lasts 0.003 game seconds, about 0.75 real seconds.
				statetransitiontimer = Time.time + 0.003f;
				audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
				audio.clip = FailNoise;
				audio.pitch = 1;
				audio.Play();
			}
			if (FireButtonEnable == "Yes")
			{
				if (!(CannonReloading >= Time.time))
				{
					if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height - 70, 120, 70), "Fire") && CannonBalls > 0)
					{
						// eulerAngles.x is in [0, 360), so this branch is taken when x is above
						// 180. The ball then starts 0.001 × cos(x) above the cannon; otherwise it
						// starts that amount below.
						if (!(transform.eulerAngles.x >= 360 || transform.eulerAngles.x <= 180))
						{
							Instantiate(CannonBall, new Vector3(transform.position.x, Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * 0.001f + transform.position.y, transform.position.z), transform.rotation);
						}
						else
						{
							Instantiate(CannonBall, new Vector3(transform.position.x, transform.position.y - Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * 0.001f, transform.position.z), transform.rotation);
						}
						// The reload takes 0.002 game seconds, about 0.5 real seconds.
						CannonReloading = Time.time + 0.002f;
						audio.clip = CannonFire;
						audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
						// A random pitch between 0.7 and 1 varies each shot's sound.
						audio.pitch = UnityEngine.Random.Range(0.7f, 1);
						audio.Play();
						CannonBalls -= 1;
					}
				}
				else
				{
					// Stands in for the Fire button while reloading; pressing it does nothing.
					if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height - 70, 120, 70), "Reload"))
					{
					}
				}
			}
			if (GUI.Button(new Rect(5, 5, 70, 50), "Options"))
			{
				// Remembers the current state so that Resume Game can restore it.
				StatusBeforePause = Gamestatus;
				Gamestatus = "Pause";
				FireButtonEnable = "No";
			}
		}
		if (Gamestatus == "Pause")
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Paused");
			// A time scale of 0 freezes physics and Time.time; each button below sets it back to
			// 0.004 before continuing.
			Time.timeScale = 0;
			FireButtonEnable = "No";
			if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 + 70, 100, 50), "Quit"))
			{
				Time.timeScale = 0.004f;
				Gamestatus = String.Empty;
				PlayerPrefs.SetInt("SunRotation", (int) Sun.transform.localEulerAngles.x);
				PlayerPrefs.SetInt("Startup", 0);
				Application.LoadLevel("ToppleTowersStartScreen");
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 + 0, 100, 50), "Skip Level"))
			{
				Time.timeScale = 0.004f;
				Gamestatus = String.Empty;
				PlayerPrefs.SetInt("SunRotation", (int) Sun.transform.localEulerAngles.x);
				// Loads the next scene by build index.
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 70, 100, 50), "Resume Game"))
			{
				Time.timeScale = 0.004f;
				FireButtonEnable = "Yes";
				Gamestatus = StatusBeforePause;
			}
		}
		if (Gamestatus == "Success")
		{
			// One HandOfFate frame index every 0.3 game seconds since Success began.
			HandOfFateFrameIndex = (Time.time - HandOfFateStartTime) / 0.3f;
			if (!(HandOfFateFrameIndex >= 720 || HandOfFateLowerLimit >= 60))
			{
				// Oscillates between the two limits as they close in, using SmoothStep to ease the
				// swing.
				HandOfFatePosition = Mathf.SmoothStep(HandOfFateLowerLimit, HandOfFateUpperLimit, Mathf.PingPong(Time.time * 900, 1));
				// The lower limit passes 60 after 60/3000 = 0.02 game seconds, about 5 real
				// seconds.
				HandOfFateLowerLimit = HandOfFateLowerLimit + Time.deltaTime * 3000;
				HandOfFateUpperLimit = HandOfFateUpperLimit - Time.deltaTime * 3000;
			}
			// Runs once the lower limit has passed 60, when the oscillation stops and the outcome
			// plays out.
			if (!(HandOfFateLowerLimit <= 60))
			{
				// && binds tighter than ||, so either DeterminedStatus is already Success, or
				// every one of the conditions joined by && holds.
				if (DeterminedStatus == "Success" || GreenBrickHeightCount.TotalGreenheight >= FailTarget && GreenBrickHeightCount.TotalRedheight <= SuccessTarget && Gamestatus != "Pause" && Mathf.CeilToInt(HandOfFatePosition) != 1 && DeterminedStatus != "Fail")
				{
					FireButtonEnable = "No";
					// The success sound plays on every call while the position is strictly between
					// 45 and 55.
					if (!(HandOfFatePosition >= 55 || HandOfFatePosition <= 45))
					{
						audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
						audio.clip = SuccessNoise;
						audio.pitch = 1;
						audio.Play();
					}
					// Clamps at 1 and freezes time. With time frozen, deltaTime is 0, so the
					// position then stays at 1.
					if (!(HandOfFatePosition >= 1))
					{
						HandOfFatePosition = 1;
						Time.timeScale = 0;
					}
					DeterminedStatus = "Success";
					if (GUI.Button(new Rect(Screen.width / 2 - 60, Screen.height - 60, 120, 50), "Continue"))
					{
						Time.timeScale = 0.004f;
						PlayerPrefs.SetInt("SunRotation", (int) Sun.transform.localEulerAngles.x);
						Application.LoadLevel("ToppleTowersStartScreen");
					}
					var iconColour = GUI.color;
					// The icon becomes more opaque as the position falls: at 30 the alpha is 0.5,
					// and at 1 it is about 0.98.
					iconColour.a = (60 - HandOfFatePosition) / 60;
					GUI.color = iconColour;
					GUI.DrawTexture(new Rect(Screen.width / 2 - 139, 5, 278, 55), SuccessIcon);
					var opaqueColour = GUI.color;
					opaqueColour.a = 1;
					GUI.color = opaqueColour;
					HandOfFatePosition -= Time.deltaTime * 10000;
				}
				// Also grouped by precedence: either DeterminedStatus is already Fail, or a height
				// check fails while not paused, the position is at most 120 and the outcome is not
				// Success.
				if (DeterminedStatus == "Fail" || (GreenBrickHeightCount.TotalGreenheight < FailTarget || GreenBrickHeightCount.TotalRedheight > SuccessTarget) && Gamestatus != "Pause" && Mathf.CeilToInt(HandOfFatePosition) <= 120 && DeterminedStatus != "Success")
				{
					DeterminedStatus = "Fail";
					var iconColour = GUI.color;
					// The alpha is 0 at position 60 and reaches 1 at 120.
					iconColour.a = (HandOfFatePosition - 60) / 60;
					GUI.color = iconColour;
					GUI.DrawTexture(new Rect(Screen.width / 2 - 139, 5, 278, 55), FailIcon);
					var opaqueColour = GUI.color;
					opaqueColour.a = 1;
					GUI.color = opaqueColour;
					HandOfFatePosition += Time.deltaTime * 5000;
					// The fail sound plays on every call while the position is strictly between 60
					// and 70.
					if (!(HandOfFatePosition <= 60 || HandOfFatePosition >= 70))
					{
						audio.clip = FailNoise;
						audio.pitch = 1;
						audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
						audio.Play();
					}
					// Once the position passes 119, it is clamped to 120 and the level reloads.
					if (!(HandOfFatePosition <= 119))
					{
						HandOfFatePosition = 120;
						PlayerPrefs.SetInt("SunRotation", (int) Sun.transform.localEulerAngles.x);
						Application.LoadLevel(Application.loadedLevel);
					}
				}
			}
			HandOfFatePreviousFrameIndex = HandOfFateFrameIndex;
			// Draws one texture per rounded-up position, so HandOfFate textures are needed for
			// every value the position can take.
			GUI.DrawTexture(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 200), (Texture) Resources.Load("HandOfFate/HandOfFate" + Mathf.CeilToInt(HandOfFatePosition), typeof(Texture)));
		}
		if (Gamestatus == "Fail")
		{
			// On the first frame the alpha is (0.003 - 0.002) * 600 = 0.6, and it rises from
			// there.
			var iconColour = GUI.color;
			iconColour.a = (Time.time + 0.003f - statetransitiontimer) * 600;
			GUI.color = iconColour;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 139, 5, 320, 240), GreenBlockTooLowIcon);
			var opaqueColour = GUI.color;
			opaqueColour.a = 1;
			GUI.color = opaqueColour;
			// After 0.002 game seconds the level restarts with the state cleared.
			if (!(statetransitiontimer >= Time.time))
			{
				Time.timeScale = 0.004f;
				Gamestatus = String.Empty;
				PlayerPrefs.SetInt("SunRotation", (int) Sun.transform.localEulerAngles.x);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		if (Gamestatus == "No Cannon Balls")
		{
			var iconColour = GUI.color;
			// The timer was set 0.003 ahead, so the alpha starts at 0 and reaches 1 after about
			// 0.0017 game seconds.
			iconColour.a = (Time.time + 0.003f - statetransitiontimer) * 600;
			GUI.color = iconColour;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 139, 5, 320, 240), OutofCannonBallsIcon);
			var opaqueColour = GUI.color;
			opaqueColour.a = 1;
			GUI.color = opaqueColour;
			// After 0.003 game seconds the level restarts with the state cleared.
			if (!(statetransitiontimer >= Time.time))
			{
				Time.timeScale = 0.004f;
				Gamestatus = String.Empty;
				PlayerPrefs.SetInt("SunRotation", (int) Sun.transform.localEulerAngles.x);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	/// <summary>
	/// Sets the fire flag to "Yes", but OnGUI resets it to "No" at the start of each call.
	/// </summary>
	public virtual void Main()
	{
		FireButtonEnable = "Yes";
	}
}
