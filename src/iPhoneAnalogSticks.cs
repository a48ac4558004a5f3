/*
 * Turns touches into two virtual sticks for movement and look input. A touch that begins inside
 * the zone at the screen-coordinate origin becomes the left stick. Its drag sets the walker's move
 * direction. Any other new touch becomes the right stick, whose frame-to-frame motion drives both
 * look components. Each stick follows one finger by its fingerId and is released when that finger
 * ends or is cancelled. Releasing a stick zeroes the output it drives.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class iPhoneAnalogSticks : UnityEngine.MonoBehaviour
{
	public int touchZoneWidth;

	public int touchZoneHeight;

	public FPSWalkeriPhone fpsWalkeriPhone;

	public MouseLookiPhone look1;

	public MouseLookiPhone look2;

	private bool leftStickDown;

	private bool rightStickDown;

	private UnityEngine.Rect leftStickBounds;

	private UnityEngine.Vector2 leftStickCenter;

	private int leftStickTouchId;

	private int rightStickTouchId;

	public iPhoneAnalogSticks()
	{
		this.touchZoneWidth = 60;
		this.touchZoneHeight = 60;
		// A value of -1 marks a stick as holding no finger.
		this.leftStickTouchId = -1;
		this.rightStickTouchId = -1;
	}

	public virtual void Start()
	{
		UnityEngine.iPhoneSettings.verticalOrientation = false;
		this.leftStickBounds = new UnityEngine.Rect(0, 0, this.touchZoneWidth, this.touchZoneHeight);
		// The zone center is the reference point for the left stick's displacement, for example
		// (30, 30) with the default 60-by-60 zone.
		this.leftStickCenter = new UnityEngine.Vector2(this.touchZoneWidth * 0.5f, this.touchZoneHeight * 0.5f);
	}

	public virtual void Update()
	{
		for (int i = 0; i < UnityEngine.iPhoneInput.touchCount; i++)
		{
			UnityEngine.iPhoneTouch touch = UnityEngine.iPhoneInput.GetTouch(i);
			if (touch.phase == UnityEngine.iPhoneTouchPhase.Began)
			{
				if (!this.leftStickDown)
				{
					this.leftStickDown = this.IsThumbInsideBounds(touch.position, this.leftStickBounds);
					if (this.leftStickDown)
					{
						this.leftStickTouchId = touch.fingerId;
						// Skipping ahead keeps the same touch from also claiming the right stick.
						continue;
					}
				}
				if (!this.rightStickDown)
				{
					// A touch that begins inside the left zone while the left stick is already
					// held claims neither stick.
					this.rightStickDown = !this.IsThumbInsideBounds(touch.position, this.leftStickBounds);
					if (this.rightStickDown)
					{
						this.rightStickTouchId = touch.fingerId;
					}
				}
			}
			else if (touch.phase == UnityEngine.iPhoneTouchPhase.Moved)
			{
				if (this.leftStickDown && this.leftStickTouchId == touch.fingerId)
				{
					UnityEngine.Vector2 delta = touch.position - this.leftStickCenter;
					// Screen vertical maps to world Z. A touch at (60, 30) gives delta (30, 0),
					// direction (30, 0, 0), normalized to (1, 0, 0).
					UnityEngine.Vector3 direction = new UnityEngine.Vector3(delta.x, 0, delta.y);
					// Only displacements longer than one pixel are normalized, so the direction
					// length stays at most 1.
					if (!(direction.sqrMagnitude <= 1))
					{
						direction.Normalize();
					}
					this.fpsWalkeriPhone.SetMoveDirection(direction);
				}
				if (this.rightStickDown && this.rightStickTouchId == touch.fingerId)
				{
					// The box is a quarter of the screen wide, centered horizontally, and one
					// fifth of the screen tall from y = 0. Drags inside it send no look input.
					UnityEngine.Rect screenBox = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - UnityEngine.Screen.width / 8, 0, UnityEngine.Screen.width / 4, UnityEngine.Screen.height / 5);
					if (!screenBox.Contains(touch.position))
					{
						this.look1.SetInput(touch.positionDelta);
						this.look2.SetInput(touch.positionDelta);
					}
					else
					{
						UnityEngine.Debug.Log("Touching");
					}
				}
			}
			else if (touch.phase == UnityEngine.iPhoneTouchPhase.Stationary)
			{
				if (this.rightStickDown && this.rightStickTouchId == touch.fingerId)
				{
					// A finger held still zeroes the look input, so the view stops turning instead
					// of reusing the last delta.
					this.look1.SetInput(UnityEngine.Vector2.zero);
					this.look2.SetInput(UnityEngine.Vector2.zero);
				}
			}
			else if (touch.phase == UnityEngine.iPhoneTouchPhase.Ended || touch.phase == UnityEngine.iPhoneTouchPhase.Canceled)
			{
				if (this.leftStickDown && this.leftStickTouchId == touch.fingerId)
				{
					this.leftStickDown = false;
					this.fpsWalkeriPhone.SetMoveDirection(UnityEngine.Vector3.zero);
					this.leftStickTouchId = -1;
				}
				if (this.rightStickDown && this.rightStickTouchId == touch.fingerId)
				{
					this.rightStickDown = false;
					this.look1.SetInput(UnityEngine.Vector2.zero);
					this.look2.SetInput(UnityEngine.Vector2.zero);
					this.rightStickTouchId = -1;
				}
			}
		}
	}

	public virtual bool IsThumbInsideBounds(UnityEngine.Vector2 touchPosition, UnityEngine.Rect analogBounds)
	{
		return analogBounds.Contains(touchPosition);
	}

	public virtual void Main()
	{
	}
}
