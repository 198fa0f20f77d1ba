/*
 * Sends EnterMen and ExitMen to "daxia_main" as it enters and leaves this trigger. Both share a
 * 0.2-second cooldown, so an exit within 0.2 seconds of an entry is dropped.
 */
using UnityEngine;

public class menT : MonoBehaviour {
	private float cd;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		cd -= Time.deltaTime;
	}
	void OnTriggerEnter(Collider collision) {
		if(collision.gameObject.name == "daxia_main" && cd < 0){
			collision.gameObject.SendMessage("EnterMen");
			cd = 0.2f;
		}
	}
	void OnTriggerExit(Collider collision) {
		if(collision.gameObject.name == "daxia_main" && cd < 0){
			collision.gameObject.SendMessage("ExitMen");
			cd = 0.2f;
		}
	}
}
