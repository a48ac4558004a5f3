/*
 * Empty component: Start and Main have no body, so it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class TorchFlickerScript : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
