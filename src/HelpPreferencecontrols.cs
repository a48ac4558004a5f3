/*
 * Shows a scrollable help page. Start sets the panel state and loads three saved quality indexes.
 * OnGUI draws the page only while ConfirmDefaults equals 0, placing a long label inside a scroll
 * view positioned by InputVector, plus a Back button to the Preferences scene. Update lets a
 * one-finger drag scroll that view by writing InputVector directly, so the scroll position is
 * shared between touch handling in Update and the scroll view's own input in OnGUI.
 */
using System;
using UnityEngine;
using Boo;
using Boo.Lang.Runtime;
[ExecuteInEditMode(), Serializable]
public class HelpPreferencecontrols : MonoBehaviour
{
	public GUISkin ToppleTowersGUIStyle;
	public GUISkin ToppleTowersGUIStyleHighRes;
	public bool ToggleXInvert = true;
	public bool ToggleYInvert = true;
	public bool DynamicLighting = true;
	public bool DynamicReflections = true;
	public int Xinput;
	/// <summary>
	/// Scroll offset of the help view; BeginScrollView returns an updated copy on each GUI call,
	/// and Update changes its y from touch drags.
	/// </summary>
	public Vector2 InputVector;
	public Texture2D BackgroundTexture;
	
	/// <summary>
	/// Boxed int compared with EqualityOperator; the page draws only while it equals 0, which Start
	/// sets.
	/// </summary>
	public object ConfirmDefaults;
	/// <summary>
	/// Read only by the notice check; a null value fails that check.
	/// </summary>
	public object DefaultsReset;
	//Grid switch settings
	public object ShaderselectionGridInt;
	public string[] ShaderselectionStrings = new string[]{"Low Quality", "High Quality"};
	
	public object DefinitionselectionGridInt;
	public string[] DefinitionselectionStrings = new string[]{"Low", "Medium", "High"};
	
	public object SmoothingselectionGridInt;
	public string[] SmoothingselectionStrings = new string[]{"None", "Bilinear", "Trilinear"};
	

	
	/// <summary>
	/// Runs once before the first frame's GUI call, so the page can draw from the start.
	/// </summary>
	public void Start(){
		
		
			ConfirmDefaults = 0;
			
		// Missing keys read as 0, the first option.
		ShaderselectionGridInt = PlayerPrefs.GetInt("ShaderQuality");
		DefinitionselectionGridInt = PlayerPrefs.GetInt("GraphicsQuality");
		SmoothingselectionGridInt = PlayerPrefs.GetInt("SmoothingQuality");
		
		
		
		
	}
	

	
	public void OnGUI(){
		
		// At exactly 500 pixels both tests pass and the high-res skin is the one kept.
		if(Screen.width <= 500){
			GUI.skin =ToppleTowersGUIStyle;
		}
		if (Screen.width >= 500){
			GUI.skin =ToppleTowersGUIStyleHighRes;
		}
		
		// Drawn first so every later control paints over it.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.BackgroundTexture);
		
		
		// With ConfirmDefaults anything but 0, only the skin and background are drawn.
		if(RuntimeServices.EqualityOperator(ConfirmDefaults, 0)){
			
			if(RuntimeServices.EqualityOperator(DefaultsReset, 1)){
				
				
			GUI.Label (new Rect((Screen.width/2)-220,60,Screen.width/2,Screen.height/5),"Defaults have been reset");
			
			}
			
			
				
	
		

		
		// The width is fixed to the screen width. The returned position replaces InputVector, so
		// scrollbar or wheel input handled by the GUI carries over to the next call.
		InputVector = GUILayout.BeginScrollView(InputVector,GUILayout.Width(Screen.width));
		//Start Drawing Scroll Items
		
		GUILayout.Space(Screen.height/6);
		// Uses the skin's style named Text, so the look of the text follows whichever skin was
		// chosen above.
		GUILayout.Label("This help page is here to describe what all the options in the preferences menu do and explain how you can use them to setup Topple Towers exactly the way you want it and to run at it's best on your device. This page is either for people who like to tinker with things and know how they work or to help people solve a problem they are having getting the game to run properly. If you are neither of these things then you don't need to read this or change any preferences. If you are reading this only after randomly changing things that you now wish you hadn't, then simply press the 'reset to defaults' option to set stuff back to normal. For the rest of you read on !\n\nOverview of how to tune Topple Towers\n\nThere are two main things that impact performance in Topple Towers. One is physics and the other is graphics. If we use the analogy of Topple Towers being a car driving up a hill then you can think of the physics as being the steepness of the hill to climb and the graphics being the number of people that are in the car. It is a combination of these things that effect the speed the car travels up the hill. If you now think of your processor as the cars engine then the more powerful your processor then the faster you will go up the hill. The other thing that will effect the speed of the car is what gear you are in. A higher gear will allow a higher top speed only if your cars engine is powerful enough to go up the hill in that gear but you may need to go into a lower gear if you have a less powerful engine or the hill is too steep. In Topple Towers you set the elements that will effect graphics in the graphics section and the elements that will effect the physics in the performance section making sure to select the most efficient gearing option based on your preferences. The remaining part of this document describes what each of the options do and their effect on performance. There is also a list of solutions to problems that people may have at the end of this page.\n\nGraphics\n\nShader Quality : Effects the lighting and texturing of in game objects. High quality only has a slight cost on performance providing it is supported by your device and you haven't set the definition too high.\n\nDefinition : Affects how sharp the image is. Increasing  definition has  a very large cost on graphics performance on most devices.  Low , Medium and High modes render the image with antialiasing and compress the textures to reduce the performance impact of increasing the definition. Native will render the image at the highest resolution supported by the device but doesn't support antialiasing and is less efficient on most devices.\n\nCannon Smoke : Options for setting the type and amount of smoke to produce when firing the cannon. Performance impact of smoke is largely dependant on definition.\n\nPerformance\n\nGame Speed : Allows you to set the maximum speed of the game. Full sets the maximum speed to be based on the real world while quarter sets it at a quarter of that speed so you can run the game in slow motion. The lower the speed the less processing is required.\n\nGearing : Similar to gears in cars. Higher gearing provides better performance if your device is powerful enough to reach the speed required to make the most of it but will make your device run slower if the gear is too high for it. When changing other performance settings you will often find that you will also need to change the gear to make it run at it's best. If you have set a low game speed though you may find that even on a powerful device you get better performance with lower gearing because the game doesn't reach the speed at which it is more efficient.\n\nPhysics Animation : Sets how the system uses the physics engine to produce animation for the graphics chip. Each mode has different pros and cons which I'll describe. Fixed is the simplest and fastest mode, it simply draws objects at the last position that the physics engine needed to make a calculation in order for the game to run. Fixed looks good if running the game at full speed with a reasonable frame rate , but not if you run the game in slow motion as you will see the objects jumping between these positions. Interpolate is the same as fixed except that it will blindly interpolate between these fixed points. Produces very smooth animation   but you may see objects overlap each other temporarily during high speed collisions. Extrapolation tries to predict where an object should be, it won't show objects overlapping but won't be as smooth as interpolation and uses slight more processing power. Ultra asks the physics engine to calculate where the object is exactly whenever it is ready to draw a frame. Looks the best especially if a low game speed has been set but uses a lot of cpu power. \n\nNote about Control Sensitivity and Responsiveness\n\nThe accuracy and responsiveness of the controls used to move your cannon are heavily dependent on the frame rate that the graphics are running at because it records the position of your finger every time it updates the screen. The way control is calculated is that when you first place your finger on the screen it uses that position as the centre point. If you then slide your finger from this point it moves the cannon according to the distance from this point a bit like a virtual joystick. You can change the location of this joystick at any time by removing all fingers from the screen and then placing a finger at the new location you want the joystick to be at. The idea of this is that you can move this joystick and don't need to slide your finger far so that your finger never obstructs your view. The important thing to remember to make it work correctly is always place your finger on the screen before moving it, if you simply slash along the screen your movement won't be as accurate because you may not give it time to correctly calculate this centre point. If you prefer slashing along the screen to virtual joysticks then setup the game to run at a high graphics frame rate so that it grabs this position fast enough to cope with slashes and reduce the control sensitivity in the preferences menu so that the game knows not to move as wildly with slashes.\n\nNote about audio volume\n\nChanging the audio volume in the preferences menu changes the volume of the game sound effects rather than the main volume of the device. This is so that you can play music in the background through another application and change the volume of the sound effects relative to this. Note that if you are running any programs in the background there may be a performance impact and so isn't recommended on low end devices.\n\nNote about multitasking, Saving and Power Saving\n\nThis game supports multitasking as well as sleeping to conserve battery power and processing power if supported by your device. If you exit Topple Towers or lock your device it will go to sleep so that it stops using CPU power. It  may take it a few seconds to resume itself  if it has gone to sleep and you return to it. On some devices you may get a message asking whether you would like to close the application because it is unresponsive. Say no to this message as the only reason it is unresponsive it that it is still waking itself up from sleep. If you start running a program that   requires more memory than Topple Towers can support itself in sleep mode then it will save the level it is on and close. When you restart Topple Towers it will then ask whether you want to return to the start of the level you were on." ,GUI.skin.GetStyle("Text"),GUILayout.Width(Screen.width));
		// Closes the scroll view opened above; the Begin and End calls must stay paired within the
		// same GUI call.
		GUILayout.EndScrollView();
		
		//End Drawing Scroll
					
		if(GUI.Button(new Rect(10,10,Screen.width/6,Screen.height/7),"Back"))
		{
			
			// The Back button is drawn after the scroll view, so it stays at a fixed spot over the
			// scrolled text; pressing it returns to the Preferences scene.
			Application.LoadLevel("Preferences");
			
			
		}
			
			}
		
		
		
			
		
	}
	
	

		
	
	/// <summary>
	/// Uses only the first touch and reacts only in the Moved phase, so a tap or a resting finger
	/// leaves the scroll offset alone.
	/// </summary>
	public void Update(){
		if(Input.touchCount > 0)
{
    if(Input.GetTouch(0).phase == TouchPhase.Moved)
    {
			// deltaPosition is the movement in pixels since the last frame, with y growing upward
			// on screen.
			Vector2 theDelta = Input.GetTouch(0).deltaPosition; 
        // Moves this object's own transform opposite to the drag, scaled by 1000; this is separate
        // from the scroll offset below.
        transform.Translate(-theDelta.x*1000,-theDelta.y*1000,0);
        // x is reset to 0 and y grows by three times the vertical drag, so dragging 10 pixels up
        // adds 30 and moves further down the text.
        InputVector = new Vector2(0,InputVector.y + theDelta.y*3);
				
				// Keeps the top of the page as the limit: a value at or below zero, or NaN since
				// the comparison fails, becomes 0. For example, y 15 with a drag of -20 gives -45
				// and is set to 0.
				if(!(InputVector.y>0)){
				InputVector.y = 0;
				}
		
    }
}
}
}
