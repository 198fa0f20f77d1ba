/*
 * A rolling obstacle: once the main object is within 50 units in z, it moves toward negative z
 * while its child wheel spins. It hurts daxia_main on contact at most once every 2 seconds, after
 * a 1-second start delay. It destroys itself when 8 units behind, below y -2, or off screen.
 */
using UnityEngine;

public class cilun : MonoBehaviour {
	private float dis;
	private float cd = 1f;
	private Transform daxia1;
	private SceneControl _sc;
	private Transform lun;
	private daxia _dx;
	private float dam = 75f;
	// Use this for initialization
	void Start () {
		daxia1 = GameObject.Find("main").transform;
		_sc = daxia1.GetComponent<SceneControl>();
		lun = transform.FindChild("cilun").transform;
		_dx = GameObject.Find("daxia_main").GetComponent<daxia>();
		// The factor is 1 + 0.5 × SceneCount/5, so a quotient of 2 turns the base 75 into 75 × 2 =
		// 150.
		dam = dam * (1+0.5f*(_sc.SceneCount / 5));
	}
	
	// Update is called once per frame
	void Update () {
		dis = transform.position.z - daxia1.transform.position.z;
		// Runs even while paused; the motion, fall check and cooldown below only run when
		// isGameSus is false.
		if (dis < -8f) {
			Destroy(gameObject);
		}
		
		if (_sc.isGameSus == false) {
			if (transform.position.y < -2f) {
				Destroy(gameObject);
			}
			if (dis < 50f) {
				lun.Rotate (-90 * Time.deltaTime, 0, 0);
				transform.Translate(0,0,-6 * Time.deltaTime);
			}
			cd -= Time.deltaTime;
		}
	}
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.name == "daxia_main") {
			if(cd < 0){
				collision.gameObject.SendMessage("Hurt",dam);
				cd = 2;
			}
		}
	}
	void OnBecameInvisible () {
		Destroy(gameObject);
	}
}
