/*
 * Scrolls the renderer's main texture sideways at scrollSpeed units per second, puts the object on
 * layer 9, and turns off keyboard autorotation for every orientation on start.
 */
using UnityEngine;

[System.Serializable]
public class AnimateTileOffset : MonoBehaviour
{
	public int scrollSpeed = 1;

	public  void  Awake (){
		gameObject.layer = 9;
	}
	
	public  void  Start (){
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
	}

	public void Update (){
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2 (offset , 0); 
	}
}
