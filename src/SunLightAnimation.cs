/*
 * At startup, tilts the object about X to the stored SunRotation angle. When dynamic lighting is
 * off, it also zeroes its hinge motor's target velocity and force, so the sun holds still.
 */
using System;
using UnityEngine;
[Serializable]
public class SunLightAnimation : MonoBehaviour
{
    public GameObject torchlight;
    public JointMotor motor;
    public void Start()
    {
        var eulerAngles = transform.localEulerAngles;
        eulerAngles.x = PlayerPrefs.GetInt("SunRotation");
        transform.localEulerAngles = eulerAngles;
        if (PlayerPrefs.GetInt("DynamicLighting") == 0)
        {
            // The motor is a struct, so each change is made on a copy and then assigned back.
            var jointMotor = hingeJoint.motor;
            jointMotor.targetVelocity = 0;
            hingeJoint.motor = jointMotor;
            jointMotor = hingeJoint.motor;
            jointMotor.force = 0;
            hingeJoint.motor = jointMotor;
        }
    }
    public void Update()
    {
    }
    public virtual void Main()
    {
    }
}
