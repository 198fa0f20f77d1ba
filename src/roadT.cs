/*
 * When the "Follow" object leaves this trigger, the parent receives OnBecameInvisible.
 */
using UnityEngine;

public class roadT : MonoBehaviour {
	void OnTriggerExit(Collider collision) {
		if(collision.gameObject.name == "Follow"){
			transform.parent.gameObject.SendMessage("OnBecameInvisible");
		}
	}
}
