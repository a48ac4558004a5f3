/*
 * Spins the assigned camera object about its Y axis in the negative direction each frame.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class SimpleCameraRotate : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject thiscamera;

	public virtual void Update()
	{
		// Multiplying by deltaTime makes the turn rate 400 degrees per second, whatever the frame
		// rate.
		this.thiscamera.transform.Rotate(new UnityEngine.Vector3(0, -1, 0) * UnityEngine.Time.deltaTime * 400);
	}

	public virtual void Main()
	{
	}
}
