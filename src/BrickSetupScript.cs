/*
 * Component with an empty per-frame update, so attaching it adds nothing.
 */
using UnityEngine;


[System.Serializable]
public class BrickSetupScript : MonoBehaviour
{
	
	
	public  void  Update (){
	}
}
