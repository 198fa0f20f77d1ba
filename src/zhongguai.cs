/*
 * Runs an armoured monster with a health bar. Start scales health, damage, experience and score
 * with the scene count. When the player comes within 32 units the monster becomes tappable. A tap
 * starts a charge: it spawns a xiaoshangkou wound as a child and slows the scene. Each successful
 * swipe on that wound arrives as SCut, which works out the damage and lowers health through Cut2.
 * An expired wound sends Attack, and while isShow and isAttack hold, Update schedules HurtD to
 * damage daxia_main. At zero health, rewards are paid after a short delay.
 */
using UnityEngine;
//怪物类
public class zhongguai : MonoBehaviour {

		private Transform daxia1;
		private float movespeed=2;
	private float dt=0.1f;
		private float cd;
		private bool isDead=false;
		private float dis;
		private bool isShow;
	private bool isAttack;
	private float hurtTime;
	private int cutNum;
	private AudioSource hitta;
	private AudioSource ats;
	private GameObject xxx;
	private UISlider bloodS;
	//随视野调整更新频率
	private int updateTime=4;
	/// <summary>
	/// This starting value is replaced by the scaled bloodLimit in Start.
	/// </summary>
	private int bloodN=29;
	private float bloodLimit=120;
	private int jian;
	private GameObject deadS;
	private Vector3 jianqiP1;
	private Vector3 jianqiP2;
	private Quaternion jianqiD1=Quaternion.identity;
	private Quaternion jianqiD2=Quaternion.identity;
	private int cutD;
	private Transform daguai_T;
	private GameObject gw3;
	private GameObject gw3m;
	private GameObject shang;
	private bool isFc;
	private bool isSound=true;
	private float fcTime=0.4f;
	private bool isTapShow;
	private GameObject tapHuan;
	private int jianT;
	private knife _kf;
SceneControl _sc;
private float dam;
private float exp;
private float score;
private GameObject ts;
private daxia _dx;
void Start () {
	jianT=PlayerPrefs.GetInt("jianType");
	daguai_T=transform.FindChild("zg").transform;
	daxia1=GameObject.Find("xxx").transform;
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
		hitta=GameObject.Find("hitta").GetComponent<AudioSource>();
		xxx=GameObject.Find("daxia_main");
		bloodS=transform.FindChild("blood").GetComponent<UISlider>();

			gw3=transform.FindChild("zg").gameObject;
			gw3m=transform.Find("zg/gw7_m").gameObject;


			_dx=xxx.GetComponent<daxia>();
			if (daxia1.position.y>0){
				daguai_T.LookAt(daxia1);
			}
			ts=transform.FindChild("s").gameObject;
gw3.animation["die"].speed=4;
		gw3.animation["attack"].speed=1;
		gw3.animation["hurt"].speed=0.3f;
		//加载死亡动画控制，被动画播放时激发效果
		deadS=GameObject.Find("g1deads");
		ats=GameObject.Find("gattacks").GetComponent<AudioSource>();
		//默认伤口
			jianqiP1=new Vector3(transform.localPosition.x-0.8f,transform.localPosition.y+3f,transform.localPosition.z-0.4f);
			jianqiD1.eulerAngles=new Vector3(0,0,225);
			jianqiP2=new Vector3(transform.localPosition.x+1f,transform.localPosition.y+3f,transform.localPosition.z-0.4f);
			jianqiD2.eulerAngles=new Vector3(0,0,135);
			//获每刀伤害
			jian=GetJian();
			tapHuan=transform.FindChild("taphuan").gameObject;
			tapHuan.renderer.enabled=false;
			dt=0.06f;
			_kf=GameObject.Find("Knife").GetComponent<knife>();
			dam=150;
			exp=70;
			score=700;
			// With SceneCount 10 the factor is 2: 240 health, 300 damage, 140 exp and 1400 score.
			bloodLimit=bloodLimit*(1+0.5f*(_sc.SceneCount/5));
			dam=dam*(1+0.5f*(_sc.SceneCount/5));
			exp=exp*(1+0.5f*(_sc.SceneCount/5));
			score=score*(1+0.5f*(_sc.SceneCount/5));
			bloodN=(int)bloodLimit;
			//设置血量
			SetBlood(bloodN);
	}
	//血量设置函数
	void SetBlood(int n){
		if (n<0){
			n=0;
		}
		// The slider shows remaining health as a fraction. For example 60 of 240 gives 0.25, and
		// negative health shows as 0.
		bloodS.sliderValue=n/bloodLimit;
	}
	void OnPress(bool isPress){
		if (isPress){
			bool isdeadxxx=xxx.GetComponent<daxia>().isDead;
			// A tap is accepted only once per monster (isShow), and only while the game runs and
			// the player is alive.
			if (!_sc.isGameSus&&!isdeadxxx&&!isShow){
				xxx.SendMessage("ChongOn");
				_kf.isChong=true;
				Quaternion sk=Quaternion.identity;
				sk.eulerAngles=new Vector3(18,0,0);
				shang=(GameObject)Instantiate (Resources.Load("xiaoshangkou"),new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z),sk);
				shang.transform.parent=gameObject.transform;
				isShow=true;
				GameObject.Find("main").SendMessage("MSlow",transform);
				tapHuan.renderer.enabled=false;
				hurtTime=1.1f;
				isAttack=true;
				ts.collider.enabled=false;
			}
		}
	}	
	void Update () {	
		//不再在视野内
		updateTime--;
		if (updateTime<0){
		dis=transform.position.z-daxia1.position.z;
		if (dis < -8) {
			Destroy (gameObject);
		}

		if (!_sc.isGameSus){
		//临近并且第一次，必须正对大侠
		if (isShow&&!isFc){
				// The armour-break effect follows about 0.4 seconds after the tap.
				fcTime-=5*Time.deltaTime;
				if (fcTime<0){
PoJia();
				isFc=true;
				}
			}
		if (isDead){
					dt-=5*Time.deltaTime;
					if (dt<0){
					xxx.SendMessage("AddScore",score);
	xxx.SendMessage("AddExp",exp);
			xxx.SendMessage("AddCombo");
			int a=PlayerPrefs.GetInt("zg1");
			a+=1;
			PlayerPrefs.SetInt("zg1",a);
						GameObject.Find("main").SendMessage("StopSlow",0.05f);
			if (_sc.isTip6){
				_sc.FinishTip5();
			}
						Destroy(gameObject);
					}
				}
		//进入可攻击距离
		if (isShow&&isAttack&&!isDead){
		hurtTime-=5*Time.deltaTime;
		//当进入攻击的最佳时间点
				if (hurtTime<0){
						//攻击函数
						Invoke("HurtD",0.25f);
						isAttack=false;
					if (isSound){
						if (_sc.isYinxiaoOn){
							ats.Play();
						}
						isSound=false;	
					}	
					}
		}		
		//tap提示
		if (!isTapShow&&dis<32){
			if (!gameObject.collider.enabled){
								gameObject.collider.enabled=true;
		}
			tapHuan.renderer.enabled=true;
			iTween.ShakePosition(tapHuan,new Vector3(0.1f,0.1f,0),2);
			isTapShow=true;
		}
		// Within 2 units tapping is switched off again and the hint hidden.
		if (dis<2&&gameObject.collider.enabled){
			gameObject.collider.enabled=false;
			tapHuan.renderer.enabled=false;
		}
		cd-=5*Time.deltaTime;
		//动画控制
		if (dis<7&&!isDead){
			//确定朝向
			if (daxia1.position.y>0){
				daguai_T.LookAt(daxia1);
			}
		// An untapped monster close by plays its attack animation. hurtTime only counts toward
		// HurtD while isShow holds.
		if (!isAttack && !isShow) {
				gw3.animation.Play("attack");
				isAttack=true;
				hurtTime=0.25f;
			}	

			}
		}
							updateTime=4;
		}
	}	

		void Cut(){
				if (!isShow&&_sc.isYinxiaoOn){
					GameObject.Find("jias").GetComponent<AudioSource>().Play();
				}

		}
		void Cut2(int jt){
		if (!isDead){
		if (_sc.isYinxiaoOn){
			hitta.Play();
			}
			// cutD alternates between left and right slash effects, and only the right one adds
			// the dflare burst.
			switch(cutD){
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
				bloodN-=jt;
				SetBlood(bloodN);
				// Death is flagged here. The reward, counter and StopSlow follow in Update once dt
				// runs out.
				if (bloodN<1){
				if (isShow){
						shang.SendMessage("StopRefresh");
					}
					isDead=true;
					Instantiate(Resources.Load("hun3"),transform.position,Quaternion.identity);
				}
			}
		}

void PoJia(){
	Quaternion qua=Quaternion.identity;
qua.eulerAngles=new Vector3(90,0,0);
	Instantiate (Resources.Load("pojia"),new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z),qua);
	if (_sc.isYinxiaoOn){
			GameObject.Find("pojias").GetComponent<AudioSource>().Play();
		}
	gw3.animation.Play("hurt");
	gw3.animation.PlayQueued("attack");
}
		//砍
		
		void BoCut(){
		}
		//烧
		void Burn(){
		}
		//炸
		void BlowUp(float bt){
		}
		//比例等级方程
		int GetJian(){
			// Per-cut damage is the player's attack truncated to an int: 37.8 gives 37.
			int j=(int)(_sc.xxx_att);
			return j;
		}
		// 不在视频列表中则销毁
		void OnBecameInvisible(){
			Destroy(gameObject);
		}
		void SCut(){
			int j=jian;
			//jiancheck
			if (jianT==3){
				if (Random.Range(0,9)>5){
					xxx.SendMessage("Baoji",_sc.xxx_att*1.2f);
					// A critical cut scales the base damage: 50 becomes 60 with 1.2.
					j=(int)(jian*1.2f);
				}
			}else if (jianT==11){
				if (Random.Range(0,9)>5){
					xxx.SendMessage("Baoji",_sc.xxx_att*1.5f);
					j=(int)(jian*1.5f);
				}
			}else if (jianT==7){
				// For jianT 7 the bonus rises as the player's health fraction falls, from 0 at
				// full health to 150 at none.
				j=jian+(int)((1-_dx.blood/_dx.bloodLimit)*150);
			}

			// The die animation is chosen before Cut2 subtracts, so it starts on the killing cut
			// itself.
			if (bloodN<=j){
				gw3.animation.Play("die");
			}else{
				gw3.animation.Play("hurt");
				gw3.animation.PlayQueued("attack");
			}
			Cut2(j);
			cd=0.05f;
			// Each hit delays a pending strike to at least 0.4 on the hurtTime timer.
			if (hurtTime<0.4f){
				hurtTime=0.4f;
			}
		}
		void Attack(){
			gw3.animation.Play("attack");
			// Arms a short 0.1 timer. Update turns it into HurtD only while isAttack is still set.
			hurtTime=0.1f;
		}	
		void HurtD(){
			xxx.SendMessage("Hurt",dam);
		}
}
