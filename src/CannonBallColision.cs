/*
 * Sharply slows game time when a fast body is about to touch something. It returns to a milder
 * slowdown on contact or after 100 frames without one. CheckforCollision marks the slow state, and
 * cyclessinceslowdown counts frames spent in it.
 */
using UnityEngine;

[System.Serializable]
public class CannonBallColision : MonoBehaviour {

private float CheckforCollision;
private int cyclessinceslowdown; 
	
	public  void  Update (){
		if (CheckforCollision == 1) cyclessinceslowdown++;
		
		if (cyclessinceslowdown == 100){
			Time.timeScale = 0.015f;
			Time.fixedDeltaTime = 0.0015f;
			CheckforCollision = 0;
			Debug.Log("ReturnedGameSpeed after miss");
			cyclessinceslowdown = 0;
		}

		if (rigidbody.velocity.sqrMagnitude > 5){
			Debug.DrawRay(transform.position, Vector3.forward * 0.0000002f, Color.green);

			// The probe radius grows with squared speed; at sqrMagnitude 20 the sphere radius is
			// 0.02.
			if (Physics.CheckSphere(rigidbody.position,rigidbody.velocity.sqrMagnitude /1000)){
				Debug.Log("CaughtCollisionSlower");
				Time.timeScale = 0.005f;
				Time.fixedDeltaTime = 0.0005f;
				CheckforCollision = 1;
			}
		}  
	}
	
	public void OnCollisionEnter (Collision collision)
	{
		if (CheckforCollision > 0){
			Time.timeScale = 0.015f;
			Time.fixedDeltaTime = 0.0015f;
			CheckforCollision = 0;
			cyclessinceslowdown = 0;
		}
	}
}
