/*
 * On start the mesh collider is made convex. After that, any collision with nonzero relative speed
 * lowers the rigidbody's density and turns on interpolation.
 */
using UnityEngine;


[System.Serializable]
public class Breakoff : MonoBehaviour
{
	public float pitchdeepness ;
	public Vector3 tensorvector ;
	public int DontScaleTexture ;

	public void FixedUpdate ()
	{
	}
	
	public void Start ()
	{
		MeshCollider meshCol  = (MeshCollider)GetComponent(typeof(MeshCollider));
		meshCol.convex = true;
	}
	
	public void OnCollisionEnter (Collision collision)
	{
		if (collision.relativeVelocity.magnitude > 0.0000001f){
			 
			rigidbody.SetDensity( 0.01f );
			rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		}
	}
}
