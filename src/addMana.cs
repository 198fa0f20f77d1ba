/*
 * Mana pickup: when daxia_main enters, it sends EatMana with 100 and destroys itself; it is also
 * destroyed once off-screen.
 */
using UnityEngine;

public class addMana : MonoBehaviour {
	
	private float mana;
	
	void Start () {
		mana = 100f;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "daxia_main")
		{		
			other.gameObject.SendMessage("EatMana",mana);
			Destroy(this.gameObject);
		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}
}
