/*
 * Component with an empty per-frame update, so it has no effect.
 */
using UnityEngine;

[System.Serializable]
public class ObjectDestroyer : MonoBehaviour
{
	
	public  void  Update (){
	}
}
