/*
 * Each frame sets the local rotation to speed times elapsed time, in degrees per second for each
 * axis.
 */
using UnityEngine;

[System.Serializable]
public class SimpleRotate : MonoBehaviour
{
	public Vector3 speed = new Vector3(20,15,5) ;

	public void Update ()
	{
		transform.localEulerAngles = speed * Time.time;
	}
}
