/*
 * Each frame resets and recomputes two static totals by summing the y positions of objects tagged
 * as standard green or red bricks; being static, they can be read by other code without a
 * reference to this component.
 */
using System;
using UnityEngine;
using Boo;
[Serializable]
public class GreenBrickHeightCount : MonoBehaviour
{
	
	[NonSerialized]
	public static float TotalGreenheight;
	[NonSerialized]
	public static float TotalRedheight;
	public void Update(){

		TotalGreenheight=0;
		TotalRedheight=0;
		
		GameObject[] GreenObjects = null;
		
		GreenObjects = GameObject.FindGameObjectsWithTag("GreenBrickStandard");
		foreach(GameObject Greenobject in GreenObjects )
		{
			
			// Bricks below y 0 are left out; one at exactly 0 counts but adds nothing.
			if(!(Greenobject.transform.position.y < 0)){
				////check the height of the objects
				TotalGreenheight = (TotalGreenheight + Greenobject.transform.position.y);
				
			}
		}
		
		GameObject[] RedObjects = null;
		
		RedObjects = GameObject.FindGameObjectsWithTag("RedBrickStandard");
		
		foreach(GameObject redobject in RedObjects )
		{
			
			if(!(redobject.transform.position.y < 0)){
				////check the height of the objects
				TotalRedheight = (TotalRedheight + redobject.transform.position.y);
				
			}
		}
		
		
				
	}
}
