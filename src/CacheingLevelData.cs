/*
 * Loads "Main_DoubleDecker" asynchronously behind a full-screen background and then loads
 * "ToppleTowersStartScreen" once that operation completes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[ExecuteInEditMode()]
public class CacheingLevelData : MonoBehaviour
{
	
	public Texture2D BackgroundTexture ;
	
	public IEnumerator  Start (){
		AsyncOperation async = Application.LoadLevelAsync("Main_DoubleDecker");
       	yield return async;
		Application.LoadLevel("ToppleTowersStartScreen");
	}
	
	public void OnGUI () {
		
		GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), BackgroundTexture);
	}
}
