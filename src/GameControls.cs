/*
 * Runs one level of a tower-toppling puzzle. Awake sets up the camera, lighting, render texture
 * and time scale from saved preferences. OnGUI then drives the level as a state machine held in
 * the Gamestatus string, moving it among empty, "Pause", "Success", "Fail" and "No Cannon Balls".
 * Each GUI pass draws the HUD, tutorial text and buttons, and compares the static green and red
 * heights in GreenBrickHeightCount against FailTarget and SuccessTarget. Success swings a hand
 * sprite before DeterminedStatus settles the verdict, while the loss paths freeze every rigidbody
 * and reload the scene after a short timer. Because Time.timeScale is set to GameSpeed (0.001 to
 * 0.004), all durations are tiny scaled seconds: at speed 0.001, 0.002 game seconds is 2 real
 * seconds.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;


[System.Serializable]
public class GameControls : MonoBehaviour 
{
	/// <summary>
	/// At 0 the intro and gameplay panels are shown; any other value hides them. The Pause,
	/// Success, Fail and No Cannon Balls blocks sit outside that check and still draw.
	/// </summary>
	public int HideGui;
	/// <summary>
	/// Picks which tutorial script, 1 to 4, is shown; any other value shows none.
	/// </summary>
	public int TutorialNumber;
	/// <summary>
	/// When 1, Awake calls SleepPhysics so that slow bodies start the level asleep.
	/// </summary>
	public int SleepPhysicsStart;

	public Texture2D[] HandOfFateFrames;

	public String LevelTitle;

	public Texture2D OptionBackgroundScreen;

	public Transform CannonBall;
	public AudioClip CannonFire;
	public AudioClip SuccessNoise;
	public AudioClip FailNoise;


	public Texture2D targetTexture;
	public Texture2D ToppleTowerFireButton;
	public float SecondIncrementor;
	/// <summary>
	/// Set to 1 by a touch during the intro window, which skips the camera spin and goes straight
	/// to the gameplay panel.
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
	/// SuccessTarget is the highest the red height may be and FailTarget the lowest the green
	/// height may fall to. The incrementors divide raw heights into bar units before pixel scaling.
	/// </summary>
	public float SuccessTarget;
	public float FailTarget;
	public float GreenStatusBarIncrementor;
	public float RedStatusBarIncrementor;

	public int CannonBalls;
	[NonSerialized]
	public static int NumberOfCannonBalls;

	public GameObject CameraCapsuleObject;
	public GameObject CameraYaxisObject;
	public MouseLookiPhone iphoneyaxisscript;

	/// <summary>
	/// Hourglass start time and frame index, driven in scaled seconds once CannonBalls reaches
	/// zero.
	/// </summary>
	public float HourGlassStartTime;
	public float HourGlassFrameIndex;

	/// <summary>
	/// Hand of fate state. The start time feeds the frame index, the two limits close in on each
	/// other to damp the swing, and the position picks the sprite frame and drives the verdict.
	/// </summary>
	public float HandOfFateStartTime;
	public float HandOfFatePreviousFrameIndex;
	public float HandOfFateFrameIndex;
	public float HandOfFatePosition;
	public float HandOfFateLowerLimit;
	public float HandOfFateUpperLimit;


	public GUISkin ToppleTowersGUIStyle;
	public GUISkin ToppleTowersGUIStyleHighRes;

	public RenderTexture ClearRenderTexture;

	/// <summary>
	/// Time.time at which the Fail or No Cannon Balls state reloads the scene; it also drives the
	/// fade-in of those icons.
	/// </summary>
	public float statetransitiontimer;

	/// <summary>
	/// Empty while playing, or one of "Pause", "Success", "Fail" and "No Cannon Balls". Every
	/// transition in OnGUI compares these exact strings.
	/// </summary>
	public String Gamestatus;
	/// <summary>
	/// Status restored by Resume Game, so a pause taken during the success swing resumes that
	/// swing.
	/// </summary>
	public String StatusBeforePause;
	/// <summary>
	/// "Yes" shows the fire button. It is cleared by Pause and by a success verdict.
	/// </summary>
	public String FireButtonEnable;
	/// <summary>
	/// Final verdict of the hand of fate, empty until then. Once it is "Success" or "Fail", it
	/// keeps that branch active whatever the heights do later.
	/// </summary>
	public String DeterminedStatus;
	/// <summary>
	/// Time.time until which the cannon counts as reloading. Until then a Reload button replaces
	/// Fire and the field of view is not reset to 60.
	/// </summary>
	public float CannonReloading;
	public String CannonString;

	/// <summary>
	/// 0 before the hourglass starts, 1 while it plays, and 2 once it has run past its last frame.
	/// </summary>
	public int NoCannonBallCountDown;

	public Transform CameraCapsule;
	public MouseLookiPhone iphonelookscript;
	public GameObject Sun;

	/// <summary>
	/// MessagePosition indexes the tutorial line, with 0 meaning none yet. MessageTimer is the
	/// scaled time at which the next line appears on its own.
	/// </summary>
	public int MessagePosition;
	public int MaxMessagePosition;
	public float MessageTimer;

	public GameObject HandOfFate;
	public TextureSwapAnimator TextureSwapAnimator;

	public RenderTexture CameraTexture;

	public GameObject MainCamera;
	/// <summary>
	/// Value written to Time.timeScale. Awake picks it from the GameSpeedQuality preference, and it
	/// is restored whenever a pause or freeze ends.
	/// </summary>
	public float GameSpeed;
	private GameObject Reflections;

	/// <summary>
	/// Runs after Awake. It clears this camera and discards the old contents of CameraTexture,
	/// which Awake has just taken from TextureSwapAnimator.
	/// </summary>
	public virtual void Start ()
	{
		 camera.DoClear();
		CameraTexture.DiscardContents();
	}

	/// <summary>
	/// One-time scene setup. Every GameObject.Find result is used without a null check except Sun,
	/// so the named objects must exist in the scene.
	/// </summary>
	public virtual void Awake ()
	{
		camera.clearFlags = CameraClearFlags.SolidColor;
		light.enabled = false;

		light.type = LightType.Directional;
		light.intensity = 0.4f;

		// Lifts the main camera to a local height of 29.7 under its parent, keeping x and z.
		MainCamera = GameObject.Find("Main Camera");
		Vector3 CameraPosition = MainCamera.transform.localPosition;
		CameraPosition.y = 29.7f;
		MainCamera.transform.localPosition = CameraPosition;

		GameObject CannonColliderBottom;
		// Moves and stretches the collider below the cannon and puts it on layer 11; the path
		// string is used exactly as written.
		CannonColliderBottom = GameObject.Find("Capsule/Main Camera/CannonColiderBotton");
		Vector3 ColliderPosition = CannonColliderBottom.transform.localPosition;
		ColliderPosition.y = -6;
		CannonColliderBottom.transform.localPosition = ColliderPosition;

		Vector3 ColliderScale = CannonColliderBottom.transform.localScale;
		ColliderScale.y = 7;
		CannonColliderBottom.transform.localScale = ColliderScale;

		CannonColliderBottom.layer = 11;

		// Runs before anything moves, so stacks that have settled start at rest.
		if (SleepPhysicsStart == 1)
		{
			SleepPhysics();
		}

		// GameSpeedQuality values 0, 1 and 2 map to time scales 0.001, 0.002 and 0.004. Any other
		// stored value leaves GameSpeed as set in the inspector.
		if (PlayerPrefs.GetInt("GameSpeedQuality") == 0)
		{
			GameSpeed = 0.001f;
		}
		if (PlayerPrefs.GetInt("GameSpeedQuality") == 1)
		{
			GameSpeed = 0.002f;
		}
		if (PlayerPrefs.GetInt("GameSpeedQuality") == 2)
		{
			GameSpeed = 0.004f;
		}

		// FrameSkip caps Time.maximumDeltaTime at 0.03, 0.06 or 0.1 seconds, which limits how much
		// time one slow frame can hand to physics. Any other value keeps Unity's setting.
		if (PlayerPrefs.GetInt("FrameSkip") == 0)
		{		
			Time.maximumDeltaTime = 0.03f;
		}
		if (PlayerPrefs.GetInt("FrameSkip") == 1)
		{		
			Time.maximumDeltaTime = 0.06f;
		}
		if (PlayerPrefs.GetInt("FrameSkip") == 2)
		{		
			Time.maximumDeltaTime = 0.1f;
		}


		Camera.main.fieldOfView = 90;

		// Writes a SmoothStep of the load time straight into the y component of the capsule's
		// rotation quaternion. SmoothStep clamps its third argument to 0..1, so the written value
		// stays between 0 and 1.2.
		Quaternion CapsuleRotation = CameraCapsule.rotation;
		CapsuleRotation.y = Mathf.SmoothStep(0, 1.2f, Time.timeSinceLevelLoad * 100);
		CameraCapsule.rotation = CapsuleRotation;
   
		// The TextureSwapAnimator on HandOfFateSprite supplies the smoke prefab, both GUI skins,
		// the render texture, the menu background and later the hand frames, so the sprite must be
		// found before any of these calls.
		HandOfFate = GameObject.Find("HandOfFateSprite");
		TextureSwapAnimator = (TextureSwapAnimator) HandOfFate.GetComponent("TextureSwapAnimator");
		GameObject SmokeHolder;
		SmokeHolder = GameObject.Find("Toppleto");
		SmokeHolder.layer = 4;
		GameObject SmokeCannon;
		SmokeCannon = TextureSwapAnimator.ReturnCannonSmoke();
		// The smoke copy is placed 0.01 units along negative x from this object and keeps its
		// rotation. It is parented here so it follows the cannon.
		SmokeCannon = (GameObject) Instantiate(SmokeCannon, new Vector3(transform.position.x - 0.01f, transform.position.y, transform.position.z), transform.rotation);
		SmokeCannon.transform.parent = transform;
		ToppleTowersGUIStyle = TextureSwapAnimator.ReturnGUILowRes();
		ToppleTowersGUIStyleHighRes = TextureSwapAnimator.ReturnGUIHighRes();
		CameraTexture = TextureSwapAnimator.ReturnRenderTexture();
		OptionBackgroundScreen = (Texture2D) TextureSwapAnimator.ReturnBackgroundMenu();


		CameraTexture.depth = 1;
		// Near and far clip planes of 0.0001 and 0.3 limit this camera to a very short range.
		camera.nearClipPlane = 0.0001f;
		camera.farClipPlane = 0.3f;
		camera.fieldOfView = 90;
		
		// GraphicsQuality 0 to 2 sizes the render texture at 256x128, 512x256 or 1024x512, each
		// twice as wide as it is tall. A value of 3 instead points this camera at
		// ClearRenderTexture.
		if (PlayerPrefs.GetInt("GraphicsQuality") == 0)
		{
			CameraTexture.width = 256;
			CameraTexture.height = 128;
		}

		if (PlayerPrefs.GetInt("GraphicsQuality") == 1)
		{
			CameraTexture.width = 512;
			CameraTexture.height = 256;
		}

		if (PlayerPrefs.GetInt("GraphicsQuality") == 2)
		{
			CameraTexture.width = 1024;
			CameraTexture.height = 512;
		}

		if (PlayerPrefs.GetInt("GraphicsQuality") == 3)
		{
			camera.targetTexture = ClearRenderTexture;
		}

		// ShaderQuality 0 picks the vertex-lit path and 1 the forward path; other values keep the
		// camera's own setting.
		if (PlayerPrefs.GetInt("ShaderQuality") == 0)
		{
			camera.renderingPath = RenderingPath.VertexLit;
		}

		if (PlayerPrefs.GetInt("ShaderQuality") == 1)
		{
			camera.renderingPath = RenderingPath.Forward;
		}

		// From here on, every Time.time, timeSinceLevelLoad and deltaTime reading is scaled by
		// GameSpeed. At 0.001, one real second passes as 0.001 game seconds.
		Time.timeScale = GameSpeed;
		// Sun is the only lookup here that tolerates a missing object.
		Sun = GameObject.Find("Sun");
		if (Sun)
		{
			Sun.active = false;
		}
			// Shrinks the sky plane to a fifth of its size and puts it and the render camera at
			// fixed world positions.
			GameObject SkyLine = null; 
			SkyLine = GameObject.Find("SkyPlane"); 
			SkyLine.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			SkyLine.transform.position = new Vector3(0, 0.14f, 0);
			GameObject CameraToRender = null;
			CameraToRender = GameObject.Find("CameraToRender");
			CameraToRender.transform.position = new Vector3(-0.02504064f, 17.25553f , -0.4248156f);

		// OnGUI uses only GUI calls, not GUILayout, so the layout pass is switched off.
		useGUILayout = false;

		// Clears any verdict so that a fresh level starts undecided.
		DeterminedStatus = String.Empty;

		CameraCapsuleObject = GameObject.Find("Capsule");

		// Both look scripts are cached here for DisableTouchInput, EnableTouchInput and
		// OnCollisionEnter.
		iphonelookscript = (MouseLookiPhone) CameraCapsule.GetComponent(typeof(MouseLookiPhone));
		iphoneyaxisscript = (MouseLookiPhone) CameraYaxisObject.GetComponent(typeof(MouseLookiPhone));

		// The intro spin plays unless a touch sets this during the intro window.
		SkipCameraSpin = 0;

	}

	/// <summary>
	/// Any collision with this object starts LimitSensitivity as a coroutine on the look script, so
	/// the coroutine lives and stops with that component rather than this one.
	/// </summary>
	public virtual void OnCollisionEnter (Collision collision)
	{
		iphonelookscript.StartCoroutine(iphonelookscript.LimitSensitivity());
	}

	/// <summary>
	/// Puts to sleep each rigidbody whose sqrMagnitude velocity is under 10 (speed under about
	/// 3.16) and whose angular speed is under 10. For example, velocity (2,2,0) gives 8 and
	/// qualifies, while (3,2,0) gives 13 and stays awake.
	/// </summary>
	public virtual void SleepPhysics ()
	{
		Rigidbody[] bodies;
		bodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		int SleepCount = 0;
		foreach(Rigidbody body in bodies)
		{
			if (body.velocity.sqrMagnitude < 10)
			{
				if (body.angularVelocity.magnitude < 10)
				{
					body.Sleep();
				}
			}
			if (body.IsSleeping())
			{
				SleepCount++;
			}
		}

	}

		/// <summary>
		/// Makes every rigidbody in the scene kinematic, so gravity and collisions stop moving them
		/// and the heights read by the bars stay fixed. The loss paths then reload the scene.
		/// </summary>
		public virtual void FreezePhysics ()
	{
		Rigidbody[] bodies;
		bodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		foreach(Rigidbody body in bodies)
		{
			body.isKinematic = true;
		}
	}

	/// <summary>
	/// Stops both look scripts and puts time back at GameSpeed. The intro spin calls this on every
	/// GUI pass.
	/// </summary>
	public virtual void DisableTouchInput()
	{
		iphonelookscript.enabled = false;
		iphoneyaxisscript.enabled = false;
		Time.timeScale = GameSpeed;
	}

	/// <summary>
	/// Unlike DisableTouchInput, this leaves Time.timeScale alone, so calling it on every gameplay
	/// pass does not undo a pause.
	/// </summary>
	public virtual void EnableTouchInput()
	{
			iphonelookscript.enabled = true;
			iphoneyaxisscript.enabled = true;
	}

	/// <summary>
	/// Steps forward while MessagePosition is at most MaxMessagePosition, so the position can reach
	/// MaxMessagePosition + 1 and then stops. It also moves the auto-advance time 0.03 scaled
	/// seconds ahead, which is 30 real seconds at GameSpeed 0.001, so pressing Next restarts that
	/// wait.
	/// </summary>
	public virtual void NextTutorialMessage()
	{
		if (MessagePosition <= MaxMessagePosition)
		{
			MessagePosition++;
			MessageTimer = Time.timeSinceLevelLoad + 0.03f;
		} 
	}

		public virtual void PreviousTutorialMessage()
	{
		if (MessagePosition >= 1)
		{
			MessagePosition--;
			MessageTimer = Time.timeSinceLevelLoad + 0.03f;
		} 
	}

	public virtual void OnGUI()
	{
		// Widths up to 500 get the low-res skin and wider screens the high-res skin. At exactly
		// 500 both tests pass, and the high-res skin wins.
		if (Screen.width <= 500)
		{
			 GUI.skin = ToppleTowersGUIStyle;
		}
		if (Screen.width >= 500)
		{
			 GUI.skin = ToppleTowersGUIStyleHighRes;
		}

		

	// The intro window is a load time above 0 and up to 0.01 scaled seconds, which is 10 real
	// seconds at GameSpeed 0.001. The scene index is saved on every pass inside it, and any touch
	// there skips the spin.
	if (Time.timeSinceLevelLoad > 0 &&  Time.timeSinceLevelLoad <= 0.01f && HideGui == 0)
		{
			PlayerPrefs.SetInt("CurrentLevel", Application.loadedLevel);

			if (iPhoneInput.touchCount > 0)
			{
				SkipCameraSpin = 1;
			}
		}
		
		
		// The capsule turns from 0 to 360 degrees as timeSinceLevelLoad * 100 goes from 0 to 1, so
		// it completes a full turn exactly at the end of the window.
		if (Time.timeSinceLevelLoad > 0 &&  Time.timeSinceLevelLoad <= 0.01f && SkipCameraSpin <= 0 && HideGui == 0)
		{
			Camera.main.fieldOfView = 80;
			DisableTouchInput();
			CameraCapsule.eulerAngles = new Vector3(0, Mathf.SmoothStep(0, 360, Time.timeSinceLevelLoad * 100), 0);
			Color TitleColor = GUI.color;
			// Title alpha is 1 - sin(t * 100): 1 at load, and about 0.16 at 0.01 seconds, since
			// sin(1) is about 0.84. The crosshair uses sin(t * 100), so it fades in as the title
			// fades out.
			TitleColor.a = 1- Mathf.Sin ((Time.timeSinceLevelLoad * 100));
			GUI.color = TitleColor;
			GUI.Label(new Rect(Screen.width / 10, 20, Screen.width / 1.2f, Screen.height / 1.5f), LevelTitle, GUI.skin.GetStyle("Title"));
			Color CrosshairColor = GUI.color;
			CrosshairColor.a = 1 - (1-Mathf.Sin ((Time.timeSinceLevelLoad * 100)));
			GUI.color = CrosshairColor;
			GUI.Label(new Rect(Screen.width/2 - Screen.width/40, Screen.height/2 - Screen.width/40 , Screen.width/20 , Screen.width/20), targetTexture , GUI.skin.GetStyle("Title"));
			// The ball count is drawn as text over the status icon, in the same rectangle.
			CannonString = CannonBalls.ToString();
			GUI.Label(new Rect(20, Screen.height / 1.3f, Screen.width / 6, Screen.height / 6), CannonBallStatus, GUI.skin.GetStyle("Standard"));
			GUI.Label(new Rect(20, Screen.height / 1.3f, Screen.width / 6, Screen.height / 6), CannonString , GUI.skin.GetStyle("Standard"));
			// Bars grow upward from 20 pixels above the bottom edge, with a height of height /
			// incrementor * (Screen.height / 320). That division is integer: a 640-pixel screen
			// gives 2, so a green height of 30 with incrementor 2 makes a 30-pixel bar topping out
			// at 590, and screens under 320 pixels get no bars.
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/16), Screen.height  -20  - ((GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor) * 
				(Screen.height/320)), Screen.width/28 , (GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor) * (Screen.height/320)) , GreenBarTexture);
			// The green bar's notch marks FailTarget and the red bar's notch marks SuccessTarget,
			// each rounded to whole bar units before scaling.
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/15.5f), Screen.height  - 20- (Mathf.RoundToInt(FailTarget / GreenStatusBarIncrementor) * (Screen.height/320)), Screen.width/24, Screen.height/100)  , TargetMarkerTexture);
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/8), Screen.height  -20  - ((GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor) * 
				(Screen.height/320)), Screen.width/28 , (GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor) * (Screen.height/320)) , RedBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/7.84f), Screen.height  - 20- (Mathf.RoundToInt(SuccessTarget / RedStatusBarIncrementor) * (Screen.height/320)), Screen.width/24, Screen.height/100)  , TargetMarkerTexture);

			// The intro fire button is drawn, but pressing it does nothing.
			if (GUI.Button (new Rect (Screen.width/2 - Screen.width/6, Screen.height - Screen.height/4, Screen.width/3 , Screen.height/4), "Fire"))
			{
				
			}
		}

		// The gameplay panel runs once the intro window has passed or been skipped, and only while
		// HideGui is 0. At a load time of exactly 0, neither panel draws.
		if (SkipCameraSpin >0 || Time.timeSinceLevelLoad > 0.01f)
		if (HideGui == 0)
		{
			// Firing sets the field of view to 90; it returns to 60 once the reload time has
			// passed.
			if (CannonReloading < Time.time)
			{
				Camera.main.fieldOfView = 60;
			}
			EnableTouchInput();

			// Each tutorial block hides once DeterminedStatus is "Success", advances on its own
			// whenever MessageTimer has passed, and shows nothing for positions past its last
			// line. Tutorial 1 has 14 lines.
			if (DeterminedStatus != "Success" && TutorialNumber == 1)
			{
				if (MessageTimer <= Time.timeSinceLevelLoad)
				{
					NextTutorialMessage();
				}

				if (GUI.Button (new Rect (Screen.width/1.3f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Next"))
				{
					NextTutorialMessage();
				}
				if (GUI.Button (new Rect (Screen.width/1.8f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Previous"))
				{
					PreviousTutorialMessage();
				}

				if (Time.timeSinceLevelLoad > 0.01f && MessagePosition == 0)
				{
					NextTutorialMessage();
				}
				if (MessagePosition == 1)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Welcome to Topple Towers.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 2)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "The goal in Topple Towers is to knock down red blocks below a certain level.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 3)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "At the same time you need to ensure that the green blocks always stay above another level.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 4)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "The bars on the right hand side represent the average heights of these red and green blocks. ", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 5)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "The notches on each of these bars represent the levels you are aiming for.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 6)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "You manipulate the blocks by making use of your trusty cannon.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 7)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "To move your cannon first place one finger on any area of the screen that isn't a button.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 8)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Sliding left Or right from this point will rotate the cannon around the tower.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 9)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Sliding up or down will tilt the cannon.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 10)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "To fire your cannon first take your finger off the screen to lock the cannon in place", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 11)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Pressing the fire button will then fire a cannon ball.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 12)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Your cannon will also collide with objects if they get in its path while you are rotating it.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 13)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "These controls and graphics settings can be modified in the Preferences menu if required.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 14)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Knock the red blocks off the top of the tower to move onto the next tutorial.", GUI.skin.GetStyle("Text"));
				}
			}

			// Tutorial 2 follows the same pattern with 10 lines.
			if (DeterminedStatus != "Success" && TutorialNumber == 2)
			{
				if (MessageTimer <= Time.timeSinceLevelLoad)
				{
					NextTutorialMessage();
				}

				if (GUI.Button (new Rect (Screen.width/1.3f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Next"))
				{
					NextTutorialMessage();
				}
				if (GUI.Button (new Rect (Screen.width/1.8f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Previous"))
				{
					PreviousTutorialMessage();
				}

				if (Time.timeSinceLevelLoad > 0.01f && MessagePosition == 0)
				{
					NextTutorialMessage();
				}
				if (MessagePosition == 1)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "You might be wondering what the gold metal hand that appeared before the success sign was.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 2)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "It's an instrument designed  to disallow  toppling towers.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 3)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "The hand of fate as its called will start rocking when the success conditions are first met.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 4)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "It will slowly lose its momentum.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 5)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "When the hand of fate stops moving it will check that the success conditions are still met.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 6)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "If for any reason they aren't then it will fail you.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 7)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "If you take this puzzle as an example.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 8)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "You can see from the height of the notch on the red bar that you won't need to knock all the red blocks down to succeed.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 9)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "As a result you should leave the towers that are supporting a green block alone.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 10)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Destroy the all red tower to proceed to the next tutorial.", GUI.skin.GetStyle("Text"));
				}
			}

			// Tutorial 3 follows the same pattern with 9 lines.
			if (DeterminedStatus != "Success" && TutorialNumber == 3)
			{
				if (MessageTimer <= Time.timeSinceLevelLoad)
				{
					NextTutorialMessage();
				}

				if (GUI.Button (new Rect (Screen.width/1.3f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Next"))
				{
					NextTutorialMessage();
				}
				if (GUI.Button (new Rect (Screen.width/1.8f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Previous"))
				{
					PreviousTutorialMessage();
				}

				if (Time.timeSinceLevelLoad > 0.01f && MessagePosition == 0)
				{
					NextTutorialMessage();
				}
				if (MessagePosition == 1)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Some puzzles also contain blocks that aren't red or green.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 2)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "It doesn't matter what happens to the height of these but usually you need to use them in order to solve the puzzle.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 3)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "These other blocks have different physical properties.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 4)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "For example steel blocks have a greater mass and friction level than ice blocks.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 5)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "You also have a limited number of cannon balls to solve each puzzle.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 6)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "The number of cannon balls left is displayed in the bottom left corner.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 7)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "If you run out of cannon balls the cannon egg timer will start.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 8)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "If the egg timer runs out of cannon balls before the hand of fate has appeared then you will fail.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 9)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Fire at the ice blocks to slide them  into the red block to proceed to the next tutorial.", GUI.skin.GetStyle("Text"));
				}
			}

			// Tutorial 4 follows the same pattern with 8 lines.
			if (DeterminedStatus != "Success" && TutorialNumber == 4)
			{
				if (MessageTimer <= Time.timeSinceLevelLoad)
				{
					NextTutorialMessage();
				}

				if (GUI.Button (new Rect (Screen.width/1.3f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Next"))
				{
					NextTutorialMessage();
				}
				if (GUI.Button (new Rect (Screen.width/1.8f, Screen.height/1.8f, Screen.width/6, Screen.height/320 * 50), "Previous"))
				{
					PreviousTutorialMessage();
				}

				if (Time.timeSinceLevelLoad > 0.01f && MessagePosition == 0)
				{
					NextTutorialMessage();
				}
				if (MessagePosition == 1)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Some puzzles involve moving machinery.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 2)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "The engines in them make them very heavy.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 3)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Notice how  it takes a while for the engine to get up to full speed.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 4)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "That's because the weight of the chains are resisting against its motion.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 5)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Air resistance and gyroscopic forces in turn also effect the chains.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 6)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "This is the last tutorial.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 7)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "If you get stuck on a level you can skip it from the options menu at the top left of the screen.", GUI.skin.GetStyle("Text"));
				}
				if (MessagePosition == 8)
				{
					GUI.Label(new Rect(Screen.width/1.8f, 0, Screen.width/2.3f, Screen.height/1.8f), "Knock the chain with a red link at the top off the tower to proceed.", GUI.skin.GetStyle("Text"));
				}
			}

			if (DeterminedStatus == "Success")
			{
				// Marks this scene index as completed in PlayerPrefs on every pass while the
				// verdict is success. Scenes 10 and 55 get their own text, and every other index
				// gets the generic one.
				PlayerPrefs.SetInt("Level" + Application.loadedLevel, 1);

				if (Application.loadedLevel == 10)
				{
					GUI.Label(new Rect(10, Screen.height / 3.2f, Screen.width / 2.6f, Screen.height / 2.5f), "Well done,  press the Continue button to Start the Main Game , Good Luck.", GUI.skin.GetStyle("Text"));
				}
				if (Application.loadedLevel == 55)
				{
					GUI.Label(new Rect(10, Screen.height / 3.2f, Screen.width / 2.6f, Screen.height / 2.5f), "Congratulations, you've beaten the final level !", GUI.skin.GetStyle("Text"));
				}
				if (Application.loadedLevel != 10 && Application.loadedLevel != 55)
				{
				GUI.Label(new Rect(10, Screen.height / 3.2f, Screen.width / 2.6f, Screen.height / 2.5f), "Well done,  press the Continue button to proceed to the next puzzle.", GUI.skin.GetStyle("Text"));
				}
			}

			// The HUD is drawn again for the gameplay panel, with the same layout as in the intro.
			GUI.Label(new Rect(Screen.width/2 - Screen.width/40, Screen.height/2 - Screen.width/40 , Screen.width/20 , Screen.width/20), targetTexture , GUI.skin.GetStyle("Title"));
			CannonString = CannonBalls.ToString();
			GUI.Label(new Rect(20, Screen.height / 1.3f, Screen.width / 6, Screen.height / 6), CannonBallStatus, GUI.skin.GetStyle("Standard"));
			GUI.Label(new Rect(20, Screen.height / 1.3f, Screen.width / 6, Screen.height / 6), CannonString , GUI.skin.GetStyle("Standard"));
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/16), Screen.height  -20  - ((GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor) * 
				(Screen.height/320)), Screen.width/28 , (GreenBrickHeightCount.TotalGreenheight / GreenStatusBarIncrementor) * (Screen.height/320)) , GreenBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/15.5f), Screen.height  - 20- (Mathf.RoundToInt(FailTarget / GreenStatusBarIncrementor) * (Screen.height/320)), Screen.width/24, Screen.height/100)  , TargetMarkerTexture);
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/8), Screen.height  -20  - ((GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor) * 
				(Screen.height/320)), Screen.width/28 , (GreenBrickHeightCount.TotalRedheight / RedStatusBarIncrementor) * (Screen.height/320)) , RedBarTexture);
			GUI.DrawTexture(new Rect(Screen.width - (Screen.width/7.84f), Screen.height  - 20- (Mathf.RoundToInt(SuccessTarget / RedStatusBarIncrementor) * (Screen.height/320)), Screen.width/24, Screen.height/100)  , TargetMarkerTexture);

			// If the green height is below FailTarget, any status other than Fail or Success
			// becomes Fail. The bodies are frozen and the reload is scheduled 0.002 scaled seconds
			// ahead, which is 2 real seconds at GameSpeed 0.001.
			if (!(GreenBrickHeightCount.TotalGreenheight >= FailTarget) && Gamestatus != "Fail" && Gamestatus != "Success")
			{
				FreezePhysics();

				statetransitiontimer = Time.time + 0.002f;
				SecondIncrementor = Time.timeSinceLevelLoad;
				audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
				audio.clip = FailNoise;
				audio.pitch = 1;
				audio.Play();
				Gamestatus = "Fail";
			}


			// If green is at or above FailTarget and red is at or below SuccessTarget, any status
			// except Pause becomes Success. The hand timers reset only on entry, so staying in
			// this state does not restart the swing.
			if (GreenBrickHeightCount.TotalGreenheight >= FailTarget && GreenBrickHeightCount.TotalRedheight <= SuccessTarget && Gamestatus != "Pause")
			{
				if (Gamestatus != "Success")
				{
					HandOfFateStartTime = Time.time;
					HandOfFateLowerLimit = 0;
					HandOfFateFrameIndex = 0;
				}
					Gamestatus = "Success";
			}

			

			// With no balls and no status yet, the first pass records the start time, and the
			// frame index then grows by one every 0.00006 scaled seconds. Frame 485 is reached
			// after about 0.029 scaled seconds (29 real seconds at GameSpeed 0.001), and one frame
			// later the countdown is marked finished.
			if (CannonBalls == 0 && Gamestatus == String.Empty && NoCannonBallCountDown < 2)
			{
				if (NoCannonBallCountDown == 0)
				{
					HourGlassStartTime = Time.time;
				}
				NoCannonBallCountDown = 1;
				HourGlassFrameIndex = (Time.time - HourGlassStartTime) / 0.00006f;

				GUI.DrawTexture(new Rect(20 * (Screen.width / 480), Screen.height /2 - 64 , Screen.width/8, Screen.width/8), (Texture) Resources.Load("HourGlass/HourGlass" + Mathf.CeilToInt(HourGlassFrameIndex), typeof(Texture)));

				if (Mathf.CeilToInt(HourGlassFrameIndex) > 485)
				{
					NoCannonBallCountDown = 2;
				}
			}
			// Runs only while no status has taken over. If success was reached during the
			// hourglass, the status is no longer empty and this loss does not happen.
			if (NoCannonBallCountDown == 2 && Gamestatus == String.Empty)
			{
				Gamestatus = "No Cannon Balls";

				FreezePhysics();

				statetransitiontimer = Time.time + 0.003f;
				audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
				audio.clip = FailNoise;
				audio.pitch = 1;
				audio.Play();
			}


			// The fire button appears only once reloaded. GUI.Button is evaluated before the
			// CannonBalls > 0 test, so with zero balls the button is still drawn but a press is
			// ignored.
			if (FireButtonEnable == "Yes")
			{
				if (CannonReloading < Time.time)
				{
					if (GUI.Button (new Rect (Screen.width/2 - Screen.width/6, Screen.height - Screen.height/4, Screen.width/3 , Screen.height/4), "Fire") && CannonBalls > 0)
						{
						
						// The offset is cos(pitch) times 0.001. An x angle between 180 and 360 is an
						// upward tilt, so the ball is offset upward; otherwise it is offset downward.
						if (transform.eulerAngles.x < 360 && transform.eulerAngles.x > 180)
						{
							// Sets the physics step, in scaled seconds, used while the ball flies.
							Time.fixedDeltaTime = 0.0001f;
							Camera.main.fieldOfView = 90;
							Instantiate(CannonBall, new Vector3(transform.position.x, transform.position.y + Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * 0.001f, transform.position.z), transform.rotation);	
						}
						else
						{
							Time.fixedDeltaTime = 0.0001f;
							Camera.main.fieldOfView = 90;
							Instantiate(CannonBall, new Vector3(transform.position.x, transform.position.y - Mathf.Cos(transform.eulerAngles.x * Mathf.Deg2Rad) * 0.001f, transform.position.z), transform.rotation);	
						}


						// A reload lasts 0.002 scaled seconds, which is 2 real seconds at
						// GameSpeed 0.001.
						CannonReloading = Time.time + 0.002f;


						audio.clip = CannonFire;
						audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
						// A random pitch between 0.7 and 1 varies the sound of each shot.
						audio.pitch = UnityEngine.Random.Range(0.7f, 1f);
						audio.enabled = true;
						audio.Play();
						CannonBalls = CannonBalls - 1;
						NumberOfCannonBalls = CannonBalls;
					}
				}
				else if (GUI.Button (new Rect (Screen.width/2 - Screen.width/6, Screen.height - Screen.height/4, Screen.width/3 , Screen.height/4), "Reload"))
				{
					
				}
			}

			// The status checks short-circuit before GUI.Button, so Options is drawn only while no
			// success, fail or out-of-balls status is set. It pauses only while time is running
			// and the status is not already Pause.
			if (Gamestatus != "Success" && Gamestatus != "Fail" && Gamestatus != "No Cannon Balls" && GUI.Button (new Rect(5, 5, Screen.width / 6, Screen.height / 320 * 50), "Options"))
			{


				if(Gamestatus != "Fail" && Gamestatus != "Pause" && Time.timeScale != 0)
				{
				StatusBeforePause = Gamestatus;
				Gamestatus = "Pause";
				FireButtonEnable = "No";
				}
			}
		}

		// The pause overlay runs whatever HideGui is. It sets timeScale to 0 on every pass, which
		// stops the hand and hourglass timers. Quit loads the start screen by name, Skip Level
		// loads the next build index and Restart reloads the same index; only Skip, Restart and
		// Resume restore GameSpeed.
		if (Gamestatus == "Pause")
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), OptionBackgroundScreen);
			Time.timeScale = 0;
			FireButtonEnable = "No";
			if (GUI.Button(new Rect(Screen.width / 4, Screen.height / 1.4f, Screen.width / 2, Screen.height / 5), "Quit"))
			{
				Gamestatus = String.Empty;
				Application.LoadLevel("ToppleTowersStartScreen");
			}
			if (GUI.Button(new Rect(Screen.width / 4, Screen.height / 2, Screen.width / 2, Screen.height / 5), "Skip Level"))
			{
				Time.timeScale = GameSpeed;
				Gamestatus = String.Empty;
				Application.LoadLevel(Application.loadedLevel + 1);
			}

			if (GUI.Button(new Rect(Screen.width / 4, Screen.height / 3.4f, Screen.width / 2, Screen.height / 5), "Restart Level"))
			{
				Time.timeScale = GameSpeed;
				Gamestatus = String.Empty;
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(Screen.width / 4, Screen.height / 12, Screen.width / 2, Screen.height / 5), "Resume Game"))
			{
				Time.timeScale = GameSpeed;
				FireButtonEnable = "Yes";
				// Restores the status from before the pause, so a pause taken during the swing
				// continues the hand animation.
				Gamestatus = StatusBeforePause;
			}
		}

		if (Gamestatus == "Success")
		{
			// While the frame index is under 720 and the lower limit is under 60, the position
			// eases between the limits along a PingPong of Time.time * 900, and each limit moves
			// 3000 * deltaTime toward the other. At GameSpeed 0.001 and 60 frames per second,
			// deltaTime is about 0.0000167, so the lower limit gains 0.05 per frame and passes 60
			// after about 1200 frames.
			HandOfFateFrameIndex = (Time.time - HandOfFateStartTime) / 0.3f;
			if (HandOfFateFrameIndex < 720 && HandOfFateLowerLimit < 60)
			{
				HandOfFatePosition = Mathf.SmoothStep(HandOfFateLowerLimit, HandOfFateUpperLimit, 
				                                      Mathf.PingPong(Time.time * 900, 1));
				HandOfFateLowerLimit = HandOfFateLowerLimit + Time.deltaTime * 3000;
				HandOfFateUpperLimit = HandOfFateUpperLimit - Time.deltaTime * 3000;
			}
			// Once the lower limit passes 60, the verdict runs. Because && binds tighter than ||,
			// a stored "Success" verdict alone keeps this branch; otherwise the heights must still
			// pass, with no pause, ceil(position) not equal to 1 and no fail verdict.
			if (HandOfFateLowerLimit > 60)
			{
				if (DeterminedStatus == "Success" || GreenBrickHeightCount.TotalGreenheight >= FailTarget && GreenBrickHeightCount.TotalRedheight <= SuccessTarget 
				    && Gamestatus != "Pause" && Mathf.CeilToInt(HandOfFatePosition) != 1 && DeterminedStatus != "Fail")
				{
					FireButtonEnable = "No";
					FreezePhysics();

					// The position falls by 10000 * deltaTime each pass, and the success sound
					// restarts on every pass while it is between 45 and 55.
					if (HandOfFatePosition < 55 && HandOfFatePosition > 45)
					{
						audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
						audio.clip = SuccessNoise;
						audio.pitch = 1;
						audio.Play();
					}
					// At the bottom the position is held at 1 and time stops. deltaTime then
					// becomes 0, so the hand stays put until Continue or Level Select restores
					// GameSpeed.
					if (HandOfFatePosition < 1)
					{
						HandOfFatePosition = 1;
						Time.timeScale = 0;
					}

					DeterminedStatus = "Success";
					if (GUI.Button(new Rect(Screen.width/1.5f - 60 * (Screen.width / 480), Screen.height - Screen.height/5, Screen.width / 5, Screen.height/5), "Continue"))
					{
						Time.timeScale = GameSpeed;
						// Scenes 97 and 55 continue to scene 72; every other scene goes to the
						// next build index.
						if (Application.loadedLevel == 97 || Application.loadedLevel == 55)
						{
							Application.LoadLevel(72);
						}
						else
						{
							Application.LoadLevel(Application.loadedLevel + 1);
						}
					}
					if (GUI.Button(new Rect(Screen.width/3 - 60 * (Screen.width / 480), Screen.height - Screen.height/5, Screen.width / 5, Screen.height/5), "Level Select"))
					{
						Time.timeScale = GameSpeed;
						// Maps build-index ranges, mostly in fives, to level-set scene names.
						// Indices outside the listed ranges, such as 56 to 75 or 86 and 87, load
						// nothing.
						if (Application.loadedLevel >= 7 && Application.loadedLevel <= 10)
						{
							Application.LoadLevel("ToppleTowersLevelSet1");
						}
						if (Application.loadedLevel >= 11 && Application.loadedLevel <= 15)
						{
							Application.LoadLevel("ToppleTowersLevelSet2");
						}
						if (Application.loadedLevel >= 16 && Application.loadedLevel <= 20)
						{
							Application.LoadLevel("ToppleTowersLevelSet3");
						}
						if (Application.loadedLevel >= 21 && Application.loadedLevel <= 25)
						{
							Application.LoadLevel("ToppleTowersLevelSet4");
						}
						if (Application.loadedLevel >= 26 && Application.loadedLevel <= 30)
						{
							Application.LoadLevel("ToppleTowersLevelSet5");
						}
						if (Application.loadedLevel >= 31 && Application.loadedLevel <= 35)
						{
							Application.LoadLevel("ToppleTowersLevelSet6");
						}
						if (Application.loadedLevel >= 36 && Application.loadedLevel <= 40)
						{
							Application.LoadLevel("ToppleTowersLevelSet7");
						}
						if (Application.loadedLevel >= 41 && Application.loadedLevel <= 45)
						{
							Application.LoadLevel("ToppleTowersLevelSet8");
						}
						if (Application.loadedLevel >= 46 && Application.loadedLevel <= 50)
						{
							Application.LoadLevel("ToppleTowersLevelSet9");
						}
						if (Application.loadedLevel >= 51 && Application.loadedLevel <= 55)
						{
							Application.LoadLevel("ToppleTowersLevelSet10");
						}
						if (Application.loadedLevel >= 76 && Application.loadedLevel <= 80)
						{
							Application.LoadLevel("ToppleTowersLevelSet11");
						}
						if (Application.loadedLevel >= 81 && Application.loadedLevel <= 85)
						{
							Application.LoadLevel("ToppleTowersLevelSet12");
						}
						if (Application.loadedLevel >= 88 && Application.loadedLevel <= 92)
						{
							Application.LoadLevel("ToppleTowersLevelSet13");
						}
						if (Application.loadedLevel >= 93 && Application.loadedLevel <= 97)
						{
							Application.LoadLevel("ToppleTowersLevelSet14");
						}
					}

					Color IconColor = GUI.color;
					// Success icon alpha is (60 - position) / 60: 0 at position 60, and about 0.98
					// once the position is held at 1.
					IconColor.a = (60 - HandOfFatePosition) / 60;
					GUI.color = IconColor;
					GUI.DrawTexture(new Rect(Screen.width/4, 5, Screen.width/2, Screen.height/3.3f), SuccessIcon);
					
					// Alpha goes back to 1 so that later GUI draws in this pass are opaque.
					Color OpaqueColor = GUI.color;
					OpaqueColor.a = 1;
					GUI.color = OpaqueColor;
					
					HandOfFatePosition = HandOfFatePosition - Time.deltaTime * 10000;
				}
				// Same precedence as the success branch: a stored "Fail" alone keeps this branch;
				// otherwise a height must fail, with no pause, ceil(position) at most 120 and no
				// success verdict. The position climbs 5000 * deltaTime per pass and the icon
				// alpha (position - 60) / 60 reaches 1 at 120. The fail sound plays between 60 and
				// 70, and above 119 the scene reloads.
				if (DeterminedStatus == "Fail" || (GreenBrickHeightCount.TotalGreenheight < FailTarget || GreenBrickHeightCount.TotalRedheight > SuccessTarget)
				    && Gamestatus != "Pause" && Mathf.CeilToInt(HandOfFatePosition) <= 120 && DeterminedStatus != "Success")
				{
					DeterminedStatus = "Fail";

					Color IconColor = GUI.color;
					IconColor.a = (HandOfFatePosition - 60) / 60;
					GUI.color = IconColor;
					GUI.DrawTexture(new Rect(Screen.width/4, 5, Screen.width/2, Screen.height/3.3f), FailIcon);
					
					Color OpaqueColor = GUI.color;
					OpaqueColor.a = 1;
					GUI.color = OpaqueColor;
					
					HandOfFatePosition = HandOfFatePosition + Time.deltaTime * 5000;
					if (HandOfFatePosition > 60 && HandOfFatePosition < 70)
					{
						audio.clip = FailNoise;
						audio.pitch = 1;
						audio.volume = PlayerPrefs.GetFloat("SoundEffectVolume");
						audio.Play();
					}
					if (HandOfFatePosition > 119)
					{
						HandOfFatePosition = 120;
						Application.LoadLevel(Application.loadedLevel);
					}
				}
			}
			
			// Clamps the position to 0..241 before it selects the hand sprite frame from
			// TextureSwapAnimator.
			HandOfFatePreviousFrameIndex = HandOfFateFrameIndex;
			if (HandOfFatePosition >= 241)
			{
				HandOfFatePosition = 241;
			}
			if (HandOfFatePosition <= 0)
			{
				HandOfFatePosition = 0;
			}
			GUI.DrawTexture(new Rect(Screen.width*0.4f, Screen.height/2 - Screen.width*0.1f, Screen.width/5 , Screen.width/5), this.TextureSwapAnimator.ReturnFrame(HandOfFatePosition));
		}

		if (Gamestatus == "Fail")
		{
			// Alpha is ((Time.time + 0.003) - statetransitiontimer) * 600. With the timer set
			// 0.002 ahead, alpha starts at 0.001 * 600 = 0.6 and reaches 1.8 when the timer passes
			// and the scene reloads with time restored.
			Color IconColor = GUI.color;
			IconColor.a = ((Time.time + 0.003f) - statetransitiontimer) * 600;
			GUI.color = IconColor;
			GUI.DrawTexture(new Rect(Screen.width/2 - 139, 5, 320, 240), GreenBlockTooLowIcon);
			
			Color OpaqueColor = GUI.color;
			OpaqueColor.a = 1;
			GUI.color = OpaqueColor;

		if (statetransitiontimer < Time.time)
		{
			Time.timeScale = GameSpeed;
			Gamestatus = String.Empty;
				Application.LoadLevel(Application.loadedLevel);

			}
		}

		if (Gamestatus == "No Cannon Balls")
		{
			// Here the timer was set 0.003 ahead, so the same formula starts at 0 and fades the
			// icon in across the whole wait before the reload.
			Color IconColor = GUI.color;
			IconColor.a = ((Time.time + 0.003f) - statetransitiontimer) * 600;
			GUI.color = IconColor;
			GUI.DrawTexture(new Rect(Screen.width/4.6f, 5 , 278 * Screen.width/480, Screen.height * 240/320), OutofCannonBallsIcon);
			
			Color OpaqueColor = GUI.color;
			OpaqueColor.a = 1;
			GUI.color = OpaqueColor;

			if (statetransitiontimer < Time.time)
			{
				Time.timeScale = GameSpeed;
				Gamestatus = String.Empty;
				Application.LoadLevel(Application.loadedLevel);

			}
		}
	}

	/// <summary>
	/// Sets the flag that shows the fire button. Resume Game is the only other place in this class
	/// that sets it to "Yes".
	/// </summary>
	public virtual void Main ()
	{
		FireButtonEnable = "Yes";
	}
	}
