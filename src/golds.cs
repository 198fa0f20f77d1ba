/*
 * Coin pickup: its gold_m child spins about y at roSpeed degrees per second from yaw ini_ya;
 * touching daxia_main sends AddGolds with adg, then the coin is destroyed, as it also is once
 * off-screen.
 */
using UnityEngine;

public class golds : MonoBehaviour {
	
	public float ini_ya;
	private Transform gm;
	private SceneControl _sc;
	
	public float adg = 10f;
	
	public float roSpeed = 300;
	
	void Start () {
		gm = transform.FindChild("gold_m").transform;
		gm.localEulerAngles = new Vector3(0,ini_ya,0);
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
	}
	
	void Update () {
		gm.Rotate(0,roSpeed*Time.deltaTime,0);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "daxia_main")
		{
			other.gameObject.SendMessage("AddGolds",adg);
			
			if(_sc.isYinxiaoOn)
			{
				// With the default adg of 10, eatybs plays; an adg of 5 or less plays eatgolds.
				if(adg>5)
				GameObject.Find("eatybs").GetComponent<AudioSource>().Play();
				else
				{
					GameObject.Find("eatgolds").GetComponent<AudioSource>().Play();
				}
			}
			// An adg of 5 or less finishes tip 1 while isTip1 is set, with sound effects on or off.
			if(adg<=5 && _sc.isTip1)
				_sc.FinishTip1();
			
			Destroy(this.gameObject);
		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}
}
