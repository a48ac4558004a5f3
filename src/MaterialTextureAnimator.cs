using System;
using UnityEngine;
using Boo;
[Serializable]
public class MaterialTextureAnimator : MonoBehaviour
{
	public float changeInterval = 0.33f;
	public int previousindex = 100;
	public int updatedframe;
	

	
	public void Update(){

		
		// Adding 400 before the modulo leaves the 0 to 3 frame index the same, because 400 is a
		// multiple of 4.
		int index = (int)((Time.time / changeInterval) + 400);
		
		index = index % 4;
		
		if(updatedframe > 200)
		{
			updatedframe =0;
		}
		
		// The texture is loaded on the frame whose index differs from the last frame's index.
		if( previousindex - index != 0)
		{
			GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("ToppleTowerSunsetSea/ToppleTowersSunsetWater_00000" + index, typeof(Texture));
			
			updatedframe++;
			
		}
				previousindex = index;
	}
}
