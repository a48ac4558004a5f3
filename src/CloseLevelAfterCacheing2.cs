using UnityEngine;

[System.Serializable]
public class CloseLevelAfterCacheing2 : MonoBehaviour {
	
	public void  Awake (){
		SleepPhysics();
	}
	
	public  void  SleepPhysics (){
		// A body is put to sleep before the first frame only when both its squared speed and its
		// angular speed are under 10.
		Rigidbody[] bodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
		int inactiveBodies=0;
		foreach (Rigidbody body in bodies){
			// "Magic number" kept arbitrarily low, as to not accidentally put something to sleep that
			// has a low, but significant velocity. The more constrained your 
			// rigidbody is, the lower this needs to be.
			if (body.velocity.sqrMagnitude < 10)
				// There's an explicit function for putting rigidbodies to sleep, here we use that.
				if (body.angularVelocity.magnitude < 10)
				body.Sleep();
	
			// Counting the sleeping bodies for kicks (might be useful for debugging).
			if (body.IsSleeping()) inactiveBodies++;
		}
	}

	 public void OnGUI () {
		// From 0.1 s on, the last splash image is drawn and the start screen is requested on every
		// pass.
		if (Time.timeSinceLevelLoad > 0.1f ){
		GUI.DrawTexture(new Rect(0 ,0 ,Screen.width ,Screen.height), Resources.Load("ToppleTowersSplashScreen/WelvalioSplashScreen_000006",typeof(Texture)) as Texture);
		 	Application.LoadLevel("ToppleTowersStartScreen");
		}
	}	
}
