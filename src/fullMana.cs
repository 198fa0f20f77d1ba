/*
 * Pickup that sends FullMana with a duration to daxia_main on contact and then destroys itself, as
 * it also does once off-screen.
 */
using UnityEngine;

public class fullMana : MonoBehaviour {
	
	private float fullManaTime;
	
	void Start () {
		// An unset fullmanaLevel reads 0, giving 6; levels 1 to 4 give 10, 15, 20 or 25; other
		// values leave 0.
		switch(PlayerPrefs.GetInt("fullmanaLevel"))
		{
		case 0:
			fullManaTime = 6f;
			break;
		case 1:
			fullManaTime = 10f;
			break;
		case 2:
			fullManaTime = 15f;
			break;
		case 3:
			fullManaTime = 20f;
			break;
		case 4:
			fullManaTime = 25f;
			break;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "daxia_main")
		{		
			other.gameObject.SendMessage("FullMana",fullManaTime);
			Destroy(this.gameObject);
		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}
}
