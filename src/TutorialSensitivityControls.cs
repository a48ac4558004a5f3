/*
 * Runs a settings tutorial and a small tower-shooting status screen from one immediate-mode GUI
 * loop. Start slows the game clock and caches the Sun object and two MouseLookiPhone components;
 * EnableTouchInput and DisableTouchInput toggle those components, so they rely on Start having
 * run. OnGUI first shows a short intro (title fade, camera spin, HUD) unless a touch skips it,
 * then pages through tutorial messages indexed by MessagePosition, writing each chosen setting to
 * PlayerPrefs. The same pass compares GreenBrickHeightCount totals with FailTarget and
 * SuccessTarget and moves the string state in Gamestatus between empty, "Fail", "Success", "No
 * Cannon Balls" and "Pause", playing sounds and loading scenes as it goes.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TutorialSensitivityControls : MonoBehaviour
{
	/// <summary>
	/// All four toggles default to true. Message pages 2 and 16 later overwrite them from
	/// PlayerPrefs before the pages that edit them are shown.
	/// </summary>
	public TutorialSensitivityControls()
	{
		ToggleXInvert=true;
		ToggleYInvert=true;
		DynamicLighting=true;
		DynamicReflections=true;
	}
	
	/// <summary>
	/// The scene needs an object named "Sun", because every scene exit reads Sun.transform.
	/// CameraCapsuleObject and CameraYaxisObject each need a MouseLookiPhone component for the
	/// input toggles.
	/// </summary>
	public virtual void Start()
	{
		// Time.timeSinceLevelLoad and Time.time are scaled by this factor, so every timing
		// threshold in OnGUI is measured in this slowed clock.
		Time.timeScale=0.004f;
		Sun=GameObject.Find("Sun");
		useGUILayout=false;
		DeterminedStatus=string.Empty;
		iphonelookscript=(MouseLookiPhone)CameraCapsuleObject.GetComponent(typeof(MouseLookiPhone));
		iphoneyaxisscript=(MouseLookiPhone)CameraYaxisObject.GetComponent(typeof(MouseLookiPhone));
		SkipCameraSpin=0;
	}
	
	public virtual void DisableTouchInput()
	{
		iphonelookscript.enabled=false;
		iphoneyaxisscript.enabled=false;
	}
	
	public virtual void EnableTouchInput()
	{
		iphonelookscript.enabled=true;
		iphoneyaxisscript.enabled=true;
	}
	
	/// <summary>
	/// Moves at most to page 21. At 20 it still advances to 21, and at 21 the guard stops it.
	/// MessageTimer is stamped 0.03 ahead of the current level time.
	/// </summary>
	public virtual void NextTutorialMessage()
	{
		if (MessagePosition <= 20)
		{
			MessagePosition++;
			MessageTimer=Time.timeSinceLevelLoad + 0.03f;
		}
	}
	
	/// <summary>
	/// Moves at most down to page 0. OnGUI advances page 0 straight back to page 1 once the level
	/// time passes 0.01, so page 1 is the lowest page a player can stay on.
	/// </summary>
	public virtual void PreviousTutorialMessage()
	{
		if (MessagePosition >= 1)
		{
			MessagePosition--;
			MessageTimer=Time.timeSinceLevelLoad + 0.03f;
		}
	}
	
	/// <summary>
	/// Unity can call OnGUI several times per frame, once for each GUI event. Every assignment,
	/// PlayerPrefs write and audio.Play below may therefore repeat within one frame.
	/// </summary>
	public virtual void OnGUI()
	{
		// Cleared on every call. Only the Resume button sets it back to "Yes", and that happens
		// after the fire-button check in the same call.
		FireButtonEnable="No";
		GUI.skin=ToppleTowerGUISKIN;
		// This is the first 0.01 of scaled level time. It records the current level and the
		// Startup flag, and any touch during it sets SkipCameraSpin so the intro branch is
		// bypassed.
		if (Time.timeSinceLevelLoad > 0 && Time.timeSinceLevelLoad <= 0.01f)
		{
			PlayerPrefs.SetInt("CurrentLevel",Application.loadedLevel);
			PlayerPrefs.SetInt("Startup",1);
			if (iPhoneInput.touchCount > 0)
			{
				SkipCameraSpin=1;
			}
		}
		// The intro branch and the branch at the next top-level if are mutually exclusive. At a
		// level time of exactly 0, neither runs.
		if (Time.timeSinceLevelLoad > 0 && Time.timeSinceLevelLoad <= 0.01f && SkipCameraSpin <= 0)
		{
			Camera.main.fieldOfView=60;
			DisableTouchInput();
			Quaternion rotation=CameraCapsule.rotation;
			// Writes the raw quaternion y component, not an Euler angle. asin(sin(x)) folds x into
			// a triangle wave between -π/2 and π/2; at t=0.001 the argument is 0.3-1=-0.7, which
			// comes back unchanged.
			rotation.y=Mathf.Asin(Mathf.Sin(Time.timeSinceLevelLoad * 300 - 1));
			CameraCapsule.rotation=rotation;
			Color titleColor=GUI.color;
			// Title alpha is 1-sin(100t), and the crosshair alpha below is sin(100t), so one fades
			// as the other appears. At t=0.005, sin(0.5)≈0.48, giving the title 0.52 and the
			// crosshair 0.48. The HUD drawn after the crosshair inherits the crosshair alpha.
			titleColor.a=1 - Mathf.Sin(Time.timeSinceLevelLoad * 100);
			GUI.color=titleColor;
			GUI.Label(new Rect(0,20,512,256),TitleTexture);
			Color crosshairColor=GUI.color;
			crosshairColor.a=1 - (1 - Mathf.Sin(Time.timeSinceLevelLoad * 100));
			GUI.color=crosshairColor;
			GUI.Label(new Rect(Screen.width / 2 - 12.5f,Screen.height / 2 - 25,25,50),targetTexture);
			CannonString=CannonBalls.ToString();
			GUI.Label(new Rect(20,250,70,70),CannonBallStatus);
			GUI.Label(new Rect(48,275,60,60),CannonString);
			// The bar's height in pixels is round(TotalGreenheight / GreenStatusBarIncrementor),
			// and the bar grows upward from 20 px above the screen bottom. With 300 and 10 it is
			// 30 px tall and starts at Screen.height-50.
			GUI.DrawTexture(new Rect(Screen.width - 30,Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor),16,Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor)),GreenBarTexture);
			// The 4 px marker uses the same divisor as the green bar, so it lines up with the bar
			// top when TotalGreenheight equals FailTarget.
			GUI.DrawTexture(new Rect(Screen.width - 32,Screen.height - 20 - Mathf.RoundToInt(FailTarget / GreenStatusBarIncrementor),20,4),TargetMarkerTexture);
			// The red bar and its SuccessTarget marker repeat this layout 30 px to the left,
			// scaled by RedStatusBarIncrementor.
			GUI.DrawTexture(new Rect(Screen.width - 60,Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor),16,Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor)),RedBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - 63,Screen.height - 20 - Mathf.RoundToInt(SuccessTarget / RedStatusBarIncrementor),20,4),TargetMarkerTexture);
			if (GUI.Button(new Rect(Screen.width / 2 - 60,Screen.height - 70,120,70),"Fire"))	
			{
			}
		}
		if (SkipCameraSpin > 0 || Time.timeSinceLevelLoad > 0.01f)
		{
			// The fixed-camera field of view comes from PlayerPrefs on every call. The automatic
			// camera replaces it just below whenever the ray hits something.
			Camera.main.fieldOfView=PlayerPrefs.GetFloat("FieldOfView");
			if (PlayerPrefs.GetInt("CameraType") != 1)
			{
				// With CameraType not equal to 1, a ray goes out from the centre of this object's
				// own camera. The field of view becomes 1/distance, capped at 90, and is applied
				// to Camera.main. A hit at 0.02 gives 50; a hit at 0.005 gives 200, which is
				// capped to 90. With no hit within 100 units, the PlayerPrefs value stays.
				Ray ray=camera.ViewportPointToRay(new Vector3(0.5f,0.5f,0));
				RaycastHit raycastHit=new RaycastHit();
				if (Physics.Raycast(ray,out raycastHit,100))
				{
					float fieldOfView=1 / raycastHit.distance;
					if (fieldOfView <= 90)
					{
						Camera.main.fieldOfView=fieldOfView;
					}
					else
					{
						Camera.main.fieldOfView=90;
					}
				}
			}
			// Touch input is re-enabled on every call. Pages that need it off disable it again
			// later in the same call, so the last call on each page decides the state.
			EnableTouchInput();
			GUI.skin=TutorialSkin;
			// The tutorial pages and the Next/Previous buttons show only until the success outcome
			// has been fixed.
			if (DeterminedStatus != "Success")
			{
				if (GUI.Button(new Rect(Screen.width / 2 + 80,Screen.height / 2 - 50,60,100),"Next"))
				{
					NextTutorialMessage();
				}
				if (GUI.Button(new Rect(Screen.width / 2 + 80,Screen.height / 2 - 150,60,100),"Previous"))
				{
					PreviousTutorialMessage();
				}
				if (Time.timeSinceLevelLoad > 0.01f && MessagePosition == 0)
				{
					NextTutorialMessage();
				}
				if (MessagePosition == 1)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Adjust the control sensitivity slider and then press the next button to test the selected sensitivity");
					// The slider reads and writes PlayerPrefs directly on each call, within 0.1 to
					// 1, so the value is saved without any confirm step.
					PlayerPrefs.SetFloat("ControlSensitivity",GUI.HorizontalSlider(new Rect(100,300,300,30),PlayerPrefs.GetFloat("ControlSensitivity"),0.1f,1f));
					GUI.Label(new Rect(100,260,300,50),"Cannon Movement Sensitivity");
				}
				if (MessagePosition == 2)
				{
					// Page 2 reloads both invert toggles from PlayerPrefs. Going back from page 3
					// to page 2 therefore discards toggle changes that page 4 has not yet written.
					if (PlayerPrefs.GetInt("InvertX") == 1)
					{
						ToggleXInvert=true;
					}
					else
					{
						ToggleXInvert=false;
					}
					if (PlayerPrefs.GetInt("InvertY") == 1)
					{
						ToggleYInvert=true;
					}
					else
					{
						ToggleYInvert=false;
					}
					EnableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Try moving your cannon with the new sensitivity press next to confirm the setting or press previous to adjust it");
				}
				if (MessagePosition == 3)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Select the appropriate checkbox if you would like to invert the controls");
					ToggleXInvert=GUI.Toggle(new Rect(100,270,100,30),ToggleXInvert,"Invert X Axis");
					ToggleYInvert=GUI.Toggle(new Rect(250,270,100,30),ToggleYInvert,"Invert Y Axis");
				}
				if (MessagePosition == 4)
				{
					// Page 4 is where the invert choices made on page 3 are saved, as 1 or 0.
					// Skipping past page 3 without visiting page 4 leaves the old values.
					if (ToggleYInvert)
					{
						PlayerPrefs.SetInt("InvertY",1);
					}
					else
					{
						PlayerPrefs.SetInt("InvertY",0);
					}
					if (ToggleXInvert)
					{
						PlayerPrefs.SetInt("InvertX",1);
					}
					else
					{
						PlayerPrefs.SetInt("InvertX",0);
					}
					EnableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"This section will explain the camera options. Press next to read though the details.");
				}
				if (MessagePosition == 5)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"One of the most complexed aspects of Topple Towers is the camera");
				}
				if (MessagePosition == 6)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Some people find it dificult to be able to judge the distance and size that objects are");
				}
				if (MessagePosition == 7)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"The default automatic camera is designed to address this issue");
				}
				if (MessagePosition == 8)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"The camera will vary it's field of view based on the distance to the object it is currently pointing at");
				}
				if (MessagePosition == 9)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"It is easiest to judge the distance to objects while pointing at the ground and rotate around the tower");
				}
				if (MessagePosition == 10)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"It is useful to look at the reflections in the marble floor to view higher objects");
				}
				if (MessagePosition == 11)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Once you have lined up harizontaly with the object you want to fire at next line up verticaly to it by tilting the cannon");
				}
				if (MessagePosition == 12)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"The cammera will zoom and focus in on the object to give you a clearer view of it and a better idea of it's size");
				}
				if (MessagePosition == 13)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"This camera also allows the game to run with better performance and higher quality graphics than with a fixed camera");
				}
				if (MessagePosition == 14)
				{
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"If you prefer you can switch to a fixed camera on the next screen and manualy set the zoom level");
					// Seeds the selection grid from the saved camera type, so page 15 opens on the
					// current choice. PlayerPrefs returns 0 (Automatic) when the key is unset.
					selectionGridInt=PlayerPrefs.GetInt("CameraType");
				}
				if (MessagePosition == 15)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Please Select the type of camera and set the field of view for the fixed camera. Press next to test you setup");
					string[] selStrings=new string[2]
					{
						"Automatic",
						"Fixed"
					};
					// A single-column grid. Index 0 saves CameraType 0 and index 1 saves
					// CameraType 1; the main branch reads this to decide whether the automatic
					// raycast zoom runs.
					selectionGridInt=GUI.SelectionGrid(new Rect(Screen.width / 2 - 150,Screen.height / 2 + 55,100,100),selectionGridInt,selStrings,1);
					if (selectionGridInt == 0)
					{
						PlayerPrefs.SetInt("CameraType",0);
					}
					if (selectionGridInt == 1)
					{
						PlayerPrefs.SetInt("CameraType",1);
					}
					// Range 10 to 90. The value is read back as the fixed field of view at the
					// start of the main branch.
					PlayerPrefs.SetFloat("FieldOfView",GUI.HorizontalSlider(new Rect(200,305,150,30),PlayerPrefs.GetFloat("FieldOfView"),10,90));
					GUI.Label(new Rect(200,265,150,50),"Field Of View");
				}
				if (MessagePosition == 16)
				{
					EnableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Please test out your camera setup. If you need to make further changes please press the previous button");
					// Page 16 loads both graphics toggles from PlayerPrefs for pages 18 and 19.
					// Backing up to page 16 from those pages discards unsaved toggle edits.
					if (PlayerPrefs.GetInt("DynamicLighting") == 1)
					{
						DynamicLighting=true;
					}
					else
					{
						DynamicLighting=false;
					}
					if (PlayerPrefs.GetInt("DynamicReflections") == 1)
					{
						DynamicReflections=true;
					}
					else
					{
						DynamicReflections=false;
					}
				}
				if (MessagePosition == 17)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"The next few screens relate to graphics settings. Note that any changes will only take effect after starting the next level");
				}
				if (MessagePosition == 18)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Would you like physics based smoke ? It looks better but may slow down the game on older devices using a fixed camera.");
					// This toggle is labelled as smoke but edits DynamicReflections. It is written
					// to PlayerPrefs only when page 19 is shown.
					DynamicReflections=GUI.Toggle(new Rect(100,270,200,30),DynamicReflections,"Physics Based Smoke");
				}
				if (MessagePosition == 19)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Would you like Dynamic Lighting ? Dynamic Lighting enables a day / night cycle and torch flicker effects.");
					DynamicLighting=GUI.Toggle(new Rect(100,270,200,30),DynamicLighting,"Dynamic Lighting");
					// Page 19 saves both graphics toggles on each call. Turning lighting off also
					// stores a SunRotation of 90.
					if (DynamicLighting)
					{
						PlayerPrefs.SetInt("DynamicLighting",1);
					}
					else
					{
						PlayerPrefs.SetInt("DynamicLighting",0);
						PlayerPrefs.SetInt("SunRotation",90);
					}
					if (DynamicReflections)
					{
						PlayerPrefs.SetInt("DynamicReflections",1);
					}
					else
					{
						PlayerPrefs.SetInt("DynamicReflections",0);
					}
				}
				if (MessagePosition == 20)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Adjust the volume slider to set the sound effects volume");
					// Range 0 to 1. Every audio.Play path in this class reads this key for its
					// volume.
					PlayerPrefs.SetFloat("SoundEffectVolume",GUI.HorizontalSlider(new Rect(100,300,300,30),PlayerPrefs.GetFloat("SoundEffectVolume"),0.0f,1f));
					GUI.Label(new Rect(100,260,300,50),"Sound Effects Volume");
				}
				if (MessagePosition == 21)
				{
					DisableTouchInput();
					GUI.Label(new Rect(Screen.width / 2 - 160,Screen.height / 2 - 150,240,200),"Press the continue button to save settings and continue the tutorial");
					GUI.skin=ToppleTowerGUISKIN;
					// Restores the slowed time scale, saves the Sun's x angle truncated to an int,
					// and loads a fixed named scene.
					if (GUI.Button(new Rect(Screen.width / 2 - 60,Screen.height - 60,120,50),"Continue"))
					{
						Time.timeScale=0.004f;
						PlayerPrefs.SetInt("SunRotation",(int)Sun.transform.localEulerAngles.x);
						Application.LoadLevel("ToppleTowerTutorial2");
					}
				}
			}
			if (DeterminedStatus == "Success")
			{
				GUI.Label(new Rect(2,60,150,180),"Well done  press the Continue button to proceed to the next tutorial");
			}
			GUI.skin=ToppleTowerGUISKIN;
			GUI.Label(new Rect(Screen.width / 2 - 12.5f,Screen.height / 2 - 25,25,50),targetTexture);
			CannonString=CannonBalls.ToString();
			GUI.Label(new Rect(20,250,70,70),CannonBallStatus);
			GUI.Label(new Rect(48,275,60,60),CannonString);
			GUI.DrawTexture(new Rect(Screen.width - 30,Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor),16,Mathf.RoundToInt(GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor)),GreenBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - 32,Screen.height - 20 - Mathf.RoundToInt(FailTarget / GreenStatusBarIncrementor),20,4),TargetMarkerTexture);
			GUI.DrawTexture(new Rect(Screen.width - 60,Screen.height - 20 - Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor),16,Mathf.RoundToInt(GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor)),RedBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - 63,Screen.height - 20 - Mathf.RoundToInt(SuccessTarget / RedStatusBarIncrementor),20,4),TargetMarkerTexture);
			// Fail triggers when the green total is below FailTarget and no outcome is set.
			// Setting Gamestatus to "Fail" blocks re-entry, so the sound starts once, and the fail
			// screen runs until 0.002 of scaled time has passed.
			if (!(GreenBrickHeightCount.TotalGreenheight >= FailTarget) && Gamestatus != "Fail" && Gamestatus != "Success")
			{
				statetransitiontimer=Time.time + 0.002f;
				SecondIncrementor=Time.timeSinceLevelLoad;
				audio.volume=PlayerPrefs.GetFloat("SoundEffectVolume");
				audio.clip=FailNoise;
				audio.pitch=1;
				audio.Play();
				Gamestatus="Fail";
			}
			// Success needs green at least FailTarget, red at most SuccessTarget, and no pause.
			// The hand animation is reset only on first entry. HandOfFateUpperLimit is not reset,
			// so it keeps its inspector value.
			if (!(GreenBrickHeightCount.TotalGreenheight < FailTarget) && !(GreenBrickHeightCount.TotalRedheight > SuccessTarget) && Gamestatus != "Pause")
			{
				if (Gamestatus != "Success")
				{
					HandOfFateStartTime=Time.time;
					HandOfFateLowerLimit=0;
					HandOfFateFrameIndex=0;
				}
				Gamestatus="Success";
			}
			// NoCannonBallCountDown moves through 0 (idle), 1 (hourglass running) and 2 (done).
			// The start time is taken only on the 0→1 step.
			if (CannonBalls == 0 && Gamestatus == string.Empty && NoCannonBallCountDown < 2)
			{
				if (NoCannonBallCountDown == 0)
				{
					HourGlassStartTime=Time.time;
				}
				NoCannonBallCountDown=1;
				// Frame = elapsed/0.00006, so frame 485 is reached after about 0.0291 of scaled
				// time. Textures load by name as HourGlass/HourGlassN, starting from N=0.
				HourGlassFrameIndex=(Time.time - HourGlassStartTime) / 0.00006f;
				GUI.DrawTexture(new Rect(0,Screen.height / 2 - 64,128,128),(Texture)Resources.Load("HourGlass/HourGlass" + Mathf.CeilToInt(HourGlassFrameIndex),typeof(Texture)));
				if (Mathf.CeilToInt(HourGlassFrameIndex) > 485)
				{
					NoCannonBallCountDown=2;
				}
			}
			if (NoCannonBallCountDown == 2 && Gamestatus == string.Empty)
			{
				Gamestatus="No Cannon Balls";
				// This timer is 0.003 ahead, against 0.002 for "Fail". With the shared fade
				// formula below, this screen's icon starts fully transparent.
				statetransitiontimer=Time.time + 0.003f;
				audio.volume=PlayerPrefs.GetFloat("SoundEffectVolume");
				audio.clip=FailNoise;
				audio.pitch=1;
				audio.Play();
			}
			if (FireButtonEnable == "Yes")
			{
				if (!(CannonReloading >= Time.time))
				{
					// GUI.Button is evaluated first, so the button is drawn even with no balls
					// left. Only the CannonBalls check stops the shot.
					if (GUI.Button(new Rect(Screen.width / 2 - 60,Screen.height - 70,120,70),"Fire") && CannonBalls > 0)
					{
						// The ball spawns 0.001*cos(pitch) above the cannon when pitch is between
						// 180 and 360, and below it otherwise.
						if (!(transform.eulerAngles.x >= 360) && !(transform.eulerAngles.x <= 180))
						{
							Instantiate(CannonBall,new Vector3(transform.position.x,transform.position.y + Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * 0.001f,transform.position.z),transform.rotation);
						}
						else
						{
							Instantiate(CannonBall,new Vector3(transform.position.x,transform.position.y - Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * 0.001f,transform.position.z),transform.rotation);
						}
						// Sets a reload window of 0.002 scaled seconds. During it the Reload
						// button replaces Fire.
						CannonReloading=Time.time + 0.002f;
						audio.clip=CannonFire;
						audio.volume=PlayerPrefs.GetFloat("SoundEffectVolume");
						// Each shot plays at a random pitch between 0.7 and 1.
						audio.pitch=UnityEngine.Random.Range(0.7f,1);
						audio.Play();
						CannonBalls--;
					}
				}
				else if (GUI.Button(new Rect(Screen.width / 2 - 60,Screen.height - 70,120,70),"Reload"))
				{
				}
			}
			// Keeps the current state so Resume can restore it, including an empty state or a
			// running "Fail" or "Success".
			if (GUI.Button(new Rect(5,5,70,50),"Options"))
			{
				StatusBeforePause=Gamestatus;
				Gamestatus="Pause";
				FireButtonEnable="No";
			}
		}
		if (Gamestatus == "Pause")
		{
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"Paused");
			// A time scale of 0 freezes Time.time, so statetransitiontimer and hand-animation
			// timings do not advance while paused.
			Time.timeScale=0;
			FireButtonEnable="No";
			if (GUI.Button(new Rect(Screen.width / 2 - 50,Screen.height / 2 + 70,100,50),"Quit"))
			{
				Time.timeScale=0.004f;
				Gamestatus=string.Empty;
				PlayerPrefs.SetInt("SunRotation",(int)Sun.transform.localEulerAngles.x);
				// Clears the Startup flag set during the intro, then loads the start screen.
				PlayerPrefs.SetInt("Startup",0);
				Application.LoadLevel("ToppleTowersStartScreen");
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 50,Screen.height / 2,100,50),"Skip Level"))
			{
				Time.timeScale=0.004f;
				Gamestatus=string.Empty;
				PlayerPrefs.SetInt("SunRotation",(int)Sun.transform.localEulerAngles.x);
				// Loads the next scene by build index. This fails if the current scene is the last
				// one in the build.
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			if (GUI.Button(new Rect(Screen.width / 2 - 50,Screen.height / 2 - 70,100,50),"Resume Game"))
			{
				Time.timeScale=0.004f;
				FireButtonEnable="Yes";
				Gamestatus=StatusBeforePause;
			}
		}
		if (Gamestatus == "Success")
		{
			// Frame = elapsed/0.3. The hand keeps moving only while this stays under 720 and the
			// lower limit stays under 60.
			HandOfFateFrameIndex=(Time.time - HandOfFateStartTime) / 0.3f;
			if (!(HandOfFateFrameIndex >= 720) && !(HandOfFateLowerLimit >= 60))
			{
				// PingPong(Time.time*900,1) sweeps 0 to 1 and back, and SmoothStep maps it between
				// the two limits. Each limit moves 3000 per scaled second toward the other,
				// narrowing the swing.
				HandOfFatePosition=Mathf.SmoothStep(HandOfFateLowerLimit,HandOfFateUpperLimit,Mathf.PingPong(Time.time * 900,1));
				HandOfFateLowerLimit += Time.deltaTime * 3000;
				HandOfFateUpperLimit -= Time.deltaTime * 3000;
			}
			// After the lower limit passes 60, the outcome branches run. Because && binds tighter
			// than ||, each branch fires when its outcome is already fixed, or when the height
			// test for that outcome holds.
			if (!(HandOfFateLowerLimit <= 60))
			{
				if (DeterminedStatus == "Success" || !(GreenBrickHeightCount.TotalGreenheight < FailTarget) && !(GreenBrickHeightCount.TotalRedheight > SuccessTarget) && Gamestatus != "Pause" && Mathf.CeilToInt(HandOfFatePosition) != 1 && DeterminedStatus != "Fail")
				{
					FireButtonEnable="No";
					// The success sound plays while the position is between 45 and 55, exclusive.
					// It repeats on each call within that range.
					if (!(HandOfFatePosition >= 55) && !(HandOfFatePosition <= 45))
					{
						audio.volume=PlayerPrefs.GetFloat("SoundEffectVolume");
						audio.clip=SuccessNoise;
						audio.pitch=1;
						audio.Play();
					}
					// Below 1, the position is clamped to 1 and the clock stops. The Continue
					// button below stays usable.
					if (!(HandOfFatePosition >= 1))
					{
						HandOfFatePosition=1;
						Time.timeScale=0;
					}
					DeterminedStatus="Success";
					if (GUI.Button(new Rect(Screen.width / 2 - 60,Screen.height - 60,120,50),"Continue"))
					{
						Time.timeScale=0.004f;
						PlayerPrefs.SetInt("SunRotation",(int)Sun.transform.localEulerAngles.x);
						Application.LoadLevel("ToppleTowerTutorial2");
					}
					Color iconColor=GUI.color;
					// Alpha is (60-pos)/60. Position 30 gives 0.5, and position 1 gives about
					// 0.98.
					iconColor.a=(60 - HandOfFatePosition) / 60;
					GUI.color=iconColor;
					GUI.DrawTexture(new Rect(Screen.width / 2 - 139,5,278,55),SuccessIcon);
					Color opaqueColor=GUI.color;
					opaqueColor.a=1;
					GUI.color=opaqueColor;
					// Moves 10000 per scaled second toward 1. Once the clock stops, deltaTime is
					// 0, so the position holds.
					HandOfFatePosition -= Time.deltaTime * 10000;
				}
				if (DeterminedStatus == "Fail" || (!(GreenBrickHeightCount.TotalGreenheight >= FailTarget) || !(GreenBrickHeightCount.TotalRedheight <= SuccessTarget)) && Gamestatus != "Pause" && Mathf.CeilToInt(HandOfFatePosition) <= 120 && DeterminedStatus != "Success")
				{
					DeterminedStatus="Fail";
					Color iconColor=GUI.color;
					// Alpha is (pos-60)/60. Position 90 gives 0.5, and position 120 gives 1.
					iconColor.a=(HandOfFatePosition - 60) / 60;
					GUI.color=iconColor;
					GUI.DrawTexture(new Rect(Screen.width / 2 - 139,5,278,55),FailIcon);
					Color opaqueColor=GUI.color;
					opaqueColor.a=1;
					GUI.color=opaqueColor;
					HandOfFatePosition += Time.deltaTime * 5000;
					// The fail sound plays while the position is between 60 and 70, exclusive.
					// Above 119, the position is clamped to 120 and the same level reloads.
					if (!(HandOfFatePosition <= 60) && !(HandOfFatePosition >= 70))
					{
						audio.clip=FailNoise;
						audio.pitch=1;
						audio.volume=PlayerPrefs.GetFloat("SoundEffectVolume");
						audio.Play();
					}
					if (!(HandOfFatePosition <= 119))
					{
						HandOfFatePosition=120;
						PlayerPrefs.SetInt("SunRotation",(int)Sun.transform.localEulerAngles.x);
						Application.LoadLevel(Application.loadedLevel);
					}
				}
			}
			HandOfFatePreviousFrameIndex=HandOfFateFrameIndex;
			// The hand texture is chosen by ceil of the position and loaded by name as
			// HandOfFate/HandOfFateN on each call.
			GUI.DrawTexture(new Rect(Screen.width / 2 - 100,Screen.height / 2 - 100,200,200),(Texture)Resources.Load("HandOfFate/HandOfFate" + Mathf.CeilToInt(HandOfFatePosition),typeof(Texture)));
		}
		if (Gamestatus == "Fail")
		{
			Color iconColor=GUI.color;
			// Alpha = (Time.time + 0.003 - timer) × 600. With the timer set 0.002 ahead, alpha
			// starts at 0.6 and reaches 1 after about 0.00067 of scaled time. The level reloads
			// once the timer passes.
			iconColor.a=(Time.time + 0.003f - statetransitiontimer) * 600;
			GUI.color=iconColor;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 139,5,320,240),GreenBlockTooLowIcon);
			Color opaqueColor=GUI.color;
			opaqueColor.a=1;
			GUI.color=opaqueColor;
			if (statetransitiontimer < Time.time)
			{
				Time.timeScale=0.004f;
				Gamestatus=string.Empty;
				PlayerPrefs.SetInt("SunRotation",(int)Sun.transform.localEulerAngles.x);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		if (Gamestatus == "No Cannon Balls")
		{
			Color iconColor=GUI.color;
			// With the timer set 0.003 ahead, alpha starts at 0 and reaches 1 after about 0.00167
			// of scaled time.
			iconColor.a=(Time.time + 0.003f - statetransitiontimer) * 600;
			GUI.color=iconColor;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 139,5,320,240),OutofCannonBallsIcon);
			Color opaqueColor=GUI.color;
			opaqueColor.a=1;
			GUI.color=opaqueColor;
			if (statetransitiontimer < Time.time)
			{
				Time.timeScale=0.004f;
				Gamestatus=string.Empty;
				PlayerPrefs.SetInt("SunRotation",(int)Sun.transform.localEulerAngles.x);
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	
	/// <summary>
	/// Sets FireButtonEnable to "Yes", but OnGUI resets it to "No" at the start of every call.
	/// </summary>
	public virtual void Main()
	{
		FireButtonEnable="Yes";
	}
	
	public Transform CannonBall;
	public AudioClip CannonFire;
	public AudioClip SuccessNoise;
	public AudioClip FailNoise;
	public Texture2D targetTexture;
	public Texture2D ToppleTowerFireButton;
	public float SecondIncrementor;
	/// <summary>
	/// A value above 0 means a touch arrived during the intro window, which skips the intro branch.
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
	/// The red total must stay at or below this value for success; the red marker is drawn at this
	/// height.
	/// </summary>
	public float SuccessTarget;
	/// <summary>
	/// The green total must reach at least this value to avoid failure; the green marker is drawn
	/// at this height.
	/// </summary>
	public float FailTarget;
	/// <summary>
	/// The divisor from a green total to bar pixels. A value of 0 gives infinite sizes.
	/// </summary>
	public float GreenStatusBarIncrementor;
	public float RedStatusBarIncrementor;
	/// <summary>
	/// Decremented once per shot. At 0 with no status set, the hourglass countdown starts.
	/// </summary>
	public int CannonBalls;
	public GameObject CameraCapsuleObject;
	public GameObject CameraYaxisObject;
	public MouseLookiPhone iphoneyaxisscript;
	public float HourGlassStartTime;
	public float HourGlassFrameIndex;
	public float HandOfFateStartTime;
	public float HandOfFatePreviousFrameIndex;
	public float HandOfFateFrameIndex;
	public float HandOfFatePosition;
	/// <summary>
	/// The lower bound of the hand's swing, reset to 0 when success starts. Crossing 60 ends the
	/// swing and starts outcome resolution.
	/// </summary>
	public float HandOfFateLowerLimit;
	public float HandOfFateUpperLimit;
	public GUISkin ToppleTowerGUISKIN;
	public GUISkin TutorialSkin;
	public bool ToggleXInvert;
	public bool ToggleYInvert;
	public bool DynamicLighting;
	public bool DynamicReflections;
	/// <summary>
	/// The scaled time at which the "Fail" or "No Cannon Balls" screen reloads the level.
	/// </summary>
	public float statetransitiontimer;
	/// <summary>
	/// Holds "", "Fail", "Success", "No Cannon Balls" or "Pause". The tests compare these exact
	/// strings.
	/// </summary>
	public string Gamestatus;
	public string StatusBeforePause;
	public string FireButtonEnable;
	/// <summary>
	/// Set to "Success" or "Fail" once the hand animation resolves. It then locks in that branch
	/// and hides the tutorial pages on success.
	/// </summary>
	public string DeterminedStatus;
	/// <summary>
	/// The scaled time until which Reload shows instead of Fire.
	/// </summary>
	public float CannonReloading;
	public string CannonString;
	public int NoCannonBallCountDown;
	public Transform CameraCapsule;
	public MouseLookiPhone iphonelookscript;
	public GameObject Sun;
	/// <summary>
	/// The tutorial page from 0 to 21. Page 0 is passed through automatically, and each page number
	/// maps to one block in OnGUI.
	/// </summary>
	public int MessagePosition;
	public float MessageTimer;
	private GameObject Reflections;
	public int selectionGridInt;
}
