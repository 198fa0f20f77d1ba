/*
 * Gate that sends EnterMen to "main" when "daxia_main" enters it. This can happen after a
 * one-second start delay and then at most once every two seconds. The gate removes itself once it
 * is 8 units behind.
 */
using UnityEngine;

public class men : MonoBehaviour {
	private float dis;
	private GameObject daxia1;
	private float cd = 1.0f;
	// Use this for initialization
	void Start () {
		daxia1 = GameObject.Find("main");
	}
	
	// Update is called once per frame
	void Update () {
		dis = transform.position.z - daxia1.transform.position.z;
		if(dis < -8)	Destroy(gameObject);
		cd -= Time.deltaTime;
	}
	void OnTriggerEnter(Collider collision) {
		if(collision.gameObject.name == "daxia_main" && cd < 0){
			daxia1.SendMessage("EnterMen");
			cd = 2.0f;
		}
	}
}
