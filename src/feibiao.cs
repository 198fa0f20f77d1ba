/*
 * Moves a spinning projectile that starts aimed at target and flies straight. From 3 s on it
 * re-aims at daxia_main every 0.8 s while it is more than 3 units ahead of main in z. It deals
 * scene-scaled damage unless isShan is set, and it is destroyed on a hit, on a layer 14 contact or
 * after 4 s.
 */
using UnityEngine;

public class feibiao : MonoBehaviour {

	Transform daxia1;
	Transform biaoT;
	SceneControl _sc;
	GameObject xxx;
	daxia _dx;
	Transform ta;
	public float speed=10f;
	float lifeTime=4;
	float cd=3;
	float dam=75;
	// Use this for initialization
	void Start () {
		daxia1=GameObject.Find("main").transform;
		
		_sc=daxia1.GetComponent<SceneControl>();
		
		biaoT=transform.FindChild("biao").transform;
		
		xxx=GameObject.Find("daxia_main");
	
		ta=GameObject.Find("target").transform;
		
		_dx=xxx.GetComponent<daxia>();
		
		dam=dam*(1+0.5f*(_sc.SceneCount/5));
		
		transform.LookAt(ta);
	}
	
	// Update is called once per frame
	void Update () {
		if(!_sc.isGameSus)
		{
			lifeTime-=Time.deltaTime;
			// The spin is 10 degrees per frame, so its speed follows the frame rate.
			biaoT.Rotate(0,10,0);
			cd-=Time.deltaTime;
			if(cd<0)
			{
				// While the projectile is within 3 units, cd stays negative and this check repeats
				// every frame.
				if(transform.position.z-daxia1.transform.position.z>3)
				{
					transform.LookAt(xxx.transform);
					cd=0.8f;
				}
			}
			transform.Translate(0,0,speed*Time.deltaTime);
			
			if(lifeTime<0)
				Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter ( Collider collision  )
	{
		//collider就会返回碰到你的物体的信息
		if(collision.gameObject.name=="daxia_main" && !_dx.isShan)
		{
			collision.gameObject.SendMessage("Hurt",dam);
			Destroy(gameObject);
		}
		if(collision.gameObject.layer==14)
		{
			Destroy(gameObject);
		}
	}
}
