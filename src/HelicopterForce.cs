/*
 * Each physics step pushes the rigidbody along its local up axis with a force of its angular speed
 * divided by 4e7.
 */
using System;
using UnityEngine;
using Boo;
[Serializable]
public class HelicopterForce : MonoBehaviour
{
	public void FixedUpdate(){
		rigidbody.AddRelativeForce(0,(rigidbody.angularVelocity.magnitude)/4e+07f,0);
	}
}
