/*
 * A spinning obstacle that slides along +x at 3 units per second once the main object is within 14
 * units in z. It hurts daxia_main for 20 on contact, no more than once every 2 seconds after a
 * 1-second start delay.
 */
using UnityEngine;

public class cizhu : MonoBehaviour {
	private float dis;
	private float cd = 1f;
	private Transform daxia1;
	private SceneControl _sc;
	private Transform cT;
	// Use this for initialization
	void Start () {
		daxia1 = GameObject.Find("main").transform;
		_sc = daxia1.GetComponent<SceneControl>();
		cT = transform.FindChild("cizhu_m").transform;
	}
	
	// Update is called once per frame
	void Update () {
		dis = transform.position.z - daxia1.transform.position.z;
		// Removal behind the main object is checked even while paused.
		if (dis < -7f) {
			Destroy(gameObject);
		}
		if (_sc.isGameSus == false) {
			cT.Rotate(0,780 * Time.deltaTime,0);
			cd -= Time.deltaTime;
			if (dis < 14f) {
				transform.Translate(3 * Time.deltaTime,0,0);
			}
		}
	}
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.name == "daxia_main") {
			if(cd < 0){
				collision.gameObject.SendMessage("Hurt",20f);
				cd = 2;
			}
		}
	}
	void OnBecameInvisible () {
		Destroy(gameObject);
	}
}
