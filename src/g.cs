/*
 * Every physics step starts a coroutine that releases CameraTexture's resources at the end of that
 * frame.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class g : MonoBehaviour
{
	public RenderTexture CameraTexture;
	
	public void FixedUpdate () {
		StartCoroutine(ClearRenderTexture());
	}
	
	public IEnumerator ClearRenderTexture (){
	
		yield return new WaitForEndOfFrame();
		 
		CameraTexture.Release();
	}
}
