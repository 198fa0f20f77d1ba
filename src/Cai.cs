/*
 * Hazard that sends Cai to any layer-8 object entering its trigger. It destroys itself once
 * off-screen, or when its z is more than 8 behind or 60 ahead of main.
 */
using UnityEngine;

public class Cai : MonoBehaviour {

	private bool isHit;
	private Transform daxia1;
	private float dis;
	void Start () {
		daxia1 = GameObject.Find("main").transform;
	}
	
	void Update () {
		dis = transform.position.z - daxia1.transform.position.z;
		
		if(dis < -8 || dis > 60)
		{
			Destroy(gameObject);
		}
		
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.layer == 8)
		{
			collision.gameObject.SendMessage("Cai");

		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
}
