/*
 * Steps a sky dome's texture vertically through rows of frames, then hands off to the next dome.
 * Each Update hides the previous dome and advances a column counter, XPos, once per step. When
 * XPos passes Xincrement it wraps to zero and moves a row counter, YPos, forward. Reaching the
 * last column of the row before last activates the next dome, resets both counters and deactivates
 * this object.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class SkyScroller : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject PreviousSkyDome;

	public UnityEngine.GameObject NextSkyDome;

	public int scrollSpeed;

	public int xincrementamount;

	public int yincrementamount;

	public int Xincrement;

	public int Yincrement;

	public int Tileincrementor;

	public int TilePosition;

	public int XPos;

	public int YPos;

	public float xoffset;

	public float yoffset;

	public SkyScroller()
	{
		this.scrollSpeed = 10;
		this.xincrementamount = 512;
		this.yincrementamount = 256;
		this.Xincrement = 2;
		this.Yincrement = 4;
		// YPos starts one row before zero, so the first texture offset computed is 1.0, not 0.75.
		this.YPos = -1;
	}

	public virtual void Update()
	{
		if (this.PreviousSkyDome.active)
		{
			this.PreviousSkyDome.active = false;
		}
		// A step happens once the counter reaches 10; at scrollSpeed 10 that is every frame after
		// the first.
		if (this.Tileincrementor >= 10)
		{
			this.Tileincrementor = 0;
			this.XPos++;
			if (this.XPos > this.Xincrement)
			{
				this.XPos = 0;
				this.YPos++;
				if (this.YPos > this.Yincrement)
				{
					this.YPos = 0;
				}
			}
		}
		// With the defaults this fires at XPos 2 and YPos 3, before YPos can reach 4 and wrap.
		if (this.YPos == this.Yincrement - 1 && this.XPos == this.Xincrement)
		{
			this.NextSkyDome.active = true;
			this.XPos = 0;
			this.YPos = 0;
			this.gameObject.active = false;
		}
		this.xoffset = this.XPos * this.xincrementamount;
		this.yoffset = this.YPos * this.yincrementamount;
		// The divisor cancels the row height, so the offset is 0.75 - YPos/Yincrement: 0.75 at row
		// 0, 0.5 at row 1, 0 at row 3.
		this.renderer.material.mainTextureOffset = new UnityEngine.Vector2(0, 0.75f - this.yoffset / (this.yincrementamount * this.Yincrement));
		UnityEngine.Debug.Log(this.xoffset / (this.xincrementamount * this.Xincrement));
		UnityEngine.Debug.Log(this.yoffset / (this.yincrementamount * this.Yincrement));
		this.Tileincrementor += this.scrollSpeed;
	}

	public virtual void Main()
	{
	}
}
