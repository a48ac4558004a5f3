/*
 * Fires a cannon ball. Start turns on the camera light, triggers the smoke event unless
 * SmokeQuality is 0, aligns the ball with the main camera, and pushes it forward with a small
 * spin. After a short wait it dims the light and turns it off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CannonFire : MonoBehaviour
{
	public PlayMakerFSM CannonSmokeFSM;

	public  void  Awake (){
	}
	
	public IEnumerator  Start (){
		CannonSmokeFSM = GameObject.Find("SmokeCannon(Clone)").GetComponent<PlayMakerFSM>();
		GameObject CannonFlash = GameObject.Find("/Capsule/Main Camera");
		CannonFlash.light.enabled = true;
		CannonFlash.light.intensity = 0.50f;
		yield return new WaitForSeconds (0.0001F);
		if (PlayerPrefs.GetInt("SmokeQuality") == 0 ){
		}
		else CannonSmokeFSM.Fsm.Event("ProduceSmoke");
		rigidbody.solverIterationCount = 30 ;
		rigidbody.SetDensity( 0.033f );
		transform.rotation = Camera.main.transform.rotation;
		rigidbody.AddRelativeForce(new Vector3(0, 0, 2) * 0.0002f);
		rigidbody.AddRelativeTorque(new Vector3(0.00003F,0,0)*Time.fixedDeltaTime*50f);
		yield return new WaitForSeconds (0.0005F);
		CannonFlash.light.intensity = 0.40f;
		CannonFlash.light.enabled = false;
	}
}
