/*
 * Forwards BoCut and BlowUp hits to the parent boss object.
 */
using UnityEngine;

public class bossT : MonoBehaviour {
	
	void BoCut(){
		transform.parent.gameObject.SendMessage("BoCut");
	}
	void BlowUp(float bt){
		transform.parent.gameObject.SendMessage("BlowUp", bt);
	}
}
