using System.Collections;
using UnityEngine;

/// <summary>
/// Turns this transform by the touch movement handed to it through SetInput: axis 0 turns about
/// Y from the input's x (around the tower), axis 1 about X from its y (tilt). The turn is scaled
/// by the saved ControlSensitivity and reversed where InvertX or InvertY is 1.
/// </summary>
[System.Serializable]
public class MouseLookiPhone : MonoBehaviour
{
	public int axis;
	private const float LimitedFactor = 0.1f;
	private const float LimitSeconds = 0.002f;
	private Vector2 input;
	private float limit = 1;

	public void SetInput(Vector2 delta)
	{
		input = delta;
	}

	// Holds the turning back for a short wait of game time after the cannon hits something.
	public IEnumerator LimitSensitivity()
	{
		limit = LimitedFactor;
		yield return new WaitForSeconds(LimitSeconds);
		limit = 1;
	}

	public void Update()
	{
		float sensitivity = PlayerPrefs.GetFloat("ControlSensitivity") * limit;
		if (axis == 0)
		{
			float turn = input.x * sensitivity;
			if (PlayerPrefs.GetInt("InvertX") == 1) turn = -turn;
			transform.Rotate(new Vector3(0, turn, 0));
		}
		else
		{
			float turn = -input.y * sensitivity;
			if (PlayerPrefs.GetInt("InvertY") == 1) turn = -turn;
			transform.Rotate(new Vector3(turn, 0, 0));
		}
	}
}
