/*
 * Holds assets assigned in the Unity inspector and hands some of them to other code through getter
 * methods. Awake sets the render texture's format to ARGB32 before any Start method runs.
 * ReturnFrame turns a boxed number into an index into HandOfFateFrames.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TextureSwapAnimator : MonoBehaviour
{
	public virtual void Awake()
	{
		// CameraTexture must be assigned in the inspector, or this line throws a null reference.
		CameraTexture.format = RenderTextureFormat.ARGB32;
	}

	public virtual RenderTexture ReturnRenderTexture()
	{
		return CameraTexture;
	}

	public virtual GUISkin ReturnGUILowRes()
	{
		return GUILowRes;
	}

	public virtual GUISkin ReturnGUIHighRes()
	{
		return GUIHighRes;
	}

	public virtual Texture ReturnBackgroundMenu()
	{
		return MenuBackground;
	}

	public virtual GameObject ReturnCannonSmoke()
	{
		return CannonSmoke;
	}

	public virtual Texture ReturnFrame(object InputValue)
	{
		// The value is unboxed as a float and rounded up. For example, 2.3 gives index 3 and 0
		// gives index 0. An index past the array's end throws.
		return HandOfFateFrames[Mathf.CeilToInt(RuntimeServices.UnboxSingle(InputValue))];
	}

	public virtual void Main()
	{
	}

	public Texture[] HandOfFateFrames;
	public GUISkin GUILowRes;
	public GUISkin GUIHighRes;
	public RenderTexture CameraTexture;
	public Texture MenuBackground;
	public Texture TickIcon;
	public Texture LevelTile1;
	public Texture LevelTile2;
	public Texture LevelTile3;
	public Texture LevelTile4;
	public Texture LevelTile5;
	public Texture LevelTile6;
	public Texture LevelTile7;
	public Texture LevelTile8;
	public Texture LevelTile9;
	public Texture LevelTile10;
	public GameObject CannonPrefab;
	public GameObject CannonSmoke;
	public Material Icematerial;
	public Material Steelmaterial;
	public Material Bronsematerial;
	public Material Woodmaterial;
	public AudioClip Icesound;
	public AudioClip Metailsound;
	public AudioClip Woodsound;
}
