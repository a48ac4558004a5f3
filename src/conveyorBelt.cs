/*
 * Scrolls the main texture of the assigned object's material vertically, caching the material in
 * Start.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class conveyorBelt : UnityEngine.MonoBehaviour
{
	public float scrollSpeed;

	public UnityEngine.GameObject ak;

	private UnityEngine.Material mat;

	public conveyorBelt()
	{
		this.scrollSpeed = 0.1f;
	}

	public virtual void Start()
	{
		this.mat = this.ak.renderer.material;
	}

	public virtual void Update()
	{
		// The offset is derived from total elapsed time: at the default 0.1, ten seconds gives
		// 1.0, one full texture repeat.
		float offset = UnityEngine.Time.time * this.scrollSpeed;
		this.mat.SetTextureOffset("_MainTex", new UnityEngine.Vector2(0, offset));
	}

	public virtual void Main()
	{
	}
}
