/*
 * Each frame turns the object to face a world point built from the accelerometer reading, with its
 * x and y components swapped.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class iphoneaccelerationrotation : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
		this.transform.LookAt(new UnityEngine.Vector3(UnityEngine.iPhoneInput.acceleration.y, UnityEngine.iPhoneInput.acceleration.x, UnityEngine.iPhoneInput.acceleration.z));
	}

	public virtual void Main()
	{
	}
}
