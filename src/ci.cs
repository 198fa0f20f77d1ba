/*
 * Applies a damage value, scaled up with the scene count, once to the object named daxia_main when
 * it enters this trigger.
 */
using UnityEngine;

public class ci : MonoBehaviour {
	public float dam;
	private bool isSend;
	private SceneControl _sc;
	void Start(){
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
		// With SceneCount 10 the factor is 1+0.5*2, so dam doubles.
		dam=dam*(1+0.5f*(_sc.SceneCount/5));
	}
void OnTriggerEnter(Collider collision){
	if (collision.gameObject.name=="daxia_main"&&!isSend){
		 collision.gameObject.SendMessage("Hurt",dam);
			isSend=true;
	}
}
}
