/*
 * Waits for 101 lengths of the object's default animation clip, then destroys the object a tenth
 * of a second later.
 */
using System;
using System.Collections;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class killBoxes : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start()
	{
		yield return new UnityEngine.WaitForSeconds(this.animation.clip.length * 101);
		UnityEngine.GameObject.Destroy(this.gameObject, 0.1f);
	}

	public virtual void Main()
	{
	}
}
