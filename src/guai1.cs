/*
 * Runs a small enemy that appears after showCD, charges once it receives Look and attacks once
 * lookTime runs out. Damage is sent only after hurtTime has run out and HurtD has set isHurt. A
 * cut, burn or BlowUp marks it dead. After dt it records score, exp, combo and a per-type kill
 * count, spawns hun0 and destroys itself. Most logic runs one frame in five, so its timers
 * subtract 5*deltaTime.
 */
using UnityEngine;

public class guai1 : MonoBehaviour
{
	Transform daxia1;
	GameObject gw4;
	Transform g1mt;
	Animation g1ma;
	
	public float lifeTime=10f;
	float movespeed=2.5f;
	
	float cd;
	bool isDead;
	bool isAttack;
	float hurtTime=0.45f;
	float dt=0.3f;
	
	bool isLook;
	float lookTime=0.2f;
	
	float dis;
	/// <summary>
	/// Counts down every frame and stops just below -0.2; the mesh becomes visible and run plays
	/// once it is negative.
	/// </summary>
	public float showCD=0.4f;
	
	bool isHurt;
	public int g1Ty;
	int jianT;

	public float att=15;
	AudioSource hitta;
	GameObject xxx;
	GameObject deadS;
	private daxia _dx;
	SceneControl _sc;
	float exp;
	float score;
	/// <summary>
	/// Starts at 5, so the first logic pass is on the sixth frame; later passes come every fifth
	/// frame.
	/// </summary>
	int updateTime=5;
	// Use this for initialization
	void Start ()
	{
		daxia1=GameObject.Find("xxx").transform;
		
		deadS=GameObject.Find("g1deads");
		
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
		
		hitta=GameObject.Find("hitta").GetComponent<AudioSource>();
		
		xxx=GameObject.Find("daxia_main");
		
		if(daxia1.position.y>0){
		transform.LookAt(daxia1);
		}
		
		_dx=xxx.GetComponent<daxia>();
		
		gw4=transform.FindChild("gw4/gw4_m").gameObject;
		g1mt=transform.FindChild("gw4").transform;
		g1ma=transform.FindChild("gw4").animation;
		
		gw4.renderer.enabled=false;
		jianT=PlayerPrefs.GetInt("jianType");
		switch(g1Ty)
		{
		case 0:att=40;exp=20;score=150;break;
		case 1:att=70;exp=30;score=250;break;
		}
		
		// For g1Ty 1 at SceneCount 10, att 70 becomes 140.
		att=att*(1+0.5f*(_sc.SceneCount/5));
		exp=exp*(1+0.5f*(_sc.SceneCount/5));
		score=score*(1+0.5f*(_sc.SceneCount/5));
	}
	
	// Update is called once per frame
	void Update ()
	{
		updateTime--;
		if(showCD>-0.2)
			showCD-=Time.deltaTime;
		if(showCD<0 && !gw4.renderer.enabled)
		{
			gw4.renderer.enabled=true;
			g1ma.Play("run");
		}

		if(updateTime<0){
		if(!_sc.isGameSus)
		{

			if(isDead)
			{
				dt-=5*Time.deltaTime;
				
				if(dt<0)
				{
					xxx.SendMessage("AddScore",score);
					xxx.SendMessage("AddExp",exp);
					xxx.SendMessage("AddCombo");
					int a;
					switch(g1Ty)
					{
					case 0:
						a=PlayerPrefs.GetInt("xg1");
						a+=1;
						PlayerPrefs.SetInt("xg1",a);
					
						Instantiate(Resources.Load("hun0"),transform.position,Quaternion.identity);
						break;
					case 1:
						a=PlayerPrefs.GetInt("xg2");
						a+=1;
						PlayerPrefs.SetInt("xg2",a);
					
						Instantiate(Resources.Load("hun0"),transform.position,Quaternion.identity);
						break;
					}
					Destroy(gameObject);
				}
			}
			
			if(isAttack && !isDead)
			{
				hurtTime-=5*Time.deltaTime;
				// Both conditions are needed: hurtTime must have run out after Attack, and HurtD
				// must have set isHurt. Clearing isHurt sends one Hurt per HurtD.
				if(hurtTime<0 && isHurt)
				{
					xxx.SendMessage("Hurt",att);
					isHurt=false;
				}
			}
			
			if(isLook)
			{
				if(daxia1.position.y>0)
				{
					g1mt.LookAt(daxia1);
				}
				// The factor 5 keeps the average speed near movespeed, because this runs one frame
				// in five.
				transform.Translate(0,0,5*movespeed*Time.deltaTime);
				lookTime-=5*Time.deltaTime;
				// Setting lookTime to -10 leaves the window above -5, so Attack is called only
				// once.
				if(lookTime<0 && lookTime>-5)
				{
					Attack();
					lookTime=-10;
					
				}
			}
		}
			updateTime=4;
		}
	}
	
	void BoCut()
	{
		Cut2();
	}
	/// <summary>
	/// Any cut kills at once: it spawns effects, plays die and moves the shared g1deads object
	/// here.
	/// </summary>
	void Cut2()
	{
		if(!isDead)
		{
			if(_sc.isYinxiaoOn)
				hitta.Play();
			Vector3 jianqiP=new Vector3(transform.localPosition.x-1f,transform.localPosition.y+1.8f,transform.localPosition.z);
			Quaternion jianqiD=Quaternion.identity;
			jianqiD.eulerAngles=new Vector3(0,0,225);
			Instantiate(Resources.Load("jianqi"),jianqiP,jianqiD);
			Instantiate(Resources.Load("guai_si"),transform.localPosition,Quaternion.identity);
			Instantiate(Resources.Load("sflare"),new Vector3(transform.position.x,transform.position.y+0.7f,transform.position.z-0.8f),Quaternion.identity);
			isDead=true;
			g1ma.Play("die");
			deadS.transform.position=transform.position;
		}
	}
	void Cut()
	{
		// jianT 3 or 11 gives a 3-in-9 chance of sending Baoji, but the kill happens the same way
		// with or without it.
		if(jianT==3)
		{
			if(UnityEngine.Random.Range(0,9)>5)
			{
				xxx.SendMessage("Baoji",_sc.xxx_att*1.2f);
			}
		}
		else if(jianT==11)
		{
			if(UnityEngine.Random.Range(0,9)>5)
			{
				xxx.SendMessage("Baoji",_sc.xxx_att*1.5f);
			}
		}
		Cut2();
	}
	
	void Burn()
	{
		// Burning marks the enemy dead without playing the die animation.
		Instantiate(Resources.Load("burn"),transform.localPosition,Quaternion.identity);
		if(_sc.isYinxiaoOn)
			GameObject.Find("burns").GetComponent<AudioSource>().Play();
		isDead=true;
	}
	
	void BlowUp(float bt)
	{
		// Lifts the enemy 2 units over 0.3 s while the die animation plays.
		iTween.MoveBy(gameObject,new Vector3(0,2f,0),0.3f);
		
		isDead=true;
		g1ma.Play("die");
		if(_sc.isYinxiaoOn)
			GameObject.Find("guaizafeis").GetComponent<AudioSource>().Play();
	}
	
	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}

	void Attack()
	{
		// isAttack is never cleared, so each enemy attacks at most once.
		if(!isDead && !isAttack)
		{
			g1ma.Play("attack");
			isAttack=true;
			hurtTime=0.3f;
		}
	}
	
	void Look()
	{
		isLook=true;
	}
	
	void HurtD()
	{
		isHurt=true;
	}
}
