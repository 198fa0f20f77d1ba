/*
 * A hazard that hangs without gravity until the main object is within 0.5 units in z, then drops.
 * It hurts daxia_main for 20 on contact at most every 2 seconds, and only while still above y
 * -0.7. It is destroyed when 8 behind, more than 90 ahead, or off screen.
 */
using UnityEngine;

public class luoci : MonoBehaviour {
	private float dis;
	private float cd = 1f;
	private Transform daxia1;
	private SceneControl _sc;
	// Use this for initialization
	void Start () {
		daxia1 = GameObject.Find("main").transform;
		_sc = daxia1.GetComponent<SceneControl>();
	}
	
	// Update is called once per frame
	void Update () {
		dis = transform.position.z - daxia1.transform.position.z;
		if (dis < -8f || dis > 90f) {
			Destroy(gameObject);
		}
		if (_sc.isGameSus == false) {
			if (dis < 0.5f && rigidbody.useGravity == false) {
				rigidbody.useGravity = true;
			}
			cd -= Time.deltaTime;
		}
	}
	void OnCollisionEnter (Collision collision) {
		if (transform.position.y > -0.7f) {
			if (collision.gameObject.name == "daxia_main") {
				if(cd < 0){
					collision.gameObject.SendMessage("Hurt",20f);
					cd = 2;
				}
			}
		}
	}
	void OnBecameInvisible () {
		Destroy(gameObject);
	}
}
