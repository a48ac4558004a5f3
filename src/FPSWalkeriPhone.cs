using UnityEngine;

/// <summary>
/// Moves this transform along the direction the left stick hands it, at speed units per second of
/// game time.
/// </summary>
[System.Serializable]
public class FPSWalkeriPhone : MonoBehaviour
{
	public float speed = 1;
	private Vector3 moveDirection;

	public void SetMoveDirection(Vector3 direction)
	{
		moveDirection = direction;
	}

	public void Update()
	{
		transform.Translate(moveDirection * speed * Time.deltaTime);
	}
}
