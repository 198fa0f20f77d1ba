/*
 * A trigger obstacle that hurts daxia_main with scaled damage (base 75) on entry, at most once
 * every 2 seconds after a 1-second start delay. It is destroyed once 8 units behind the main
 * object; its cooldown ignores the pause flag.
 */
using UnityEngine;

public class zhuangai : MonoBehaviour {
	private float dis;
	private float cd = 1f;
	private Transform daxia1;
	private SceneControl _sc;
	private float dam = 75f;
	// Use this for initialization
	void Start () {
		daxia1 = GameObject.Find("main").transform;
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
		// The factor is 1 + 0.5 × SceneCount/5; a quotient of 1 gives 75 × 1.5 = 112.5.
		dam = dam * (1+0.5f*(_sc.SceneCount / 5));
	}
	
	// Update is called once per frame
	void Update () {
		dis = transform.position.z - daxia1.transform.position.z;
		if (dis < -8f) {
			Destroy(gameObject);
		}
		cd -= Time.deltaTime;
	}
	void OnTriggerEnter (Collider collision) {
		if (collision.gameObject.name == "daxia_main") {
			if(cd < 0){
				collision.gameObject.SendMessage("Hurt",dam);
				cd = 2;
			}
		}
	}
}
