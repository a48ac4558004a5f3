/*
 * Sets the time scale to 0.4, waits 0.05 scaled seconds (0.125 real seconds), then loads a scene
 * additively and waits until it finishes.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo;
[Serializable]
public class LevelLoader : MonoBehaviour
{
	public IEnumerator Start(){
		
		
		
		Time.timeScale = 0.4f;
		
		yield return new WaitForSeconds(0.05f);
		
		AsyncOperation async = Application.LoadLevelAdditiveAsync("ToppleTowersLevelCacheing2");
		
		yield return async;
		
		
		
		

		
		
		
	}


}
