/*
 * Flies an enemy toward main_head, facing it every frame while isForward is true. On touching
 * daxia_main it sends Hurt 5 and steps back 1 unit. After turnTime it turns 170 degrees and flies
 * on unaimed until turnCD runs out. Layer 10 or 14 contact marks it dead, and dt later it awards
 * 200 score and leaves a hun effect.
 */
using UnityEngine;

public class feixingguai : MonoBehaviour {

	float movespeed=8f;
	public float lifeTime=10f;
	Transform daxia1;
	float cd;
	bool isDead;
	float dt=0.3f;
	float dis;
	/// <summary>
	/// Time spent flying away after a turn; it is reset to 2 on each hit.
	/// </summary>
	float turnCD=2f;
	int num;
	bool isTurn;
	float turnTime=0.5f;
	public bool isForward=true;//true为前进
	
	AudioSource hitta;
	GameObject xxx;

	SceneControl _sc;
	// Use this for initialization
	void Start () {
		daxia1=GameObject.Find("main_head").transform;
		
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
		
		hitta=GameObject.Find("hitta").GetComponent<AudioSource>();
		
		xxx=GameObject.Find("daxia_main");
	}
	
	// Update is called once per frame
	void Update () {
		dis=Vector3.Distance(transform.position,daxia1.position);
		
		// The enemy is removed once it is more than 100 units from main_head, even while the game
		// is paused.
		if(dis>100)
		{
			Destroy(gameObject);
		}
		if(!_sc.isGameSus)
		{
			if(isTurn)
			{
				turnTime-=Time.deltaTime;
				if(turnTime<0)
				{
					transform.Rotate(0,170,0);
					isForward=false;
					isTurn=false;
				}
			}
			
			if(!isForward)
			{
				turnCD-=Time.deltaTime;
				// When this runs out the enemy chases again; isForward stays true until the next
				// hit.
				if(turnCD<0)
				{
					isForward=true;
				}
			}
			
			if(isDead)
			{
				dt-=Time.deltaTime;
				if(dt<0)
				{
					xxx.SendMessage("AddScore",200f);
					Instantiate(Resources.Load("hun"),transform.localPosition,Quaternion.identity);
					Destroy(gameObject);
				}
			}
			// Speed is 10 within 3 units and 5 otherwise, so the initial 8 is always replaced.
			if(dis<3)
			{
				movespeed=10;
			}
			else
			{
				movespeed=5;
				// After more than two hits, the enemy leaves as soon as it is over 6 units away.
				if(num>2 && dis>6)
				{
					Destroy(gameObject);
				}
			}
			
			cd-=Time.deltaTime;
			
			if(!isTurn)
			{
				if(isForward)
				{
					transform.LookAt(daxia1);
					transform.Translate(0,0,movespeed*Time.deltaTime);
				}
				else
				{
					transform.Translate(0,0,movespeed*Time.deltaTime);
				}
			}
		}
	}
	
	void OnTriggerEnter ( Collider collision  )
	{
		// cd of 1 s stops one contact from hitting repeatedly; num counts the hits.
		if(collision.gameObject.name=="daxia_main" && cd<0 && !isDead)
		{
			num++;
			collision.gameObject.SendMessage("Hurt",5f);

			// The 1-unit step back leaves a gap before the 170-degree turn.
			transform.Translate(0,0,-1);
			cd=1;
			turnCD=2;
			turnTime=0.4f;
			isTurn=true;
		}
		//collider就会返回碰到你的物体的信息
		if(collision.gameObject.layer==10)
		{
			Cut();
		}
		if(collision.gameObject.layer==14)
		{
			Burn();
		}
		
	}
	
	void Cut()
	{

		if(_sc.isYinxiaoOn)
			hitta.Play();
		Vector3 jianqiP=new Vector3(transform.position.x-0.8f,transform.position.y+1.2f,transform.position.z+0);
		Quaternion jianqiD=Quaternion.identity;
		jianqiD.eulerAngles=new Vector3(0,0,225);
		Instantiate(Resources.Load("jianqi"),jianqiP,jianqiD);
		Instantiate(Resources.Load("spark 10"),transform.localPosition,Quaternion.identity);
		
		isDead=true;
	}
	
	void Burn()
	{
		Instantiate(Resources.Load("burn"),transform.position,Quaternion.identity);
		isDead=true;
	}
}
