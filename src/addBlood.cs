/*
 * Health pickup: when daxia_main enters, it sends EatBlood with 100, then BaoGuang, and destroys
 * itself; it is also destroyed once off-screen.
 */
using UnityEngine;

public class addBlood : MonoBehaviour {

	private float blood;
	
	void Start () {
		blood = 100f;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "daxia_main")
		{
			other.gameObject.SendMessage("EatBlood",blood);
			other.gameObject.SendMessage("BaoGuang");
			Destroy(this.gameObject);
		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}
}
