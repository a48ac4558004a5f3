using System;
using UnityEngine;
[Serializable]
public class SunLightAnimation : MonoBehaviour
{
    public GameObject torchlight;
    public JointMotor motor;
    public void Start()
    {
        // The stored integer becomes the X Euler angle directly, with 0 when the key is missing.
        var num = PlayerPrefs.GetInt("SunRotation");
        var eulerAngles = ((Component) this).transform.localEulerAngles;
        eulerAngles.x = ((float) num);
        ((Component) this).transform.localEulerAngles = eulerAngles;
        // With dynamic lighting off, the hinge motor gets zero speed and zero force so the sun
        // stays at its start angle.
        if (PlayerPrefs.GetInt("DynamicLighting") == 0)
        {
            var num2 = 0;
            // The motor is a struct, so it is read, changed and assigned back for each field.
            var jointMotor = ((Component) this).hingeJoint.motor;
            jointMotor.targetVelocity = ((float) num2);
            ((Component) this).hingeJoint.motor = jointMotor;
            var num3 = 0;
            jointMotor = ((Component) this).hingeJoint.motor;
            jointMotor.force = ((float) num3);
            ((Component) this).hingeJoint.motor = jointMotor;
        }
    }
    public void Update()
    {
    }
    public virtual void Main()
    {
    }
}
