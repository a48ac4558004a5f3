/*
 * Each frame draws a green debug ray, ten units long, from the object's position along the world
 * forward axis.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class ShadowRayTrace : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
		UnityEngine.Debug.DrawRay(this.transform.position, UnityEngine.Vector3.forward * 10, UnityEngine.Color.green);
	}

	public virtual void Main()
	{
	}
}
