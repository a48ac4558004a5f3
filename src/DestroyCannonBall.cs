/*
 * Destroys any object entering this object's trigger collider, such as cannonballs.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyCannonBall : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		UnityEngine.Object.Destroy(other.gameObject);
	}

	public virtual void Main()
	{
	}
}
