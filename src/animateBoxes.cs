/*
 * Spawns a randomly chosen box riding a newly instantiated path object, repeating at random
 * intervals. Start gathers the four box prefabs into theBoxes. Main is an endless coroutine that
 * waits, creates the path at this object's position and slows its "Take 001" animation. It then
 * instantiates one of the boxes at the path with a random yaw.
 */
using System;
using System.Collections;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class animateBoxes : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject animationPath;

	public UnityScript.Lang.Array theBoxes;

	public UnityEngine.GameObject boxOne;

	public UnityEngine.GameObject boxTwo;

	public UnityEngine.GameObject boxThree;

	public UnityEngine.GameObject boxFour;

	private UnityEngine.GameObject thisPath;

	private UnityEngine.GameObject thisBox;

	public virtual void Start()
	{
		this.theBoxes = new UnityScript.Lang.Array(new object[] { this.boxOne, this.boxTwo, this.boxThree, this.boxFour });
	}

	public virtual System.Collections.IEnumerator Main()
	{
		while (true)
		{
			// With integer arguments, Random.Range excludes the maximum, so the wait is a whole
			// number of seconds from 3 to 14.
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(3, 15));
			this.thisPath = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate(this.animationPath, this.transform.position, UnityEngine.Quaternion.identity);
			// A speed of 0.01 makes the clip play a hundred times slower than normal.
			this.thisPath.animation["Take 001"].speed = 0.01f;
			UnityEngine.Quaternion thisRotation = UnityEngine.Quaternion.identity;
			thisRotation.eulerAngles = new UnityEngine.Vector3(0, UnityEngine.Random.Range(0, 360), 0);
			// Random.Range(0, 4) yields an index from 0 to 3, covering the four entries built in
			// Start.
			this.thisBox = (UnityEngine.GameObject)UnityEngine.GameObject.Instantiate((UnityEngine.GameObject)this.theBoxes[UnityEngine.Random.Range(0, 4)], this.thisPath.transform.position, thisRotation);
			// Parenting the box to the path makes it follow the path's animated transform.
			this.thisBox.transform.parent = this.thisPath.transform;
		}
	}
}
