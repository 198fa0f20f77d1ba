/*
 * Logs when a collider on layer 10 or 14 enters this trigger; other layers are ignored.
 */
using UnityEngine;

public class TriggerTest : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.layer == 10)
			Debug.Log("Trigger Cut");
		if(collision.gameObject.layer == 14)
			Debug.Log("Trigger Burn");
			
	}
	
}
