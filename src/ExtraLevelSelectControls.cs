/*
 * Draws an area-selection menu with Unity's immediate-mode GUI and pans its object by touch drag.
 * OnGUI picks a skin by screen width, draws a full-screen background, a title and a Back button,
 * then switches skin for level icon buttons that load scenes. Update moves the transform against
 * each drag of the first touch and accumulates the scaled horizontal offset in InputVector.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ExtraLevelSelectControls : MonoBehaviour
{
	public Vector2 scrollViewVector = Vector2.zero;

	public string innerText = "I am inside the ScrollView";

	public GUISkin ToppleTowerGUISkin;

	public GUISkin ToppleTowersGUIStyle;

	public GUISkin ToppleTowersGUIStyleHighRes;

	public int Xinput;

	public Vector2 InputVector;

	public Texture2D BackgroundTexture;

	public Texture LevelIcon1;

	public Texture LevelIcon2;

	public Texture LevelIcon3;

	public Texture LevelIcon4;

	public Texture LevelIcon5;

	public Texture LevelIcon6;

	public Texture LevelIcon7;

	public Texture LevelIcon8;

	public Texture LevelIcon9;

	public int touchZoneWidth = 60;

	public int touchZoneHeight = 60;

	private bool leftStickDown;

	private bool rightStickDown;

	private Rect leftStickBounds;

	private Vector2 leftStickCenter;

	private int leftStickTouchId = -1;

	private int rightStickTouchId = -1;

	public float speed = 100f;

	public virtual void OnGUI()
	{
		if (Screen.width <= 500)
		{
			GUI.skin = this.ToppleTowersGUIStyle;
		}
		// At exactly 500 pixels wide both checks pass, so the high-res skin wins.
		if (Screen.width >= 500)
		{
			GUI.skin = this.ToppleTowersGUIStyleHighRes;
		}
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.BackgroundTexture);
		GUI.Label(new Rect(Screen.width / 12, 20f, Screen.width / 1, Screen.height / 6), "Area Selection", GUI.skin.GetStyle("Title"));
		if (GUI.Button(new Rect(2f, 10f, Screen.width / 6, Screen.height / 7), "Back"))
		{
			Application.LoadLevel("ToppleTowersGameModeSelection");
		}
		// Set after the header so the icon buttons use their own skin; the width checks above set
		// it back on the next call.
		GUI.skin = this.ToppleTowerGUISkin;
		// Icons are squares a quarter of the screen height, for example 200 pixels on an
		// 800-pixel-high screen.
		if (GUI.Button(new Rect(Screen.width / 2.92f, Screen.height / 5, Screen.height * 0.25f, Screen.height * 0.25f), new GUIContent(this.LevelIcon1)))
		{
			Application.LoadLevel("ToppleTowersLevelSet11");
		}
		if (GUI.Button(new Rect(Screen.width / 1.8f, Screen.height / 5, Screen.height * 0.25f, Screen.height * 0.25f), new GUIContent(this.LevelIcon2)))
		{
			Application.LoadLevel("ToppleTowersLevelSet12");
		}
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
			// Moves opposite to the drag, scaled by speed: a 2-pixel rightward delta at speed 100
			// shifts the object 200 units left.
			base.transform.Translate(-deltaPosition.x * this.speed, -deltaPosition.y * this.speed, 0f);
			this.InputVector = new Vector2(this.InputVector.x - deltaPosition.x * this.speed, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
