/*
 * Runs a boss enemy. Start caches scene objects and scales health, exp and score by the scene
 * count. Update runs only every fifth frame; it picks an attack, plays its wind-up and spawns the
 * damage object later through Invoke. After a counted run of random attacks, a fire attack leaves
 * the boss weak and tappable. Tapping it spawns a bossShangkou child that runs a slow-motion cut
 * phase and calls back SCut and SlowEnd. Cut and BlowUp subtract damage, switch to a faster second
 * phase below half health and start death, and Update then pays rewards and destroys the boss.
 */
using UnityEngine;

public class boss : MonoBehaviour {
	
	
    Transform daxia1;
    /// <summary>
    /// Death countdown. Start overwrites it to 0.2; once isDead is set, Update lowers it by
    /// 5*deltaTime on each throttled pass before rewarding and destroying the boss.
    /// </summary>
    float dt = 0.42f;
    float cd;
    bool isDead;
    float dis; //大夏与怪物的距离
    /// <summary>
    /// True while a tap-triggered cut phase is running. It blocks a second press, holds the attack
    /// timer and drives PoJia; SlowEnd2 clears it.
    /// </summary>
    bool isShow;
    bool isAttack;
    float hurtTime;//我方伤害出现时间
    /// <summary>
    /// Frame throttle: Update runs its body only when this drops below zero, which takes five
    /// frames from 4, and then resets it to 4.
    /// </summary>
    int updateTime = 4;//update间隔
    int cutNum;
    float bloodN;//怪物血量
    /// <summary>
    /// Start scales this and copies it into bloodN. The bar shows bloodN/bloodLimit, and the second
    /// phase starts below half of it.
    /// </summary>
    float bloodLimit = 2000f;
    public Texture texture1;
    public Texture texture2;
    AudioSource hitta;
    AudioSource ats;
    GameObject xxx;
    /// <summary>
    /// Base hit damage, read once in Start through GetJian and never reassigned afterwards.
    /// </summary>
    int jian;
    GameObject deadS;
    /// <summary>
    /// Spawn points and rotations for the two alternating slash effects in Cut, computed once in
    /// Start from the starting local position.
    /// </summary>
    Vector3 jianqiP1;
    Vector3 jianqiP2;
    Quaternion jianqiD1 = Quaternion.identity;
    Quaternion jianqiD2 = Quaternion.identity;
    bool isSound = true;
    /// <summary>
    /// Selects which slash effect Cut shows next; it toggles between 0 and 1 on each cut.
    /// </summary>
    int cutD;
    GameObject bossM;
    GameObject bossMM;
    CC_RadialBlur crb;
    GameObject shang;
	/// <summary>
	/// During a cut phase fcTime counts down once, then PoJia fires and isFc blocks repeats until
	/// SlowEnd2 resets both.
	/// </summary>
	bool isFc;
	float fcTime = 0.05f;
    /// <summary>
    /// True while the weak-state tap ring is shown; like isShow, it holds the attack timer.
    /// </summary>
    bool isTapShow;
    GameObject _heixian;
	GameObject tapHuan;
    knife _kf;
	public int type;
	float attackDis;
	/// <summary>
	/// Time left before the next attack. It starts at 1 and is reset after each attack to 5, or to
	/// 2.5 in the second phase.
	/// </summary>
	float attCD = 1f;
	bool isHurtSend;
	SceneControl _sc;
	/// <summary>
	/// Counts attacks since the last fire attack; when it equals TotalAttCount, the next attack is
	/// forced to type 2.
	/// </summary>
	int attCount;
	/// <summary>
	/// Types 0 and 1 are picked at random and spawn a projectile after the wind-up; type 2 is the
	/// fire attack followed by the weak state.
	/// </summary>
	int attTyp;
	int TotalAttCount;
	Object henBoOb;
	Object zhongBoOb;
	Object bossHuoOb;
	/// <summary>
	/// Rotation for spawned attack objects, turned 180 degrees about y in Start.
	/// </summary>
	Quaternion boQ = Quaternion.identity;
	GameObject bossHuo;
	daxia _dx;
	/// <summary>
	/// Player x minus _dx.dx_x, stored when a type 0 attack begins and read again when its delayed
	/// Bo2 method fires.
	/// </summary>
	float bx;
	GameObject bossT;
	GameObject mainM;
	/// <summary>
	/// Set once, when health first drops below half, and marks the faster second phase.
	/// </summary>
	bool isTurn;
	/// <summary>
	/// Wind-up delay between an attack clip starting and its projectile being spawned; it becomes
	/// 0.4 in the second phase.
	/// </summary>
	float qianYao = 0.8f;
	GameObject jianQiao;
	Bar BossBar;
	
	float exp;
	float score;
	/// <summary>
	/// Weapon type from PlayerPrefs key jianType; it selects the damage bonus in BlowUp, SCut and
	/// BoCut.
	/// </summary>
	int jianT;
	
	GameObject guangyun;
	
	
    void Start(){
		// Child objects are found by fixed hierarchy paths, so renamed children make these lookups
		// return null.
		guangyun = transform.FindChild("guangyun").gameObject;
		guangyun.SetActive(false);
		jianT = PlayerPrefs.GetInt("jianType");
		
        bossM = transform.FindChild("gw12_act").gameObject;
        bossMM = transform.FindChild("gw12_act/gw12_m").gameObject;
		
        bossMM.renderer.material.mainTexture = texture1;
        daxia1 = GameObject.Find("xxx").transform;
        _sc = GameObject.Find("main").GetComponent<SceneControl>();
		mainM = GameObject.Find("main");
		
		hitta = GameObject.Find("hitta").GetComponent<AudioSource>();
        xxx = GameObject.Find("daxia_main");
		jianQiao = transform.FindChild("gw12_act/gw12_j/joint1/joint13/joint14/joint19/joint20/joint21/jianqiao").gameObject;
		bossT = transform.FindChild("bossT").gameObject;
		_dx = xxx.GetComponent<daxia>();
		
		// die plays at double speed; the attack clips start at normal speed and are doubled when
		// the second phase begins.
		bossM.animation["die"].speed = 2f;
		bossM.animation["zuokan"].speed = 1f;
		bossM.animation["youkan"].speed = 1f;
		bossM.animation["zhongkan"].speed = 1f;
		bossM.animation["henkan"].speed = 1f;
		bossM.animation["penhuo"].speed = 1f;
		
        deadS = GameObject.Find("g1deads");
        ats = GameObject.Find("gattacks").GetComponent<AudioSource>();
		
		bossHuo = transform.FindChild("gw12_act/gw12_j/joint1/joint13/joint14/joint15/joint16/bossHuo").gameObject;
        jianqiP1 = new Vector3(transform.localPosition.x - 0.8f, transform.localPosition.y + 3f, transform.localPosition.z - 0.4f);
        jianqiD1.eulerAngles = new Vector3(0, 0, 225);
        jianqiP2 = new Vector3(transform.localPosition.x + 1f, transform.localPosition.y + 3f, transform.localPosition.z - 0.4f);
        jianqiD2.eulerAngles = new Vector3(0, 0, 135);
        jian = GetJian();
        tapHuan = transform.FindChild("taphuan").gameObject;
        tapHuan.renderer.enabled = false;
        _heixian = GameObject.Find("heixian");
        crb = GameObject.Find("GameCamera").GetComponent<CC_RadialBlur>();
        dt = 0.2f;
        _kf = GameObject.Find("Knife").GetComponent<knife>();
		
		boQ.eulerAngles = new Vector3(0, 180, 0);
		henBoOb = Resources.Load("bossBo");
		zhongBoOb = Resources.Load("bossBo2");
		bossHuoOb = Resources.Load("bossHuo");
		// Random.Range with int bounds excludes the maximum, so the first cycle has 3 or 4 random
		// attacks before the fire attack.
		TotalAttCount = Random.Range(3, 5);
		NGUITools.SetActive(bossHuo, false);
		bossM.animation.Play("show");
		// Makes the jianQiao glow fully transparent; attacks tint it, and the projectile methods
		// fade it back to zero alpha.
		jianQiao.renderer.material.SetColor ("_TintColor", new Color(1f, 1f, 1f, 0f));
		BossBar = GameObject.Find("BossBloodBar").GetComponent<Bar>();
		BossBar.SetLength(1f);
		exp = 1000f;
		score = 10000f;
		// Example: with SceneCount 6 the factor is 1 + 0.5*1 = 1.5, giving exp 1500, score 15000
		// and bloodLimit 3000.
		exp = exp*(1 + (0.5f*((_sc.SceneCount - 1)/5)));
		score = score*(1f + (0.5f*((_sc.SceneCount - 1)/5)));
		bloodLimit = bloodLimit*(1f + (0.5f*((_sc.SceneCount - 1)/5)));
		bloodN = bloodLimit;
    }



    void OnPress(bool isPress){//被点中
        if(isPress){
            bool a = xxx.GetComponent<daxia>().isDead;
            // Presses are ignored while _sc.isGameSus is set or the player is dead.
            if(!_sc.isGameSus&&!a){
                if(!isShow){
					 // Detaches from main for the cut phase; SlowEnd2 reparents the boss to main
					 // afterwards.
					 transform.parent = null;
                    _kf.isChong = true;
                    xxx.SendMessage("ChongOn");//发送冲刺按键
                    Quaternion q = Quaternion.identity;
                    q.eulerAngles = new Vector3(18, 0, 0);
                    // The spawned bossShangkou is made a child so it can reach this boss through
                    // transform.parent for SCut and SlowEnd.
                    shang = Instantiate(Resources.Load("bossShangkou"),new Vector3(transform.position.x,
                                                                                   3.7f,transform.position.z - 2.5f),q)as GameObject;
                    shang.transform.parent = gameObject.transform;
                    isShow = true;
                    GameObject.Find("main").SendMessage("SlowMotion",transform);
                    // TapOff disables this collider against further presses, and the bossT
                    // collider stays off until SlowEnd2 re-enables it.
                    TapOff();
					bossT.collider.enabled = false;
					
					transform.Translate(0f, 0f, 1f);
					
                }
            }
        }
    }
    /// <summary>
    /// Sent by bossShangkou when its timer runs out; it waits 0.3 s before SlowEnd2 restores the
    /// boss.
    /// </summary>
    void SlowEnd(){
		Invoke("SlowEnd2", 0.3f);
    }
	void SlowEnd2(){
		transform.parent = mainM.transform;
		// Slides 14 units along local z over 1.2 s, after which SlowC snaps the boss to local
		// (_dx.dx_x, 0, 14). The lines after this re-arm the bossT collider, isShow and the PoJia
		// timer for the next cut phase.
		iTween.MoveBy(gameObject, iTween.Hash("x",0,"y",0,"z",14f,"time",1.2f,"islocal",true,"oncomplete","SlowC"));
		bossT.collider.enabled = true;
		isShow = false;
		fcTime = 0.05f;
		isFc = false;
	}
	void SlowC(){
		transform.localPosition = new Vector3(_dx.dx_x, 0f, 14f);
	}
    // Update is called once per frame
	

    void Update(){
        if(!_sc.isGameSus){
            updateTime --;
            // The body runs once every five frames, so timers here subtract 5*deltaTime to keep
            // roughly to real seconds.
            if(updateTime < 0){
                // The attack timer holds while the tap ring is up or a cut phase is running.
                if(!isTapShow&&!isShow){ 
                    attCD -= 5*Time.deltaTime;
                }
                if(attCD < 0){
					// attCount is set to 0 here and incremented after the switch, so the next
					// cycle starts at 1. With a new TotalAttCount of 5, random attacks run at
					// counts 1 to 4 before the next fire attack.
					if(attCount == TotalAttCount){
						attTyp = 2;
						attCount = 0;
						TotalAttCount = Random.Range(4, 7);
					}
					else{
                    	// Random.Range(0, 2) gives 0 or 1.
                    	attTyp = Random.Range(0, 2);
					}
                    switch(attTyp) {
						case 0 ://用冲击
						// Type 0 aims at the player: a bx smaller than 2 in size picks the middle
						// swing, a negative bx the left, otherwise the right. Example: bx = -3.5
						// picks zuokan and Bo2l.
						jianQiao.renderer.material.SetColor ("_TintColor", new Color(0.156f, 0.82f, 1f, 0.5f));
						bx = xxx.transform.localPosition.x - _dx.dx_x;
						int gg;
						if(Mathf.Abs(bx) < 2f){
							gg = 2;
						}
						else if(bx < 0){
							gg = 0;
						}
						else{
							gg = 1;
						}
						switch(gg){
							case 0:
							bossM.animation.Play("zuokan");
							bossM.animation.PlayQueued("run");
							GameObject sb = Instantiate(Resources.Load("boshan"), transform.position + new Vector3(0f, 3f, 0f), Quaternion.identity)as GameObject;
							sb.transform.parent = transform;
							// The projectile itself is spawned later by Invoke, after the qianYao
							// wind-up.
							Invoke("Bo2l", qianYao);
							break;
							case 1:
							bossM.animation.Play("youkan");
							bossM.animation.PlayQueued("run");
							GameObject sbm = Instantiate(Resources.Load("boshan"), transform.position + new Vector3(0f, 3f, 0f), Quaternion.identity)as GameObject;
							sbm.transform.parent = transform;
							Invoke("Bo2r", qianYao);
							break;
							case 2:
							bossM.animation.Play("zhongkan");
							bossM.animation.PlayQueued("run");
							GameObject sbd = Instantiate(Resources.Load("boshan"), transform.position + new Vector3(0f, 3f, 0f), Quaternion.identity)as GameObject;
							sbd.transform.parent = transform;
							Invoke("Bo2m", qianYao);
							break;
						}
						break;
						case 1 :
						// Type 1 tints jianQiao orange and fires Bo1 after the wind-up.
						jianQiao.renderer.material.SetColor ("_TintColor", new Color(1f, 0.56f, 0.156f, 0.5f));
						bossM.animation.Play("henkan");
						bossM.animation.PlayQueued("run");
						GameObject sbb = Instantiate(Resources.Load("boshan"), transform.position + new Vector3(0f, 3f, 0f), Quaternion.identity)as GameObject;
							sbb.transform.parent = transform;
						Invoke("Bo1", qianYao);
						break;
						case 2 :
						bossM.animation.Play("penhuo");
						bossM.animation.PlayQueued("run");
						// Fire attack: shows the bossHuo child, launches the fire object after the
						// wind-up, and leaves the boss weak and tappable 2 s later through Weak.
						NGUITools.SetActive(bossHuo, true);
						Invoke("Huo", qianYao);
						Invoke("Weak", 2f);
						break;
                    }
					
					// The cooldown is set after the switch, so the wind-up and delayed spawns play
					// out while it counts down again.
					if(isTurn){
						attCD = 2.5f;
					}
					else{
						attCD = 5f;
					}
					attCount ++;
                }
                
                if(!_sc.isGameSus){
                    // PoJia fires once per cut phase, after fcTime runs out.
                    if(isShow&&!isFc){
                        fcTime -= Time.deltaTime;
                        if(fcTime < 0){
                            PoJia();
                            isFc = true;
                        }
                    }
                    // After death the boss lingers for about 0.2 s. It then grants score, exp and
                    // a combo, notifies main, turns the blur off and increments PlayerPrefs key
                    // boss1.
                    if(isDead){
                        dt -= 5*Time.deltaTime;
                        if(dt < 0){
                            xxx.SendMessage("AddScore",score);
                            xxx.SendMessage("AddExp", exp);
                            xxx.SendMessage("AddCombo");//增加连击
                            mainM.SendMessage("BossKilled");
                            crb.enabled = false;
                            int core = PlayerPrefs.GetInt("boss1");
                            core++;
                            PlayerPrefs.SetInt("boss1", core);
                            Destroy(gameObject);
                        }
                    }
                    cd -= 5*Time.deltaTime;
                }
                updateTime = 4;
            }
        }
    }
	void BlowUp(float bt){//爆炸伤害
		// Damage starts from jian: jianT 6 adds 20 percent and jianT 7 adds (1 -
		// _dx.blood/_dx.bloodLimit)*150, both truncated to int. bt 2 then triples it, bt 1 doubles
		// it and any other value leaves it. Example: jian 100, jianT 6 and bt 2 give 120*3 = 360.
		int j = jian, haha;
		if(jianT == 6){
			j =(int)(jian*1.2f);
		}
		else if(jianT == 7){
			j = jian +(int)((1 - _dx.blood/_dx.bloodLimit)*150f);
		}
		if(bt == 2){
			haha = j*3;
		}
		else if(bt == 1){
			haha = j*2;
		}
		else{
			haha = j;
		}
		
        // Hits after death are ignored.
        if(!isDead){
			if(_sc.isYinxiaoOn){
				GameObject.Find("guaizafeis").GetComponent<AudioSource>().Play();
			}
            bossMM.renderer.material.color = new Color(1f, 1f, 1f,1f);
            iTween.ColorFrom(bossMM, new Color(0.863f, 0.508f, 0.508f, 1f), 0.3f);
            // The die clip is chosen before subtracting, when this hit brings bloodN to zero or
            // below. Otherwise hurt plays only if run is playing, and run is queued after it.
            if(bloodN <= haha){
                bossM.animation.Play("die");
            }else{
                if(bossM.animation.IsPlaying("run")){
                    bossM.animation.Play("hurt");
                    bossM.animation.PlayQueued("run");
                }
            }
            bloodN -= haha;
            xxx.SendMessage("AddCombo");
			BossBar.SetLength(bloodN/bloodLimit);
			// The first drop below half of bloodLimit (under 1000 of 2000, for example) starts the
			// second phase: texture2, doubled attack clip speed, qianYao 0.4 and, through isTurn,
			// a 2.5 s attack cooldown.
			if(bloodN < bloodLimit/2f&&!isTurn){
			 	bossMM.renderer.material.mainTexture = texture2;
				bossM.animation["zuokan"].speed = 2f;
				bossM.animation["youkan"].speed = 2f;
				bossM.animation["zhongkan"].speed = 2f;
				bossM.animation["henkan"].speed = 2f;
				bossM.animation["penhuo"].speed = 2f;
				qianYao = 0.4f;
				guangyun.SetActive(true);
				isTurn = true;
			}
			
			
			Debug.Log("daguaiblood=" + bloodN);
            // Death is flagged below 1, not at 0. An active bossShangkou is told to stop
            // re-arming, and StopSlow gets a random 0.52 to 0.64, since Random.Range(52, 65)
            // yields 52 to 64.
            if(bloodN < 1f){
                if(isShow){
                    shang.SendMessage("StopRefresh");
                }
				guangyun.SetActive(false);
                isDead = true;
                crb.enabled = true;
                mainM.SendMessage("StopSlow", Random.Range(52,65)/100f);
                StartCoroutine(ShakeCamera.ShakePo(GameObject.Find("GameCamera"),
                                                  new Vector3(0.1f, 0.1f, 0), 0.2f));//震动效果
                Instantiate(Resources.Load("hun6"),transform.position,Quaternion.identity);//吸魂效果
			}
        }
    }
	/// <summary>
	/// Invoked 2 s after a fire attack; it plays the xutuo clips and opens the tap window.
	/// </summary>
	void Weak(){
		bossM.animation.Play("xutuo1");
		bossM.animation.PlayQueued("xutuo2");
		ShowTap();
	}
	/// <summary>
	/// Spawns henBoOb at the boss position with boQ and fades jianQiao back to zero alpha.
	/// </summary>
	void  Bo1(){
		if(_sc.isYinxiaoOn){
			GameObject.Find("bossBos1").GetComponent<AudioSource>().Play();
		}
		Instantiate(henBoOb, transform.position + new Vector3(0f, 0f, 0f),boQ);
		jianQiao.renderer.material.SetColor("_TintColor", new Color(1f, 0.56f, 0.156f, 0f));
	}
	void Bo2m(){
		if(_sc.isYinxiaoOn){
			GameObject.Find("bossBos2").GetComponent<AudioSource>().Play();
		}
		// Clamps the stored bx to at most 3 units either side: bx = -4.5 becomes -3, so the wave
		// spawns at most 3 units from the boss on x.
		if(Mathf.Abs(bx) > 3f){
			bx = 3f*bx/Mathf.Abs(bx);
		}
		Instantiate(zhongBoOb, transform.position + new Vector3(bx, 0f, 0f),boQ);
		jianQiao.renderer.material.SetColor("_TintColor", new Color(1f, 0.56f, 0.156f, 0f));
	}
	void Bo2l(){
		if(_sc.isYinxiaoOn){
			GameObject.Find("bossBos2").GetComponent<AudioSource>().Play();
		}
		// Same clamp and spawn as Bo2m, used by the left swing.
		if(Mathf.Abs(bx) > 3f){
			bx = 3f*bx/Mathf.Abs(bx);
		}
		Instantiate(zhongBoOb, transform.position + new Vector3(bx, 0f, 0f),boQ);
		jianQiao.renderer.material.SetColor("_TintColor", new Color(1f, 0.56f, 0.156f, 0f));
	}
	void Bo2r(){
		if(_sc.isYinxiaoOn){
			GameObject.Find("bossBos2").GetComponent<AudioSource>().Play();
		}
		// Same clamp and spawn as Bo2m, used by the right swing.
		if(Mathf.Abs(bx) > 3f){
			bx = 3f*bx/Mathf.Abs(bx);
		}
		Instantiate(zhongBoOb, transform.position + new Vector3(bx, 0f, 0f),boQ);
		jianQiao.renderer.material.SetColor("_TintColor", new Color(1f, 0.56f, 0.156f, 0f));
	}
	/// <summary>
	/// Spawns bossHuoOb where the bossHuo child sits, then hides the child that the fire attack
	/// showed.
	/// </summary>
	void Huo(){
		if(_sc.isYinxiaoOn){
			GameObject.Find("bossBos3").GetComponent<AudioSource>().Play();
		}
		Instantiate(bossHuoOb, bossHuo.transform.position, boQ);
		NGUITools.SetActive(bossHuo, false);
	}
    /// <summary>
    /// Shared damage path for cut hits; jt already holds the final damage computed by SCut or
    /// BoCut.
    /// </summary>
    void Cut(int jt){//砍
        if(!isDead){
            if(_sc.isYinxiaoOn){
                hitta.Play();
            }
            // Alternates between two slash effects; the second one also adds a dflare.
            switch(cutD){
                case 0:
                Instantiate(Resources.Load("jianqi2"),jianqiP1,jianqiD1);
                Instantiate(Resources.Load("blooding"),new Vector3(transform.position.x,
                                                                     transform.position.y + 1.2f, transform.position.z - 0.5f),Quaternion.identity);
                cutD = 1;
                break;
                case 1: 
                Instantiate(Resources.Load("jianqi2"),jianqiP2,jianqiD2);
                Instantiate(Resources.Load("blooding"),new Vector3(transform.position.x,
                                                                     transform.position.y + 1.2f, transform.position.z - 0.5f),Quaternion.identity);
                Instantiate(Resources.Load("dflare"),new Vector3(transform.position.x,
                                                                     transform.position.y + 1.2f, transform.position.z - 0.5f),Quaternion.identity);
                cutD = 0;
                break;
            }
            bossMM.renderer.material.color = new Color(1f, 1f, 1f,1f);
            iTween.ColorFrom(bossMM, new Color(0.863f, 0.508f, 0.508f, 1f), 0.3f);
            if(bloodN <= jt){
                bossM.animation.Play("die");
            }else{
                if(bossM.animation.IsPlaying("run")){
                    bossM.animation.Play("hurt");
                    bossM.animation.PlayQueued("run");
                }
            }
            bloodN -= jt;
            xxx.SendMessage("AddCombo");
			BossBar.SetLength(bloodN/bloodLimit);
			// Same second-phase switch as in BlowUp, plus the bossTurns sound.
			if(bloodN < bloodLimit/2f&&!isTurn){
			 	bossMM.renderer.material.mainTexture = texture2;
				bossM.animation["zuokan"].speed = 2f;
				bossM.animation["youkan"].speed = 2f;
				bossM.animation["zhongkan"].speed = 2f;
				bossM.animation["henkan"].speed = 2f;
				bossM.animation["penhuo"].speed = 2f;
				qianYao = 0.4f;
				if(_sc.isYinxiaoOn){
					GameObject.Find("bossTurns").GetComponent<AudioSource>().Play();
				}
				guangyun.SetActive(true);
				isTurn = true;
			}
			Debug.Log("daguaiblood=" + bloodN);
            // Same death start as in BlowUp, plus the bossDies sound.
            if(bloodN < 1f){
                if(isShow){
                    shang.SendMessage("StopRefresh");
                }
				guangyun.SetActive(false);
                isDead = true;
				if(_sc.isYinxiaoOn){
					GameObject.Find("bossDies").GetComponent<AudioSource>().Play();
				}
                crb.enabled = true;
                mainM.SendMessage("StopSlow", Random.Range(52,65)/100f);
                StartCoroutine(ShakeCamera.ShakePo(GameObject.Find("GameCamera"),
                                                  new Vector3(0.1f, 0.1f, 0), 0.2f));//震动效果
                Instantiate(Resources.Load("hun6"),transform.position,Quaternion.identity);//吸魂效果
            }
        }
    }
    /// <summary>
    /// Truncates _sc.xxx_att to int.
    /// </summary>
    int GetJian(){//伤害值
		int jl = (int)_sc.xxx_att;
        return jl;
    }
	
	
	/// <summary>
	/// Effect shown once early in each cut phase, with a hurt reaction that queues back to run.
	/// </summary>
	void PoJia(){//破甲效果
		Quaternion q = Quaternion.identity;
		q.eulerAngles = new Vector3(90,0,0);
		Instantiate(Resources.Load("pojia"), new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), q);
		if(_sc.isYinxiaoOn){
			GameObject.Find("pojias").GetComponent<AudioSource>().Play();
		}
		bossM.animation.Play("hurt");
		bossM.animation.PlayQueued("run");
	}
	/// <summary>
	/// Sent by bossShangkou for each matching swipe. jianT 3 and 11 crit when Random.Range(0, 9)
	/// returns 6, 7 or 8 (a 3 in 9 chance), dealing 1.2x or 1.5x and reporting it through Baoji.
	/// jianT 6 and 7 get the same bonuses as in BlowUp.
	/// </summary>
	void SCut(){
		int haha = jian;
		if(jianT == 3){//急速刀
			if(Random.Range(0, 9) > 5){
				xxx.SendMessage("Baoji", _sc.xxx_att*1.2f);//触发暴击
				haha = (int)(jian*1.2f);
			}
		}
		else if(jianT == 11){
			if(Random.Range(0, 9) > 5){
				xxx.SendMessage("Baoji", _sc.xxx_att*1.5f);//触发暴击
				haha = (int)(jian*1.5f);
			}
		}
		else if(jianT == 6){//危机刀
			haha =(int)(jian*1.2f);
		}
		else if(jianT == 7){
			haha = jian +(int)((1 - _dx.blood/_dx.bloodLimit)*150f);
		}
		Cut(haha);
		cd = 0.05f;
	}
	/// <summary>
	/// Reached through bossT; it applies the jianT 6 and 7 bonuses but no crit roll.
	/// </summary>
	void BoCut(){
		int haha = jian;
		if(jianT == 6){
			haha =(int)(jian*1.2f);
		}
		else if(jianT == 7){
			haha = jian +(int)((1 - _dx.blood/_dx.bloodLimit)*150f);
		}
		Cut(haha);
	}
	/// <summary>
	/// Enables this object's collider so OnPress can fire, and shows the ring for 2.5 s while the
	/// attack timer is held.
	/// </summary>
	void ShowTap(){
		if(!collider.enabled){
			collider.enabled = true;
		}
		tapHuan.renderer.enabled = true;
		isTapShow = true;
		Invoke("TapTimeOver", 2.5f);
	}
	
	/// <summary>
	/// Closes the window if no press came, then returns to the run clip.
	/// </summary>
	void TapTimeOver(){
		if(isTapShow){
			TapOff();
		}
		bossM.animation.Play("run");
	}
	
	/// <summary>
	/// Clears isTapShow so the attack timer in Update resumes.
	/// </summary>
	void TapOff(){
		if(collider.enabled){
			collider.enabled = false;
		}
		tapHuan.renderer.enabled = false;
		isTapShow = false;
	}
}
