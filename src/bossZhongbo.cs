/*
 * Moves a projectile forward until its lifetime reaches 0, then destroys it once lifetime falls
 * below deTime. It sends Hurt with scene-scaled damage to daxia_main at most once.
 */
using UnityEngine;

public class bossZhongbo : MonoBehaviour {
	public float lifetime=1.7f;
	public float boSpeed=1f;
	public float deTime=-0.5f;
	SceneControl _sc;
	daxia _dx;
	bool isHit;
	public float dam=150f;
	// Use this for initialization
	void Start () {
		_sc=GameObject.Find ("main").GetComponent<SceneControl>();
		_dx=GameObject.Find ("daxia_main").GetComponent<daxia>();
		// For SceneCount 10 the factor is 1+0.5*2=2, so 150 becomes 300.
		dam=dam*(1+0.5f*(_sc.SceneCount/5));
	}
	
	// Update is called once per frame
	void Update () {
		if(!_sc.isGameSus){
			lifetime-=Time.deltaTime;
			if(lifetime>0)
				transform.Translate(0,0,boSpeed*Time.deltaTime);
			if(lifetime<deTime)
				Destroy(this.gameObject);
		}
	}
		
	void OnTriggerEnter ( Collider collision  )
	{
		//collider就会返回碰到你的物体的信息
		if( collision.gameObject.name=="daxia_main" && isHit==false)
		{
			collision.gameObject.SendMessage("Hurt",dam);
			isHit=true;
		}
	}
}
