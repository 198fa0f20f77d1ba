/*
 * Drives a ranged monster. It keeps its models hidden until showcd runs out, then every fifth
 * frame measures its z distance to the camera rig and removes itself once it falls behind. Within
 * 60 units it repeats an attack cycle that ends in Shoot spawning a feibiao projectile. Contact
 * with layer 10 or 14, or a BoCut or BlowUp message, marks it dead. After a short delay it pays
 * score, experience and a combo to daxia_main, spawns a hun1 pickup and destroys itself.
 */
using UnityEngine;
//怪物类
public class guai2 : MonoBehaviour {
	public float lifeTime=10;
	private Transform daxia1;
		private float movespeed=0.4f;
		private float cd;
		private bool isDead=false;
		private float dis;
		private float dt=0.3f;
		private float shootCD;
		private AudioSource hitta;
		private GameObject xxx;
		/// <summary>
		/// Update skips frames: the counter starts at 5 and is reset to 4, so the main block runs
		/// once every fifth frame, and its timers multiply deltaTime by 5 to cover the skipped
		/// frames.
		/// </summary>
		private int updateTime=5;
		private bool isAttack;
		private float aTime;
		private GameObject biaoT;
	private GameObject gw5;
	private GameObject dun;
	private int jianT;
	public float showcd=0.4f;
	private float exp;
	private float score;
	private SceneControl _sc;
		void Start () {
		daxia1=GameObject.Find("Cameras").transform;
			_sc=GameObject.Find("main").GetComponent<SceneControl>();
			hitta=GameObject.Find("hitta").GetComponent<AudioSource>();
			xxx=GameObject.Find("daxia_main");
			if (daxia1.position.y>0){
				transform.LookAt(daxia1);
			}
			biaoT=transform.Find("joint33/joint1/joint2/joint3/joint12/joint13/joint14/feibiao_m2").gameObject;
			dun=transform.Find("joint33/joint1/joint2/joint3/joint20/joint21/joint22/dun").gameObject;
				gw5=transform.FindChild("gw5_m").gameObject;
			gw5.renderer.enabled=false;
			biaoT.renderer.enabled=false;
			dun.renderer.enabled=false;
			jianT=PlayerPrefs.GetInt("jianType");
			exp=30;
			score=300;
			// With SceneCount 10 the factor is 2, giving 60 exp and 600 score.
			exp=exp*(1+0.5f*(_sc.SceneCount/5));
			score=score*(1+0.5f*(_sc.SceneCount/5));
		}

		void Update () {
			updateTime--;
			// showcd stops just below -0.2, so it stays negative for good once the monster has
			// appeared.
			if (showcd>-0.2f){
				showcd-=Time.deltaTime;
			}
			// The gw5 renderer doubles as a flag, so the three models are switched on only once.
			if (showcd<0&&!gw5.renderer.enabled){
				gw5.renderer.enabled=true;
				biaoT.renderer.enabled=true;
				dun.renderer.enabled=true;
			}

			if (updateTime<0){
		dis=transform.position.z-daxia1.transform.position.z;
		// Once the monster is more than 12 units behind the camera rig on z, nothing can reach it
		// anymore.
		if (dis < -12) {
			Destroy (gameObject);
		}
		if (!_sc.isGameSus&&dis<60&&showcd<0){
		shootCD-=5*Time.deltaTime;
		// shootCD starts at 0, so the first attack starts as soon as the monster is in range.
		// Setting it to 10 gives roughly ten seconds between throws.
		if (shootCD<0&&!isAttack&&!isDead){
			animation.Play("attack");
			isAttack=true;
			aTime=1;
			shootCD=10;
		}

				if (isAttack&&!isDead){
					aTime-=5*Time.deltaTime;
					// aTime of 1 lets the attack animation run about a second before the
					// projectile appears.
					if (aTime<0){
						Shoot ();

					}
				}
				if (isDead){
					dt-=5*Time.deltaTime;
					if (dt<0){
						xxx.SendMessage("AddScore",score);
						xxx.SendMessage("AddExp",exp);
						xxx.SendMessage("AddCombo");
						// xg3 is a lifetime kill counter kept in PlayerPrefs.
						int xg3=PlayerPrefs.GetInt("xg3");
						xg3+=1;
						PlayerPrefs.SetInt("xg3",xg3);
						Instantiate(Resources.Load("hun1"),new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z),Quaternion.identity);
						Destroy(gameObject);
					}
				}
				cd-=5*Time.deltaTime;
				if (daxia1.position.y>0){
					transform.LookAt(daxia1);
				}
		}
							updateTime=4;
			}
		}
		// 避免攻击两次
		void OnTriggerEnter(Collider collision){
			// cd starts at 0 and only drops below zero inside Update's active block. After a hit
			// it is set to 1, so further trigger contacts within about a second are ignored.
			if (collision.gameObject.layer==10&&cd<0){
				Cut();
				cd=1;
			}
			if (collision.gameObject.layer==14&&cd<0){
				Burn();
				cd=1;
			}
		}
		//死亡函数
		//砍
		void Cut2(){
			if (_sc.isYinxiaoOn){
				hitta.Play();
			}
			Vector3 p2=new Vector3(transform.localPosition.x-1f,transform.localPosition.y+2f,transform.localPosition.z);
			Quaternion q2=Quaternion.identity;
			q2.eulerAngles=new Vector3(0,0,225);
			Instantiate(Resources.Load("jianqi"),p2,q2);
			Instantiate(Resources.Load("blooding"),transform.localPosition+new Vector3(0,0,0),Quaternion.identity);
			
			Instantiate(Resources.Load("sflare"),new Vector3(transform.position.x,transform.position.y+1f,transform.position.z-0.5f),Quaternion.identity);
			isDead=true;
			animation.Play("die");
		}

		void BoCut(){
			Cut2();
		}
		void Cut(){
			//jiancheck
			if (jianT==3){
				// The int overload of Random.Range returns 0 to 8, so 6, 7 or 8 win: three chances
				// in nine.
				if (Random.Range(0,9)>5){
					xxx.SendMessage("Baoji",_sc.xxx_att*1.2f);
				}
			}else if (jianT==11){
				if (Random.Range(0,9)>5){
					xxx.SendMessage("Baoji",_sc.xxx_att*1.5f);
				}
			}
			Cut2();
			
		}
		//烧
		void Burn(){
			Instantiate(Resources.Load("burn"),transform.localPosition,Quaternion.identity);
			if (_sc.isYinxiaoOn){
				GameObject.Find("burns").GetComponent<AudioSource>().Play();
			}
			// Burning kills without playing the die animation. The reward then follows through
			// Update's isDead branch.
			isDead=true;
		}
		//炸
		void BlowUp(float bt){
			// Lifts the monster 2.5 units over 0.3 seconds as it dies.
			iTween.MoveBy(gameObject,new Vector3(0,2.5f,0),0.3f);
			isDead=true;
			animation.Play("die");
			if (_sc.isYinxiaoOn){
				GameObject.Find("guaizafeis").GetComponent<AudioSource>().Play();
			}
		}
	void Shoot(){
			Instantiate(Resources.Load("feibiao"),biaoT.transform.position,Quaternion.identity);
			isAttack=false;
			// Returns to the run loop once the attack animation finishes.
			animation.PlayQueued("run");
		}
		// 不在视频列表中则销毁
		void OnBecameInvisible(){
			Destroy(gameObject);
		}
}
