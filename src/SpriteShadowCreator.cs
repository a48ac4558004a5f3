/*
 * Adds a behaviour that does no work in Update or Main.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class SpriteShadowCreator : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
