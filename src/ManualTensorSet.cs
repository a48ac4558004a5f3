/*
 * At start, gives the rigidbody the inspector's inertia tensor, with its axes on the body's local
 * axes.
 */
using System;
using UnityEngine;
using Boo;
[Serializable]
public class ManualTensorSet : MonoBehaviour
{
	public Vector3 tensorvector;
	
	public void Start(){
		rigidbody.inertiaTensor = tensorvector;
		rigidbody.inertiaTensorRotation = Quaternion.identity;
	}
}
