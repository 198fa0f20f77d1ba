/*
 * Deals scaled damage once to the object named daxia_main the first time it enters this trigger,
 * skipping the hit while that object's isShan is set.
 */
using UnityEngine;

public class ci2 : MonoBehaviour {
	public float dam;
	private bool isSend;
	private daxia _dx;
	private SceneControl _sc;
	// Use this for initialization
	void Start () {
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
		_dx = GameObject.Find("daxia_main").GetComponent<daxia>();
		dam = dam * (1+0.5f*(_sc.SceneCount / 5));
	}
	void OnTriggerEnter(Collider collision){
		if(collision.gameObject.name == "daxia_main"){
			if(isSend == false){
				if(_dx.isShan == false){
					collision.gameObject.SendMessage("Hurt",dam);
				}
				// Set even when the hit was skipped, so a later entry never deals damage.
				isSend = true;
			}
		}
	}
}
