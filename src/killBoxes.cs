using System;
using System.Collections;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class killBoxes : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		// Waits 101 clip lengths, then destroys after 0.1 s more; needs an animation clip.
		yield return (object)new UnityEngine.WaitForSeconds(((UnityEngine.Component)this).animation.clip.length * (float)101);
		UnityEngine.GameObject.Destroy(((UnityEngine.Component)this).gameObject, 0.1f);
	}

	public virtual void Main()
	{
	}
}
