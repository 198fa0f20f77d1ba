/*
 * Drives a large enemy that turns toward the xxx transform, shows a tap marker within 32 units and
 * starts an attack within attackDis. Pressing it starts a slowed sequence: a shangkou object is
 * attached and PoJia plays after fcTime. After that, each SCut works out the hit from the jianType
 * preference and hands it to Cut2, which lowers blood, spawns effects and marks death. Update
 * counts hurtTime down to schedule HurtD and dt to award score, exp and combo before destruction,
 * but it runs only one frame in five and pauses while isGameSus is set.
 */
using UnityEngine;

public class daguai : MonoBehaviour
{
	public int type;
	float movespeed=2f;
	Transform daxia1;
	/// <summary>
	/// Start overwrites this with 0.2, and the death countdown starts from that value.
	/// </summary>
	float dt=0.42f;
	/// <summary>
	/// OnTriggerEnter reacts only while this is negative; SCut sets it to 0.05 and a layer 14 hit
	/// sets it to 1.
	/// </summary>
	float cd;
	bool isDead;
	int bloodN=100;
	
	float dis;
	bool isShow;
	bool isFc;
	bool isAttack;
	bool isTapShow;

	bool isSound=true;
	float hurtTime=0;
	int cutNum;

	AudioSource hitta;
	AudioSource ats;
	GameObject _heixian;
	GameObject gw3;
	GameObject gw3m;
	GameObject xxx;
	GameObject shang;
	Transform daguai_T;
	GameObject deadS;
	GameObject tapHuan;
	SceneControl _sc;
	UISlider bloodS;
	knife _kf;

	
	private daxia _dx;

	Quaternion jianqiD1=Quaternion.identity;
	Quaternion jianqiD2=Quaternion.identity;
	Vector3 jianqiP1;
	Vector3 jianqiP2;
	/// <summary>
	/// Alternates between 0 and 1 on each Cut2, choosing the left or right sword-effect position
	/// and rotation.
	/// </summary>
	int cutD;
	int jian;
	CC_RadialBlur crb;
	/// <summary>
	/// Read from the jianType preference: 3 and 11 add a critical chance in SCut, and 7 adds a
	/// bonus that grows as daxia loses blood.
	/// </summary>
	int jianT;
	float attackDis;

	float bloodLimit;
	float dam;
	float exp;
	float score;
	/// <summary>
	/// Update runs its body when this drops below 0 and then resets it to 4, so the body runs every
	/// fifth frame.
	/// </summary>
	int updateTime=4;
	bool isHurtSend;
	/// <summary>
	/// Delay between a press and PoJia, counted only on frames where Update runs its body.
	/// </summary>
	float fcTime=0.05f;
	
	void Start()
	{
		jianT=PlayerPrefs.GetInt("jianType");

		daguai_T=transform.FindChild("gw3_m").transform;

		daxia1=GameObject.Find("xxx").transform;

		_sc=GameObject.Find("main").GetComponent<SceneControl>();

		hitta=GameObject.Find("hitta").GetComponent<AudioSource>();
		xxx=GameObject.Find("daxia_main");
		bloodS=transform.FindChild("blood").GetComponent<UISlider>();
		
		gw3=transform.FindChild("gw3_m").gameObject;
		switch(type){
		case 0:
			gw3m=transform.Find("gw3_m/gw3_mm").gameObject;
			break;
		case 1:
			gw3m=transform.Find("gw3_m/gw3_mm/gw3_mmm").gameObject;
			break;
		}
		
		_dx=xxx.GetComponent<daxia>();
		
		// The enemy faces the target only while the target's y is above 0.
		if(daxia1.position.y>0)
		{
			daguai_T.LookAt(daxia1);
		}
		
		gw3.animation["die"].speed=2;
		switch(type){
		case 0:
			gw3.animation["attack"].speed=1;
			attackDis=7;
			break;
		case 1:
			gw3.animation["attack"].speed=1.35f;
			attackDis=12;
			break;
		}


		
		deadS=GameObject.Find("g1deads");
		ats=GameObject.Find("gattacks").GetComponent<AudioSource>();
		
		// The sword-effect spawn points are taken once from the local position here and are reused
		// by every Cut2.
		jianqiP1=new Vector3(transform.localPosition.x-0.8f,transform.localPosition.y+3f,transform.localPosition.z-0.4f);
		jianqiD1.eulerAngles=new Vector3(0,0,225);
		jianqiP2=new Vector3(transform.localPosition.x+1.0f,transform.localPosition.y+3,transform.localPosition.z-0.4f);
		jianqiD2.eulerAngles=new Vector3(0,0,135);
		
		jian=GetJian();
		
		tapHuan=transform.FindChild("taphuan").gameObject;
		
		tapHuan.renderer.enabled=false;
		
		_heixian=GameObject.Find("heixian");
			
		crb=GameObject.Find("GameCamera").GetComponent<CC_RadialBlur>();
		
		dt=0.2f;

		_kf=GameObject.Find("Knife").GetComponent<knife>();

		switch(type)
		{
		case 0:bloodLimit=220f;dam=200f;exp=120;score=1200;break;
		case 1:bloodLimit=300;dam=270;exp=160;score=1600;break;
		}
		// The factor is the same as for damage: type 1 at SceneCount 10 gets bloodLimit 600, dam
		// 540, exp 320 and score 3200.
		bloodLimit=bloodLimit*(1+0.5f*(_sc.SceneCount/5));
		dam=dam*(1+0.5f*(_sc.SceneCount/5));
		exp=exp*(1+0.5f*(_sc.SceneCount/5));
		score=score*(1+0.5f*(_sc.SceneCount/5));
		bloodN=(int)bloodLimit;
		SetBlood(bloodN);
	}

	#region	Blood
	void SetBlood(int n)
	{
		if(n<0)n=0;
		// Shows the remaining fraction, so 150 blood out of 300 sets the slider to 0.5; negative
		// values show as 0.
		bloodS.sliderValue=n/bloodLimit;
	}
	#endregion
	
	void OnPress(bool isPress)
	{
		if(isPress)
		{
			bool idd=xxx.GetComponent<daxia>().isDead;
			// isShow and the disabled collider make this branch run at most once for each enemy.
			if(!_sc.isGameSus && !idd && !isShow)
			{
				_kf.isChong=true;
				xxx.SendMessage("ChongOn");
				Quaternion Qt=Quaternion.identity;
				Qt.eulerAngles=new Vector3(18,0,0);
				switch(type)
				{
				case 0:
					shang=(GameObject)Instantiate(Resources.Load("shangkou"),new Vector3(transform.position.x,1.5f,transform.position.z),Qt);
					break;
				case 1:
					shang=(GameObject)Instantiate(Resources.Load("shangkou"),new Vector3(transform.position.x,2.2f,transform.position.z),Qt);
					break;
				}
				shang.transform.parent=gameObject.transform;
				isShow=true;
				GameObject.Find("main").SendMessage("SlowMotion",transform);
				
				gameObject.collider.enabled=false;
				
				tapHuan.renderer.enabled=false;
				
				// This longer countdown delays HurtD after a press, and isAttack set below stops
				// Update from starting the normal attack.
				hurtTime=1.1f;
				
				isAttack=true;
			}
		}
	}
	
	void Update()
	{
		updateTime--;
		if(updateTime<0){
			
			// A positive dis means the enemy is ahead of xxx in z; once it is 8 units behind, it
			// is destroyed.
			dis=transform.position.z-daxia1.position.z;
			if(dis<-8)
			{
				Destroy(gameObject);
			}
			
			if(!_sc.isGameSus)
			{
				if(isShow && !isFc)
				{
					// Timers in this block mostly subtract 5*deltaTime so their pace roughly
					// matches real time, because the block runs one frame in five.
					fcTime-=Time.deltaTime;
					if(fcTime<0)
					{
						PoJia();
						isFc=true;
					}
				}
				
				
				if(isDead)
				{
					dt-=5*Time.deltaTime;
					if(dt<0)
					{
						xxx.SendMessage("AddScore",score);
						xxx.SendMessage("AddExp",exp);
						xxx.SendMessage("AddCombo");
						// Random.Range on ints excludes the upper bound, so StopSlow gets a value
						// from 0.05 to 0.15.
						GameObject.Find("main").SendMessage("StopSlow",UnityEngine.Random.Range(5,16)/100f);
						
						crb.enabled=false;
						
						Destroy(gameObject);
					}
				}
				
				// When hurtTime goes below 0.2 the attack sound plays once. Below 0, HurtD is
				// invoked after 0.25 s, and isHurtSend keeps it to one hit per enemy.
				if(!isHurtSend && isAttack && !isDead)
				{
					hurtTime-=5*Time.deltaTime;
					if(hurtTime<0)
					{
						base.Invoke("HurtD",0.25f);
						isHurtSend=true;
					}
					else if(hurtTime<0.2f && isSound)
					{
						if(_sc.isYinxiaoOn)
							ats.Play();
						isSound=false;
					}
				}
				
				// The marker appears only once, the first time the enemy comes within 32 units,
				// and this also re-enables the collider so the enemy can be pressed.
				if(!isTapShow && dis<32)
				{
					if(!gameObject.collider.enabled)
						gameObject.collider.enabled=true;
					tapHuan.renderer.enabled=true;
	
					iTween.ShakePosition(tapHuan,new Vector3(0.1f,0.1f,0),2);
					isTapShow=true;
				}
				
				// Within 2 units the enemy can no longer be pressed.
				if(dis<2 && gameObject.collider.enabled)
				{
					gameObject.collider.enabled=false;
					tapHuan.renderer.enabled=false;
				}
				cd-=5*Time.deltaTime;
				// attackDis is 7 for type 0 and 12 for type 1; a pressed enemy never starts the
				// normal attack here.
				if(dis<attackDis && !isDead)
				{
					if(daxia1.position.y>0)
					{
						daguai_T.LookAt(daxia1);
					}
					
					if(!isAttack && !isShow)
					{
						gw3.animation.Play("attack");
						isAttack=true;
	
						if(!isShow)
	
						{
	
							hurtTime=0.45f;
	
						}
						
					}
					
				}
			}
			updateTime=4;
		}
	}

	
	void OnTriggerEnter ( Collider collision  )
	{
		if(collision.gameObject.layer==10 && cd<0)
		{
			Cut();
		}
		if(collision.gameObject.layer==14 && cd<0)
		{
			Burn();
			// Sets the cooldown after a layer 14 hit; layer 10 hits leave cd unchanged.
			cd=1f;
		}
		
	}
	
	void PoJia()
	{
		Quaternion q=Quaternion.identity;
		q.eulerAngles=new Vector3(90,0,0);
		Instantiate(Resources.Load("pojia"),new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z),q);
		if(_sc.isYinxiaoOn)
			GameObject.Find("pojias").GetComponent<AudioSource>().Play();
		
		gw3.animation.Play("hurt");
		// Plays the hurt animation, then queues attack so it plays after hurt ends.
		gw3.animation.PlayQueued("attack");
	}

	
	void Cut()
	{
		if(!isShow&&_sc.isYinxiaoOn)
		{
			GameObject.Find("jias").GetComponent<AudioSource>().Play();
		}
	}
	
	void BoCut()
	{
	}
	
	/// <summary>
	/// jt is the damage already worked out by SCut; effects, blood loss and death handling happen
	/// only while the enemy is alive.
	/// </summary>
	void Cut2(int jt)
	{

		if(!isDead)
		{
			if(_sc.isYinxiaoOn)
				hitta.Play();
			switch(cutD)
			{
				case 0:
					Instantiate(Resources.Load("jianqi2"),jianqiP1,jianqiD1);
					Instantiate(Resources.Load("blooding"),new Vector3(transform.position.x,transform.position.y+1.2f,transform.position.z-0.5f),Quaternion.identity);
					cutD=1;
				break;
				case 1:
					Instantiate(Resources.Load("jianqi2"),jianqiP2,jianqiD2);
					Instantiate(Resources.Load("blooding"),new Vector3(transform.position.x,transform.position.y+1.2f,transform.position.z-0.5f),Quaternion.identity);
					Instantiate(Resources.Load("dflare"),new Vector3(transform.position.x,transform.position.y+1.2f,transform.position.z-0.5f),Quaternion.identity);
					cutD=0;
				break;
			}
			
			gw3m.renderer.material.color=new Color(1,1,1,1);
			// Flashes the mesh from a reddish tint back to its colour over 0.3 s.
			iTween.ColorFrom(gw3m,new Color(220.0f/255,0.508f,0.508f,1),0.3f);
			
			
			
			bloodN-=jt;
			
			Debug.Log("daguaiblood="+bloodN);
			SetBlood(bloodN);
			
			
			
			// Blood 0 or below kills the enemy: it stops shang refreshing if it was pressed,
			// removes the guangyun child and adds 1 to the dg1 or dg2 kill count.
			if(bloodN<1)
			{
				if(isShow)
				{
					shang.SendMessage("StopRefresh");
				}
				
				Destroy(transform.FindChild("guangyun").gameObject);

				
				isDead=true;
				
				if(_sc.isYinxiaoOn)
					audio.Play();
				
				
				
				crb.enabled=true;
				
				iTween.ShakePosition(GameObject.Find("Cameras"),new Vector3(0.05f,0.05f,0),0.2f);


				switch(type)
				{
					case 0:
						int a=PlayerPrefs.GetInt("dg1");
						a++;
						PlayerPrefs.SetInt("dg1",a);
						
						Instantiate(Resources.Load("hun3"),transform.position,Quaternion.identity);
						break;
					case 1:
						int b=PlayerPrefs.GetInt("dg2");
						b++;
						PlayerPrefs.SetInt("dg2",b);
						
						Instantiate(Resources.Load("hun4"),transform.position,Quaternion.identity);
						break;
				}
			}
			
			
		}
	}
	
	void Burn()
	{
	}
	
	
	
	int GetJian()
	{
		int a;
		// Truncates the attack value, so 45.9 becomes 45.
		a=(int)_sc.xxx_att;
		
		return a;
	}
	
	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
	#region	Cut
	void SCut()
	{
		int jt=jian;
		// Random.Range(0,9) returns 0 to 8, so values 6 to 8 give a 3-in-9 critical. With jian 100
		// that is 120 for jianT 3 or 150 for jianT 11.
		if(jianT==3)
		{
			if(UnityEngine.Random.Range(0,9)>5)
			{
				xxx.SendMessage("Baoji",_sc.xxx_att*1.2f);
				jt=(int)(jian*1.2f);
			}
		}
		else if(jianT==11)
		{
			if(UnityEngine.Random.Range(0,9)>5)
			{
				xxx.SendMessage("Baoji",_sc.xxx_att*1.5f);
				jt=(int)(jian*1.5f);
			}
		} else if(jianT==7)
		{
			// If daxia's blood is at half its limit, this adds 75 to jian.
			jt=jian+(int)((1-_dx.blood/_dx.bloodLimit)*150);
		}
		
		// The pojia effect is spawned by hits only until PoJia itself has run.
		if(!isFc)
		{
			Quaternion q=Quaternion.identity;
			q.eulerAngles=new Vector3(90,0,0);
			Instantiate(Resources.Load("pojia"),new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z),q);
		}
		
		// The die animation is chosen when this hit will bring blood to 0 or below; otherwise hurt
		// plays and attack is queued.
		if(bloodN<=jt)
		{
			gw3.animation.Play("die");
		}
		else
		{
		gw3.animation.Play("hurt");
		gw3.animation.PlayQueued("attack");
		}
		Cut2(jt);
		cd=0.05f;
		// A hit pushes any pending attack damage back to at least 0.4 on the hurtTime scale.
		if(hurtTime<0.4)
		{
			hurtTime=0.4f;
		}
	}
	
	void HurtD()
	{
		xxx.SendMessage("Hurt",dam);
	}
	
	void Attack()
	{
		if(!isDead)
		{
			// Speeds up the attack animation and shortens hurtTime so the damage follows quickly.
			gw3.animation["attack"].speed=3;
			gw3.animation.Play("attack");
			hurtTime=0.1f;
		}
	}
	#endregion
	
	void BlowUp(float bt)
	{
	}
}
