/*
 * Road piece that destroys itself once it is more than lifeDis units behind "main" on z; lifeDis
 * is negative, with a default of -18.
 */
using UnityEngine;

public class road : MonoBehaviour {
	private GameObject xxx;
	private float dis;
	public float lifeDis = -18f;
	// Use this for initialization
	void Start () {
		xxx = GameObject.Find("main");
	}
	
	// Update is called once per frame
	void Update () {
		dis = transform.position.z - xxx.transform.position.z;
		if(dis < lifeDis)	Destroy(gameObject);
	}
}
