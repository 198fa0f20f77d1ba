/*
 * Runs the player character: Update reads input and ticks every timer, and the other methods
 * change health, mana, score and power-up state. Touch input, plus mouse and arrow keys in the
 * editor and the Windows player, becomes three actions: up and down swipes (jump, shan, and Bo or
 * a double jump while airborne), a tap that calls _kf.Attack1, and a hold that charges a jiqi
 * wave. blood and mana are measured against bloodLimit and manaLimit and copied to bloodBar and
 * manaBar after each change. cd and cd2 decide which swipe action may run. Each is...B flag waits
 * for its animation to finish before effects spawn and "run" is queued. StartG must run first,
 * because isGameSus starts true and only UpdateJian assigns blade, which Update reads.
 */
using UnityEngine;

public class daxia : MonoBehaviour {

	public float speed;
	private float last_z;
	private float last_y;
	/// <summary>
	/// Multiplier from GetArmor, 1 to 2 depending on the saved armorLevel.
	/// </summary>
	private float armor;
	
	private GameObject xxx;
	public bool isJumpUp;
	public bool isFall;
	public int combo;
	private bool isJumpDown;
	private bool isBo;
	private bool isCai;
	public bool isDead;
	private bool isplaydie;
	private bool isBandao;
	public bool isDoubleJump;
	public bool isWudi;
	private bool isChongCi;
	private bool isHurted;
	private bool isFullMana;
	private bool isdxShan;
	private bool isChong;
	/// <summary>
	/// Swipe cooldown in seconds, lowered every frame; a swipe action runs only while it is below
	/// zero, so the negative start lets the first swipe act at once.
	/// </summary>
	private float cd=-0.7f;
	/// <summary>
	/// Jump-phase timer: a jump sets it to 0.85; between 0.25 and 0.65 a second swipe becomes Bo or
	/// a double jump, just below 0.25 JumpDown plays, and -1 means idle.
	/// </summary>
	private float cd2=-1;
	private float dxshanTime;
	private float shanTime;
	private float ChongCi_time;
	/// <summary>
	/// Seconds of invulnerability left while isWudi is set; Hurt ignores damage during that time.
	/// </summary>
	public float wudiTime;
	private float fullmanaTime;
	public float score;
	public float exp;
	public float blood=100;
	private GameObject wudiFire;
	
	/// <summary>
	/// While true, Update does nothing; PauseG sets it and StartG or ResumeG clear it.
	/// </summary>
	public bool isGameSus=true;
	/// <summary>
	/// When set, the next StartG places the body above the ground and plays JumpDown; ResetG sets
	/// it again.
	/// </summary>
	private bool isFs=true;
	private float mana=100;
	public float golds;
	private Object luodiOb;
	private Object jiqiBoOb0;
	private Object jiqiBoOb1;
	private Object jiqiBoOb2;
	private Object baoguangOb;
	[SerializeField] private SceneControl _sc;
	[SerializeField] private UILabel gL;
	[SerializeField] private UILabel sL;
	[SerializeField] private UILabel comboL;
	[SerializeField] private Transform cameraT;
	[SerializeField] private Transform FollowT;
	
	[SerializeField] private UISprite hongPinS;
	[SerializeField] private UISprite noManaS;
	[SerializeField] private GameObject shanOb;

	private Vector3 temp_vel;
	private Animation xxxA;
	/// <summary>
	/// One-shot guard for the effect spawned by Fuhuo; ResetG and ReBorn re-arm it.
	/// </summary>
	private bool isFuhuo=true;
	/// <summary>
	/// Multipliers set by JianJineng from jianType; haomoLv scales every mana cost (5 per tap, 40
	/// per jiqi or Bo).
	/// </summary>
	private float expJia=1;
	private float goldJia=1;
	private float haomoLv=1;
	private Object boRe;
	private Object caiRe;
	private Object boShan;
	private Object caiShan;
	private Object fuhuoOb;
	private Object healOb;
	private Object manaingOb;
	private Object djGroundOb;
	private int count;

	[SerializeField] private Bar bloodBar;
	[SerializeField] private Bar manaBar;
	[SerializeField] private AudioSource bos;
	[SerializeField] private AudioSource cais;
	[SerializeField] private AudioSource shans;
	[SerializeField] private AudioSource jiqizhongs;
	[SerializeField] private AudioSource jiqiwans;
	private GameObject xxx_main;
	/// <summary>
	/// Each flag is set when its animation starts; Update then waits until the clip has been seen
	/// playing and has stopped before it finishes the action.
	/// </summary>
	private bool isBandaoB=false;
	private bool isJumpDownB=false;
	private bool isBoB=false;
	private bool isCaiB=false;
	/// <summary>
	/// Seconds before an active combo resets; AddCombo restores it to 10 on every hit from the
	/// third on.
	/// </summary>
	private float comboCD=10;
	private bool isTMove;
	private bool isMen;
	private bool isNomanasPlay=false;
	public bool isShan;

	private GameObject ComboB;

	/// <summary>
	/// Ground height and lateral position; dropping below dx_y kills, and effects and respawns are
	/// placed relative to these values.
	/// </summary>
	public float dx_y;
	public float dx_x;
	private bool isChangexy;
	/// <summary>
	/// z position past which Update copies the next ground values from _sc; set by ChangeXY.
	/// </summary>
	private float changZ;
	private Vector2 startP;
	private Vector2 secondP;
	private bool isGUp;
	private bool isGDown;
	private bool isGBegain;

	public bool isPressMenu=false;
	public bool isTapHold;
	private bool isPlayJiqi;
	private float holdTime;
	private int moveCount;
	/// <summary>
	/// Charge stage 0, 1 or 2, reached after 0.2, 0.8 and 1.4 s of holding; it picks which jiqiBo
	/// prefab the release spawns.
	/// </summary>
	private int jiqiState;
	private GameObject comboUI;
	private float shanbiTime;
	private GameObject jiqiDh;
	private GameObject jianGuang;
	private GameObject fangxiang;

	/// <summary>
	/// The visible jian object chosen by UpdateJian; its renderer is hidden while a charge is
	/// shown.
	/// </summary>
	private GameObject blade;
	[SerializeField] private knife _kf;
	[SerializeField] private Collider _bladeCl;

	private bool isDJLearned;
	private bool isJiqiLearned;
	private bool isBoLearned;
	private bool isHuiqiLearned;
	private bool isHuixueLearned;
	private bool isShanbiLearned;
	private bool isWudiLearned;
	/// <summary>
	/// Length of ChongCi and FullMana in seconds: 10, or 20 once jn_wudi is saved.
	/// </summary>
	private float bsTime;
	public float bloodLimit;
	public float manaLimit;

	/// <summary>
	/// Damage reduction stat: Hurt divides incoming damage by 1 + 0.02*Hero_ren.
	/// </summary>
	private float Hero_ren;

	/// <summary>
	/// Frame counter: the score label is rebuilt only after nine decrements, on every ninth frame.
	/// </summary>
	private int reSlCount=8;

	/// <summary>
	/// Fraction of _sc.xxx_att given back as blood on each AddExp.
	/// </summary>
	private float xixueLv=0;
	private bool isCombo;
	private bool isLjHuixue;
	
	[SerializeField] private MenuControl _mc;
	/// <summary>
	/// Accumulates frame time until one second has passed, then regeneration is applied.
	/// </summary>
	private float huifuTime;
	
	[SerializeField] private Texture dg_red;
	[SerializeField] private Texture dg_yellow;
	[SerializeField] private Texture dg_blue;
	[SerializeField] private Material dg_material;
	
	private GameObject J1;
	private GameObject J2;
	private GameObject J3;
	private GameObject J4;
	private GameObject J5;
	private GameObject J6;
	private GameObject J7;
	private GameObject J8;
	private GameObject J9;
	private GameObject J10;
	private GameObject J11;
	private GameObject J12;
	
	private GameObject baojiL;
	private GameObject shanbiL;
	public int KillCount=0;
	// Use this for initialization
	void Start () {
		// Looks up the twelve jian objects by name; UpdateJian later activates one of them and
		// stores it in blade.
		J1=GameObject.Find("jian1");
		J2=GameObject.Find("jian2");
		J3=GameObject.Find("jian3");
		J4=GameObject.Find("jian4");
		J5=GameObject.Find("jian5");
		J6=GameObject.Find("jian6");
		J7=GameObject.Find("jian7");
		J8=GameObject.Find("jian8");
		J9=GameObject.Find("jian9");
		J10=GameObject.Find("jian10");
		J11=GameObject.Find("jian11");
		J12=GameObject.Find("jian12");
		baojiL=GameObject.Find("baojiL");
		shanbiL=GameObject.Find("shanbiL");
		NGUITools.SetActive(baojiL,false);
		NGUITools.SetActive(shanbiL,false);
		ComboB=GameObject.Find("ComboB");
	
		last_y=Input.acceleration.y;
		xxx=GameObject.Find("xxx");
		fangxiang=GameObject.Find("fangxiang");
		boRe=Resources.Load("bullet 11");
		caiRe=Resources.Load("ground 10");
		boShan=Resources.Load("boshan");
		caiShan=Resources.Load("caishan");
		fuhuoOb=Resources.Load("fuhuo");
		healOb=Resources.Load("heal");
		djGroundOb=Resources.Load("djumpground");
		manaingOb=Resources.Load("manaing");
		xxxA=xxx.GetComponent<Animation>();
		xxx_main=GameObject.Find("daxia_m");
		// Slower clip speeds lengthen these animations, and the is...B polling in Update waits for
		// them to end.
		xxx.animation["bandao"].speed=0.3f;
		xxx.animation["bo"].speed=0.4f;
		xxx.animation["cai"].speed=0.4f;
		xxx.animation["shan"].speed=0.55f;
		xxx.animation["jiqizhan"].speed=0.65f;
		luodiOb = Resources.Load("luodi");
		jiqiBoOb0=Resources.Load("jiqiBo0");
		jiqiBoOb1=Resources.Load("jiqiBo1");
		jiqiBoOb2=Resources.Load("jiqiBo2");
		baoguangOb=Resources.Load("baoguang");
		armor=GetArmor();
		// Gravity stays off and the body is parked at y -8 until StartG turns gravity on and
		// places it.
		rigidbody.useGravity=false;
		transform.localPosition=new Vector3(0,-8,0);
		hongPinS.alpha=0;
		
		comboUI=GameObject.Find("ComboUI");
		NGUITools.SetActive(comboUI,false);

		jiqiDh=GameObject.Find("JiqiDh");
		jianGuang=GameObject.Find("jianguang");
		// Charge visuals stay hidden until a hold starts jiqi.
		jiqiDh.renderer.enabled=false;
		jianGuang.renderer.enabled=false;
		noManaS.alpha=0;
	}
	
	// Update is called once per frame
	void Update () {
		// Whole frame logic is skipped while suspended.
		if (!isGameSus) {
			// Only the first touch is read, and no touch is read while _sc.isSlow is set.
			if (Input.touchCount > 0 && !_sc.isSlow) {
				Touch begainT = Input.GetTouch(0);
				if (begainT.phase == TouchPhase.Began) {
					if (!_sc.isSlow && !isGameSus && !isDead && !isMen) {
						// Records where the gesture began; isGBegain marks an open gesture, and
						// the later phases act only while it is set.
						startP = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y);
						isGBegain = true;
						moveCount = 0;
						isTMove = false;
					}
				}
				if (Input.GetTouch (0).phase == TouchPhase.Moved && isGBegain) {
					secondP = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y);
					// A move counts as a swipe only beyond 40 pixels. The angle is in degrees: 45
					// to 135 means up, -45 to -135 means down, and sideways moves leave the
					// gesture open. Example: start (100,100), now (110,160) gives a distance of
					// about 60.8 and an angle of about 80.5, so up.
					if (Vector2.Distance (startP, secondP) > 40) {
						float angle=Mathf.Atan2(secondP.y-startP.y,secondP.x-startP.x)*180/3.14f;
						if(angle>45 && angle<135){
							isGUp=true;
							isTMove=true;
							isGBegain=false;
							// Swiping during a charge cancels it and restores the idle visuals;
							// the mana spent on starting the charge is not returned.
							if(isTapHold){
								holdTime=0;
								isPlayJiqi=false;
								isTapHold=false;
								jiqiDh.renderer.enabled=false;
								jianGuang.renderer.enabled=false;
								blade.renderer.enabled=true;
								
								jiqiState=0;
								jianGuang.transform.localScale=new Vector3(0.5f,0.5f,2);
								jiqiDh.transform.localEulerAngles=new Vector3(2,0,4);
								jiqiDh.transform.localScale=new Vector3(2f,2f,2f);
							}

						}else if(angle<-45 && angle>-135){
							isGDown=true;
							isTMove=true;
							isGBegain=false;
							if(isTapHold){
								holdTime=0;
								isPlayJiqi=false;
								isTapHold=false;
								jiqiDh.renderer.enabled=false;
								jianGuang.renderer.enabled=false;
								blade.renderer.enabled=true;
								
								jiqiState=0;
								jianGuang.transform.localScale=new Vector3(0.5f,0.5f,2);
								jiqiDh.transform.localEulerAngles=new Vector3(2,0,4);
								jiqiDh.transform.localScale=new Vector3(2f,2f,2f);
								// A down-swipe cancel also stops both charge sounds and plays
								// jiqiquxiaos when sound is on.
								if(jiqizhongs.isPlaying){
									jiqizhongs.Stop();
								}
								if(jiqiwans.isPlaying){
									jiqiwans.Stop ();
								}
								if(_sc.isYinxiaoOn){
									GameObject.Find("jiqiquxiaos").GetComponent<AudioSource>().Play();	
								}
							}
						}
					}
				}
				// Holding still charges only while the gesture is open and cd is below zero. The
				// branches are tested from the longest time down, and each stage requires the one
				// before it through jiqiState and isPlayJiqi.
				if(Input.GetTouch (0).phase == TouchPhase.Stationary){
					if(isGBegain && cd<0){
						holdTime+=Time.deltaTime;
						if (holdTime > 1.4f) {
							if(jiqiState==1 && isPlayJiqi){
								if(_sc.isYinxiaoOn){
									GameObject.Find("jiqi_l2s").GetComponent<AudioSource>().Play();	
								}
								if(jiqizhongs.isPlaying){
									jiqizhongs.Stop();
								}
								if(_sc.isYinxiaoOn){
									jiqiwans.Play();
								}
								jianGuang.transform.localScale=new Vector3(1.25f,1.25f,5f);
								iTween.ScaleFrom(jianGuang,new Vector3(4f,4f,16f),0.2f);
								jiqiDh.renderer.enabled=false;
								jiqiState=2;
							}
						}else if(holdTime>0.8f){
							if(jiqiState==0 && isPlayJiqi){
								if(_sc.isYinxiaoOn){
									GameObject.Find("jiqi_l1s").GetComponent<AudioSource>().Play();	
								}
								jianGuang.transform.localScale=new Vector3(0.75f,0.75f,3);
								iTween.ScaleFrom(jianGuang,new Vector3(3f,3f,12f),0.2f);
								jiqiDh.transform.localScale=new Vector3(3f,3f,3f);
								jiqiDh.transform.localEulerAngles=new Vector3(2f,0f,90f);
								jiqiState=1;
							}	
						}else if(holdTime>0.2f){
							// Starting the charge needs isJiqiLearned and enough mana (or
							// isFullMana) and deducts 40*haomoLv; for example haomoLv 0.5 costs
							// 20.
							if(isFullMana || mana>40*haomoLv){
								if(isJiqiLearned){
									if(!isPlayJiqi){
										if(_sc.isYinxiaoOn){
											jiqizhongs.Play();
										}
										xxx.animation.Play("jiqi");
										jianGuang.transform.localScale=new Vector3(0.5f,0.5f,2);
										jiqiDh.transform.localScale=new Vector3(2f,2f,2f);
										jiqiDh.renderer.enabled=true;
										jianGuang.renderer.enabled=true;
										blade.renderer.enabled=false;
										jianGuang.renderer.material.color=new Color(0.129f,0.141f,0.461f,0.5f);
										isTapHold=true;
										isPlayJiqi=true;
										UseMana(40*haomoLv);
									}
								}
							}else if(mana<40*haomoLv && isJiqiLearned){
								if(!isNomanasPlay){
									if(_sc.isYinxiaoOn){
										GameObject.Find("nomanas").GetComponent<AudioSource>().Play();
									}
									noManaS.alpha=0.8f;
									Invoke("CloseNmHint",1.5f);
									isNomanasPlay=true;
								}
							}
						}
					}
				}
				// On release, a gesture with no swipe and no charge becomes a tap attack, and a
				// gesture that reached the charge state fires a wave. The state below is reset on
				// every release, even when the guards fail.
				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					if (isGBegain && !_sc.isSlow && !isPressMenu && !isDead) {
						_kf.isAct=false;
						_kf.dur_t=0.05f;
						if(!isTMove && !_kf.isChong && !isTapHold && !_sc.isGameSus){
							// A tap costs 5*haomoLv unless isFullMana is set, in which case it is
							// free.
							if(isFullMana ||mana>5*haomoLv){
								// Attack angle runs from the fangxiang object's screen position to
								// the touch start. Example: fangxiang at (400,300) and touch at
								// (500,400) gives atan2(100,100), about 45 degrees.
								Vector3 p1=Camera.main.WorldToScreenPoint(fangxiang.transform.position);
								float angle=Mathf.Atan2(startP.y-p1.y,startP.x-p1.x)*180/3.14f;
								_kf.Attack1(angle);
								if(!isFullMana){
									UseMana(5*haomoLv);
								}
							}else{
								if(_sc.isYinxiaoOn){
									GameObject.Find("nomanas").GetComponent<AudioSource>().Play();
								}
								noManaS.alpha=0.8f;
								Invoke("CloseNmHint",1.5f);
							}
						}else{
							// The wave spawns 5 units ahead of the body and 0.61 above the ground
							// height dx_y, using the prefab for the stage reached.
							if(isTapHold && !isGUp && !isGDown){
								xxx.animation.Play("jiqizhan");
								xxx.animation.PlayQueued("run");
								switch(jiqiState){
								case 0:
									Instantiate(jiqiBoOb0,new Vector3(xxx.transform.position.x, dx_y+0.61f,transform.position.z+5),Quaternion.identity);
									if(_sc.isYinxiaoOn){
										GameObject.Find("jiqizhan1s").GetComponent<AudioSource>().Play();	
									}
									break;
								case 1:
									Instantiate(jiqiBoOb1,new Vector3(xxx.transform.position.x, dx_y+0.61f,transform.position.z+5),Quaternion.identity);
									if(_sc.isYinxiaoOn){
										GameObject.Find("jiqizhan2s").GetComponent<AudioSource>().Play();	
									}
									break;
								case 2:
									Instantiate(jiqiBoOb2,new Vector3(xxx.transform.position.x, dx_y+0.61f,transform.position.z+5),Quaternion.identity);
									if(_sc.isYinxiaoOn){
										GameObject.Find("jiqizhan2s").GetComponent<AudioSource>().Play();	
									}
									break;
								}
								if(jiqizhongs.isPlaying){
									jiqizhongs.Stop();
								}
								if(jiqiwans.isPlaying){
									jiqiwans.Stop ();
								}
							}
						}
						// Same idle scale and rotation that Hurt and the swipe cancel restore.
						jianGuang.transform.localScale=new Vector3(0.5f,0.5f,2);
						jiqiDh.transform.localEulerAngles=new Vector3(2,0,4);
						jiqiDh.transform.localScale=new Vector3(2f,2f,2f);

					}
					// Clearing the per-gesture state here makes every touch start fresh.
					holdTime=0;
					isGBegain = false;
					moveCount=0;
					isGUp=false;
					isGDown=false;
					isPlayJiqi=false;
					isTMove=false;
					isTapHold=false;
					isNomanasPlay=false;
					jiqiState=0;
					isPressMenu=false;
					// A hidden blade means the charge visuals are still showing, so they are
					// swapped back.
					if(!blade.renderer.enabled){
						jiqiDh.renderer.enabled=false;
						jianGuang.renderer.enabled=false;
						blade.renderer.enabled=true;
					}
				}
			}
			// The combo ends when comboCD seconds pass without AddCombo refilling it.
			if(isCombo){
				comboCD-=Time.deltaTime;
				if(comboCD<0){
					ComboZero();
					isCombo=false;
				}
			}
			// Once a second: mana +manaLimit/50 with huiqi learned, otherwise /100; blood
			// +bloodLimit/400 only with huixue. Example: manaLimit 200 gives 4 or 2 per second.
			huifuTime+=Time.deltaTime;
			if(huifuTime>1){
				if(isHuiqiLearned){
					AddMana(manaLimit/50);
				}else{
					AddMana(manaLimit/100);
				}
				if(isHuixueLearned){
					AddBlood(bloodLimit/400);
				}
				huifuTime=0;
			}
			// Limits the gold-label scale pop in AddGolds to one per 0.22 s.
			if(isdxShan){
				dxshanTime-=Time.deltaTime;
				if(dxshanTime<0){
					isdxShan=false;
				}
			}
			
			// After ChangeXY, once the body passes changZ, the ground values are copied from _sc
			// and sent to the Follow object. isChangexy stays set, so the copy repeats every frame
			// after that.
			if(isChangexy){
				
				if(transform.position.z>changZ){
					dx_x=_sc.cur_x;
					dx_y=_sc.cur_y;
					GameObject.Find("Follow").SendMessage("ChangeY",dx_y);
				}
				
			}
			// Dropping below ground height counts as a fall death: gravity goes off, the body is
			// moved to y -28, and isFall later suppresses the blood decal.
			if(transform.localPosition.y<dx_y && !isDead){
				isFall=true;
				iTween.MoveBy (gameObject, new Vector3 (0f, -10, 0), 0.5f);
				rigidbody.useGravity=false;
				transform.localPosition=new Vector3(0f,-28f,0f);
				Die();
			}
			// Score grows by twice _sc.speed per second, except in boss phases.
			if(!_sc.isBoss){
				score+=_sc.speed*Time.deltaTime*2;
				reSlCount--;
				if(reSlCount<0){
					sL.text=((int)score).ToString();
					reSlCount=8;
				}
			
			}
			
			// Hurt sets shanTime to 0.5, so the flash runs as tinted until 0.4, white until 0.2,
			// tinted with the red overlay cleared until 0, and then white with isHurted cleared.
			if (isHurted){
				shanTime-=Time.deltaTime;
				if(shanTime<0){
					isHurted=false;
					xxx_main.renderer.material.color=new Color(1f,1f,1f,1f);
				}else if(shanTime<0.2f){
					xxx_main.renderer.material.color=new Color(0.863f,0.508f,0.508f,1f);
					hongPinS.alpha=0;
					
				}else if(shanTime<0.4f){
					xxx_main.renderer.material.color=new Color(1f,1f,1f,1f);
					
				}else if(shanTime<0.6f){
					xxx_main.renderer.material.color=new Color(0.863f,0.508f,0.508f,1f);
				}else if(shanTime<0.8f){
					xxx_main.renderer.material.color=new Color(1f,1f,1f,1f);
				}else if(shanTime<1.0f){
					xxx_main.renderer.material.color=new Color(0.863f,0.508f,0.508f,1f);
				}
			}
			
			// When FullMana time runs out, its looping effect is replaced by a one-off end effect
			// on xxx.
			if(isFullMana){
				fullmanaTime-=Time.deltaTime;
				if(fullmanaTime<0){
					Destroy(wudiFire);
					GameObject p3=(GameObject)Instantiate(Resources.Load("fullmanaEnd"),new Vector3(transform.position.x,transform.position.y+1,transform.position.z),Quaternion.identity);
					p3.transform.parent=xxx.transform;
					if(_sc.isYinxiaoOn)
						GameObject.Find("effectEnds").GetComponent<AudioSource>().Play();
					isFullMana=false;
				}
			}
			// Counts down from bsTime. On the frame it lands between 2 and 1, run speed is
			// restored and the timer jumps to 0; the effect ends at -2. With bsTime 10 this makes
			// about 8 + 2 = 10 s.
			if(isChongCi){
				ChongCi_time-=Time.deltaTime;
				if(ChongCi_time<-2){
					Destroy(wudiFire);
					isChongCi=false;
					GameObject.Find("wudi").collider.enabled=false;
					
					GameObject p2=(GameObject)Instantiate(Resources.Load("wudiEnd"),new Vector3(transform.position.x,transform.position.y+1,transform.position.z),Quaternion.identity);
					p2.transform.parent=xxx.transform;
					if(_sc.isYinxiaoOn)
						GameObject.Find("effectEnds").GetComponent<AudioSource>().Play();
				}else if(ChongCi_time<2 && ChongCi_time>1){
					StopChongCi();
					ChongCi_time=0;
				}
			}
			// Invulnerability ends here, and the "wudi" collider is switched off with it.
			if(isWudi){
				wudiTime-=Time.deltaTime;
				if(wudiTime<0){
					isWudi=false;
					if(GameObject.Find("wudi").collider.enabled ){
						GameObject.Find("wudi").collider.enabled=false;
					}
					
				}
			}
			
			// Latch: once the die clip has been seen playing and then stopped, one bloodGround
			// decal spawns, except after a fall.
			if(isDead){
				if(xxxA.IsPlaying("die")){
					if(!isplaydie){
						isplaydie=true;
					}
					
				}else{
					if(isplaydie){
						if(!isFall){
							Instantiate(Resources.Load("bloodGround"),new Vector3(xxx.transform.position.x, 0.1f,transform.position.z+1),Quaternion.identity);
						}
						
						isplaydie=false;
					}
				}
			}
			
			// Same pattern for each animation flag: seeing the clip play arms the inner flag, and
			// the first frame after it stops finishes the action and clears both flags.
			if(isBandaoB){
				if(xxxA.IsPlaying("bandao")){
					if(!isBandao){
						isBandao=true;
					}
					
				}else{
					if(isBandao){
						// Run is not queued while dead or when a jump is pending.
						if(!isDead && !isJumpUp){
							xxxA.PlayQueued("run",QueueMode.CompleteOthers);
						}
						isBandao=false;
						isBandaoB=false;
					}
				}
			}
			
			if(isJumpDownB){
				if(xxxA.IsPlaying("jumpdown")){
					if(!isJumpDown){
						isJumpDown=true;
					}
					
				}else{
					if(isJumpDown){
						if(!isDead){
							xxxA.PlayQueued("run",QueueMode.CompleteOthers);
						}
						
						isJumpDown=false;
						isJumpDownB=false;
					}
				}
			}
			
			// When bo finishes, it spawns boRe at ground height, shakes the camera and, in the
			// first run, completes tip 4.
			if(isBoB){
				if(xxxA.IsPlaying("bo")){
					
					if(!isBo){
						isBo=true;
					}
					
				}else{
					if(isBo){
						Instantiate(boRe,new Vector3(xxx.transform.position.x, dx_y+0.5f,transform.position.z+2),Quaternion.identity);
						if(_sc.isYinxiaoOn){
							bos.Play();
						}
						StartCoroutine(ShakeCamera.ShakePo(GameObject.Find ("GameCamera"), new Vector3(0f, 0.3f, 0f),0.2f));
						if(!isDead){
							xxxA.PlayQueued("run",QueueMode.CompleteOthers);	
						}
						isBo=false;
						isBoB=false;
						if(_sc.isFirst){
							_sc.FinishTip4();
						}
					}
				}
			}
			
			// When cai finishes, it spawns caiRe on the ground plane at y 0.1.
			if(isCaiB){
				if(xxxA.IsPlaying("cai")){
					if(!isCai){
						isCai=true;
					}
					
				}else{
					if(isCai){
						Instantiate(caiRe,new Vector3(xxx.transform.position.x,0.1f,transform.position.z+3),Quaternion.identity);
						if(_sc.isYinxiaoOn){
							cais.Play();
						}
						if(!isDead){
							xxxA.PlayQueued("run",QueueMode.CompleteOthers);
							Instantiate(luodiOb,transform.position,Quaternion.identity);
						}
						isCai=false;
						isCaiB=false;
					}
				}
			}
			
			// JumpUp only sets the flag; the velocity is applied here: 12 for the first jump, 9.8
			// for a double jump.
			if(isJumpUp){
				if(isDoubleJump){
					rigidbody.velocity=new Vector3(0,9.8f,0);
					if(_sc.isYinxiaoOn && _sc.isYinxiaoOn){
						GameObject.Find("jumps").GetComponent<AudioSource>().Play();
					}
					
				}else{
					rigidbody.velocity=new Vector3(0,12,0);
					if(_sc.isYinxiaoOn){
						GameObject.Find("jumps").GetComponent<AudioSource>().Play();
					}
					if(_sc.isTip2){
						_sc.FinishTip2();
					}
				}
				isJumpUp=false;
			}
			if(isShan){
				shanbiTime-=Time.deltaTime;
				if(shanbiTime<0){
					isShan=false;
				}
			}
			// Both timers drop every frame, so after a while cd2 rests below -0.1 and sits idle.
			cd-=Time.deltaTime;
			cd2-=Time.deltaTime;
			// With cd below zero, an up swipe jumps and opens the cd2 window, and a down swipe
			// runs Shan with a 0.5 s cooldown.
			if(!isDead && cd<0){
				if(isGUp){
					cd2=0.85f;
					cd=0.9f;
					JumpUp();
					isGUp=false;
				}
				if(isGDown){
					cd=0.5f;
					Shan();
					isGDown=false;
				}
			}
			// This window falls 0.2 to 0.6 s after a jump. cd is still positive then, so the swipe
			// flags reach this block rather than the one above. Down triggers Bo if it is learned
			// and paid for; up allows one double jump.
			if(cd2>0.25f && cd2<0.65f){
				if(!isDead){
					if(isGDown){
						if(!isDead){
							if(isFullMana && isBoLearned){
								Bo ();	
								cd2=-1;
								isDoubleJump=false;
							}else if((mana>40*haomoLv) && isBoLearned){
								Bo ();	
								cd2=-1;
								isDoubleJump=false;
								UseMana(40*haomoLv);
							
							}else if((mana<40*haomoLv) && isBoLearned){
								if(_sc.isYinxiaoOn){
									GameObject.Find("nomanas").GetComponent<AudioSource>().Play();
								}
								noManaS.alpha=0.8f;
								Invoke("CloseNmHint",1.5f);
							}
						}
						isGDown=false;
					}else if(isGUp){
						// A double jump reopens the window; isDoubleJump blocks a third jump until
						// landing resets it.
						if(!isDead && !isDoubleJump && isDJLearned){
							isDoubleJump=true;
							JumpUp();
							cd2=0.85f;
							cd=0.9f;
						}
						isGUp=false;
					}
				}
			}else if(cd2<0.25f && cd2>-0.1f && !isDead){
					JumpDown();
					cd2=-1;
					isDoubleJump=false;
			}
			
			

				// Desktop input runs in addition to touch: arrow keys copy the swipes, with a
				// shorter 0.3 s cooldown and slightly different cd2 windows.
				if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform==RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer){
				
				if(cd<0 && Input.GetKeyDown("up") && !isDead){
					JumpUp();
					cd2=0.85f;
					cd=0.9f;
				}
				if(cd<0 && Input.GetKeyDown("down")  && !isDead){
					Shan();
					cd=0.3f;
				}
				if(cd2>0.25f && cd2<0.55f){
						if(Input.GetKeyDown("down")){
							if(!isDead){
								if(isFullMana && isBoLearned){
									Bo ();	
									cd2=-1;
									isDoubleJump=false;
								}else if((mana>40*haomoLv) && isBoLearned){
									Bo ();	
									cd2=-1;
									isDoubleJump=false;
									UseMana(40*haomoLv);
						
								}
							else{
									if(_sc.isYinxiaoOn){
										GameObject.Find("nomanas").GetComponent<AudioSource>().Play();
									}
									noManaS.alpha=0.8f;
									Invoke("CloseNmHint",1.5f);
								}
							}
							
						}else if(Input.GetKeyDown("up") && !isDead && !isDoubleJump && isDJLearned){
							isDoubleJump=true;
							JumpUp();
							cd2=0.85f;
							cd=0.9f;
						}
				}else if(cd2<0.25f && cd2>-0.5f && !isDead){
					JumpDown();
					cd2=-1;
					isDoubleJump=false;
				}
				// Body, camera and Follow are moved by the same amount so they stay aligned.
				if(Input.GetKey("left")){
					transform.Translate(new Vector3(-4*Time.deltaTime,0,0));
					cameraT.Translate(new Vector3(-4*Time.deltaTime,0,0));
					FollowT.Translate(new Vector3(-4*Time.deltaTime,0,0));
				}
				if(Input.GetKey("right")){
					transform.Translate(new Vector3(4*Time.deltaTime,0,0));
					cameraT.Translate(new Vector3(4*Time.deltaTime,0,0));
					FollowT.Translate(new Vector3(4*Time.deltaTime,0,0));
				}
				if(!_sc.isSlow){
					// Mouse input mirrors the touch logic without a swipe step, so every click
					// ends as a tap attack or a charge release.
					if (Input.GetMouseButtonDown (0)) {
						if (!_sc.isSlow && !isGameSus && !isDead && !isMen) {
							startP = new Vector3 (Input.mousePosition.x, Input.mousePosition.y);
							isGBegain = true;
							moveCount = 0;
							isTMove = false;
						}
						Debug.Log("mouse down...");
					}
					
					// holdTime grows while the button is held and cd is below zero, with the same
					// stage thresholds as touch.
					if (Input.GetMouseButton(0)) {  
						Debug.Log("mouse press...");
						if(cd<0){
							holdTime+=Time.deltaTime;
							if (holdTime > 1.4f) {
								if(jiqiState==1 && isPlayJiqi){
									if(_sc.isYinxiaoOn){
										GameObject.Find("jiqi_l2s").GetComponent<AudioSource>().Play();	
									}
									if(jiqizhongs.isPlaying){
										jiqizhongs.Stop();
									}
									if(_sc.isYinxiaoOn){
										jiqiwans.Play();
									}
									jianGuang.transform.localScale=new Vector3(1.25f,1.25f,5f);
									iTween.ScaleFrom(jianGuang,new Vector3(4f,4f,16f),0.2f);
									jiqiDh.renderer.enabled=false;
									jiqiState=2;
								}
							}else if(holdTime>0.8f){
								if(jiqiState==0 && isPlayJiqi){
									if(_sc.isYinxiaoOn){
										GameObject.Find("jiqi_l1s").GetComponent<AudioSource>().Play();	
									}
									jianGuang.transform.localScale=new Vector3(0.75f,0.75f,3);
									iTween.ScaleFrom(jianGuang,new Vector3(3f,3f,12f),0.2f);
									jiqiDh.transform.localScale=new Vector3(3f,3f,3f);
									jiqiDh.transform.localEulerAngles=new Vector3(2f,0f,90f);
									jiqiState=1;
								}	
							}else if(holdTime>0.2f){
								if(isFullMana || mana>40*haomoLv){
									if(isJiqiLearned){
										if(!isPlayJiqi){
											if(_sc.isYinxiaoOn){
												jiqizhongs.Play();
											}
											xxx.animation.Play("jiqi");
											jianGuang.transform.localScale=new Vector3(0.5f,0.5f,2);
											jiqiDh.transform.localScale=new Vector3(2f,2f,2f);
											jiqiDh.renderer.enabled=true;
											jianGuang.renderer.enabled=true;
											blade.renderer.enabled=false;
											jianGuang.renderer.material.color=new Color(0.129f,0.141f,0.461f,0.5f);
											isTapHold=true;
											isPlayJiqi=true;
											UseMana(40*haomoLv);
										}
									}
								}else if(mana<40*haomoLv && isJiqiLearned){
									if(!isNomanasPlay){
										if(_sc.isYinxiaoOn){
											GameObject.Find("nomanas").GetComponent<AudioSource>().Play();	
										}
										noManaS.alpha=0.8f;
										Invoke("CloseNmHint",1.5f);
										isNomanasPlay=true;
									}
								}
							}
						}	
					}
					
					// Release logic and state reset are the same as for the Ended touch phase.
					if (Input.GetMouseButtonUp(0)) {  
						if (!_sc.isSlow && !isPressMenu && !isDead) {
							_kf.isAct=false;
							_kf.dur_t=0.05f;
							if(!isTMove && !_kf.isChong && !isTapHold && !_sc.isGameSus){
								if(isFullMana ||mana>5*haomoLv){
									Vector3 p1=Camera.main.WorldToScreenPoint(fangxiang.transform.position);
									float angle=Mathf.Atan2(startP.y-p1.y,startP.x-p1.x)*180/3.14f;
									_kf.Attack1(angle);
									if(!isFullMana){
										UseMana(5*haomoLv);
									}
								}else{
									if(_sc.isYinxiaoOn){
										GameObject.Find("nomanas").GetComponent<AudioSource>().Play();
									}
									noManaS.alpha=0.8f;
									Invoke("CloseNmHint",1.5f);
								}
							}else{
								if(isTapHold && !isGUp && !isGDown){
									xxx.animation.Play("jiqizhan");
									xxx.animation.PlayQueued("run");
									switch(jiqiState){
									case 0:
										Instantiate(jiqiBoOb0,new Vector3(xxx.transform.position.x, dx_y+0.61f,transform.position.z+5),Quaternion.identity);
										if(_sc.isYinxiaoOn){
											GameObject.Find("jiqizhan1s").GetComponent<AudioSource>().Play();	
										}
										break;
									case 1:
										Instantiate(jiqiBoOb1,new Vector3(xxx.transform.position.x, dx_y+0.61f,transform.position.z+5),Quaternion.identity);
										if(_sc.isYinxiaoOn){
											GameObject.Find("jiqizhan2s").GetComponent<AudioSource>().Play();	
										}
										break;
									case 2:
										Instantiate(jiqiBoOb2,new Vector3(xxx.transform.position.x, dx_y+0.61f,transform.position.z+5),Quaternion.identity);
										if(_sc.isYinxiaoOn){
											GameObject.Find("jiqizhan2s").GetComponent<AudioSource>().Play();	
										}
										break;
									}
									if(jiqizhongs.isPlaying){
										jiqizhongs.Stop();
									}
									if(jiqiwans.isPlaying){
										jiqiwans.Stop ();
									}
								}
							}
							jianGuang.transform.localScale=new Vector3(0.5f,0.5f,2);
							jiqiDh.transform.localEulerAngles=new Vector3(2,0,4);
							jiqiDh.transform.localScale=new Vector3(2f,2f,2f);
						}
						holdTime=0;
						isGBegain = false;
						moveCount=0;
						isGUp=false;
						isGDown=false;
						isPlayJiqi=false;
						isTMove=false;
						isTapHold=false;
						isNomanasPlay=false;
						jiqiState=0;
						isPressMenu=false;
						if(!blade.renderer.enabled){
							jiqiDh.renderer.enabled=false;
							jianGuang.renderer.enabled=false;
							blade.renderer.enabled=true;
						}
					}
					
				}
			}
			// Tilt steering: the accelerometer x value, limited to length 1, moves body, camera
			// and Follow by 2*speed units per second at full tilt. For example, speed 3 and tilt
			// 0.5 give 3 units/s. It is paused while slow, during isChong, or during isMen.
			if(!_sc.isSlow && !isChong && !isMen){
				Vector3 dir = Vector3.zero;
				dir.x = Input.acceleration.x;
				if (dir.sqrMagnitude > 1)
					dir.Normalize();
				dir *= 2 * Time.deltaTime;
				transform.Translate(dir*speed);
				cameraT.Translate(dir*speed);
				FollowT.Translate(dir*speed);
			}

		}
	}

		
	/// <summary>
	/// Sets a flag for Update to apply the velocity; a double jump uses its own clip and a ground
	/// effect 0.5 higher.
	/// </summary>
	private void JumpUp(){
		isJumpUp=true;
		if(isDoubleJump){
			xxx.GetComponent<Animation>().Play("doublejump");
			Instantiate(djGroundOb, transform.position+new Vector3(0,0.5f,0),Quaternion.identity);	
		}else{
			xxx.GetComponent<Animation>().Play("jumpup");
			Instantiate(luodiOb, transform.position,Quaternion.identity);
		}
			
	}
	
	/// <summary>
	/// isShan stays set for 0.3 s, and the shan clip falls back to run.
	/// </summary>
	private void Shan(){
		isShan=true;
		shanbiTime=0.3f;
		xxx.GetComponent<Animation>().Play("shan");
		xxx.GetComponent<Animation>().PlayQueued("run");
		if(_sc.isYinxiaoOn){
			GameObject.Find("xiaguns").GetComponent<AudioSource>().Play();
		}
		if(_sc.isTip3){
			_sc.FinishTip3();
		}
	}
	
	private void JumpComplete(){
		
	}
	
	/// <summary>
	/// Relays these calls by name to the "main" object.
	/// </summary>
	private void MMSlow(){
		GameObject.Find("main").SendMessage("MMSlow");
	}
	
	private void ASlow2(){
		GameObject.Find("main").SendMessage("ASlow2");
	}
	
	private void AMSlow2(){
		GameObject.Find("main").SendMessage("AMSlow2");
	}
	
	/// <summary>
	/// Queues the landing clip, arms its completion check, and calls Fuhuo 0.3 s later.
	/// </summary>
	private void JumpDown(){
		xxx.GetComponent<Animation>().PlayQueued("jumpdown");
		isJumpDownB=true;
		Invoke("Fuhuo",0.3f);
	}
	
	/// <summary>
	/// Spawns the effect under the camera once until isFuhuo is set again.
	/// </summary>
	private void Fuhuo(){
		if(isFuhuo){
			GameObject p1=(GameObject)Instantiate(fuhuoOb,cameraT.position+new Vector3(0,0.05f,0),Quaternion.identity);
			p1.transform.parent=cameraT;
			isFuhuo=false;
		}
	}
	
	/// <summary>
	/// Gives at least 0.15 s of invulnerability (Max keeps a longer time already running); the bo
	/// effects spawn when the clip ends.
	/// </summary>
	private void Bo(){
		GameObject p2=(GameObject)Instantiate(boShan,new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z+0.6f),Quaternion.identity);
		p2.transform.parent=transform;
		if(_sc.isYinxiaoOn){
			shans.Play();
		}
		xxx.GetComponent<Animation>().Play("bo");
		isWudi=true;
		wudiTime=Mathf.Max(wudiTime,0.15f);
		isBoB=true;
		
		
	}

	/// <summary>
	/// Same as Bo, but with at least 0.5 s of invulnerability and the cai effects.
	/// </summary>
	private void Cai(){
		GameObject p2=(GameObject)Instantiate(caiShan,new Vector3(transform.position.x,transform.position.y+1.5f,transform.position.z+0.4f),Quaternion.identity);
		p2.transform.parent=transform;
		if(_sc.isYinxiaoOn){
			shans.Play();
		}
		xxx.GetComponent<Animation>().Play("cai");
		isWudi=true;
		wudiTime=Mathf.Max(wudiTime,0.5f);
		isCaiB=true;

	}
	
	private void DoubleJump(){
		rigidbody.velocity=new Vector3(0,6,0);
		
	}
	
	/// <summary>
	/// Ignored while dead, invulnerable or in ChongCi. With shanbi learned, Random.Range(0,11)
	/// returns 0 to 10, and 0 to 2 dodge, a 3 in 11 chance.
	/// </summary>
	private void Hurt(float n){
		if(!isDead && !isWudi && !isChongCi){
			int djs=10;
			if(isShanbiLearned){
				djs=UnityEngine.Random.Range(0,11);
			}
			if(djs>2){
				if(_bladeCl.enabled){
					_bladeCl.enabled=false;
				}
		
				// Damage is reduced by Hero_ren and truncated. For example, n 30 with Hero_ren 25
				// gives 30/1.5 = 20, and n 10 with Hero_ren 10 gives 8.33, truncated to 8.
				blood-=(int)(n/(1+0.02f*Hero_ren));
			
				// A hit cancels any charge in progress, the same way a swipe does.
				if(isTapHold){
					jiqiDh.renderer.enabled=false;
					jianGuang.renderer.enabled=false;
					blade.renderer.enabled=true;
					isPlayJiqi=false;
					isTapHold=false;
					jiqiState=0;
					isGBegain=false;
		
					jianGuang.transform.localScale=new Vector3(0.5f,0.5f,2);
					jiqiDh.transform.localEulerAngles=new Vector3(2,0,4);
					jiqiDh.transform.localScale=new Vector3(2f,2f,2f);
					if(jiqizhongs.isPlaying){
						jiqizhongs.Stop();
					}
					if(jiqiwans.isPlaying){
						jiqiwans.Stop ();
					}
					if(_sc.isYinxiaoOn){
						GameObject.Find("jiqiquxiaos").GetComponent<AudioSource>().Play();	
					}
				}
				xxx.GetComponent<Animation>().Play("bandao");
				// Removes one object tagged "dao", if one exists.
				GameObject dao=GameObject.FindWithTag("dao");       
				if(!_sc.isSlow){
					StartCoroutine(ShakeCamera.ShakePo(GameObject.Find("GameCamera"), new Vector3(0.3f, 0.3f, 0f),0.2f));
				}
				isBandaoB=true;
				// Overlay strength uses absolute blood, not the fraction of bloodLimit.
				if(blood>80){
					hongPinS.alpha=0.2f;
				}else if(blood>60){
					hongPinS.alpha=0.4f;
				}else if(blood>40){
					hongPinS.alpha=0.6f;
				}else if(blood>20){
					hongPinS.alpha=0.8f;
				}else if(blood>10){
					hongPinS.alpha=0.9f;
				}else{
					hongPinS.alpha=1f;
				}
				if(dao!=null){
					Destroy (dao);
				}
			
				ComboZero();
				// In the first run (_sc.isFirst), health and mana refill instead of causing death.
				if(blood<1){
					if(_sc.isFirst){
						bloodBar.SetLength(1f);
						manaBar.SetLength(1f);
						blood=bloodLimit;
						mana=manaLimit;
						shanTime=0.5f;
						isHurted=true;
						
					}else{
						if(!isDead){
							Die();
						}
					}
					
				}else{
					// A hit the player survives tints the model, runs the 0.5 s flash, and grants
					// 0.4 s of invulnerability.
					xxx_main.renderer.material.color=new Color(0.863f,0.508f,0.508f,1f);
					isHurted=true;
					shanTime=0.5f;
					isWudi=true;
					wudiTime=0.4f;
					bloodBar.SetLength(blood/bloodLimit);
					if(_sc.isYinxiaoOn){
						audio.Play();	
					}
				}
				
			}else{
				Shanbi();	
			}
		}
	}
	
	/// <summary>
	/// The cost is truncated to an int. For example, haomoLv 0.8 makes a tap cost 4 and a charge
	/// 32, and haomoLv 0.5 makes a tap cost 2.
	/// </summary>
	private void UseMana(float n){
		mana-=(int)n;
		manaBar.SetLength(mana/manaLimit);	
	}
	
	/// <summary>
	/// Outside the first run, death is reported to "main"; in the first run, ResetG follows 0.7 s
	/// later.
	/// </summary>
	private void Die(){
		bloodBar.SetLength(0);
		xxx.GetComponent<Animation>().Stop();
		xxx.GetComponent<Animation>().Play("die");
		if(_sc.isYinxiaoOn){
			GameObject.Find("dies").GetComponent<AudioSource>().Play();	
		}
		
		isDead=true;
		ComboZero();
		if(!_sc.isFirst){
			GameObject.Find ("main").SendMessage("Die");
		}else{
			Invoke("ResetG",0.7f);
		}
	}
	
	/// <summary>
	/// Clamps at manaLimit and refreshes the bar.
	/// </summary>
	private void AddMana(float n){
		mana+=n;
		if(mana>manaLimit){
			mana=manaLimit;
		}
		manaBar.SetLength(mana/manaLimit);	
	}
	
	/// <summary>
	/// Plays the pickup effects, then adds the mana through AddMana.
	/// </summary>
	private void EatMana(float n){
		Quaternion angle=Quaternion.identity;
		angle.eulerAngles=new Vector3(315,0,0);
		GameObject p4=(GameObject)Instantiate(baoguangOb,transform.position+new Vector3(0,0.68f,1.8f),angle);
		GameObject mp=(GameObject)Instantiate(manaingOb,transform.position+new Vector3(0,1,0),Quaternion.identity);
		mp.transform.parent=transform;
		if(_sc.isYinxiaoOn){
			GameObject.Find("remps").GetComponent<AudioSource>().Play();
		}
		AddMana(n);	
	}
	
	/// <summary>
	/// Clamps at bloodLimit and refreshes the bar.
	/// </summary>
	private void AddBlood(float n){
		blood+=n;
		if(blood>bloodLimit){
			blood=bloodLimit;
		}
		bloodBar.SetLength(blood/bloodLimit);	
	}
	
	/// <summary>
	/// Plays the heal effect, then adds the blood through AddBlood.
	/// </summary>
	private void EatBlood(float n){
		GameObject p2=(GameObject)Instantiate(healOb,transform.position+new Vector3(0,1,0),Quaternion.identity);
		p2.transform.parent=transform;
		if(_sc.isYinxiaoOn){
			GameObject.Find("heals").GetComponent<AudioSource>().Play();	
		}
		AddBlood(n);	
	}
	
	/// <summary>
	/// Starts a run. It clears leftover power-ups, reads the saved blade type, skills and score
	/// bonus, computes the limits from the level, and then clears isGameSus and turns gravity on.
	/// </summary>
	private void StartG(){	
		if(isChongCi){
			Destroy(wudiFire);
			isChongCi=false;
			ChongCi_time=0;
		}
		if(isFullMana){
			Destroy(wudiFire);
			isFullMana=false;
			fullmanaTime=0;
		}
		int k=PlayerPrefs.GetInt("jianType");
		
		// Each jianType maps to one of three blade textures; values not listed keep the current
		// texture.
		if(k==2 || k==7 || k==11){
			dg_material.mainTexture=dg_red;
		}else if(k==0 || k==3 || k==4 || k==5 || k==9){
			dg_material.mainTexture=dg_blue;
		}else if(k==1 || k==6 || k==8 || k==10){
			dg_material.mainTexture=dg_yellow;
		}
		// A skill counts as learned for any nonzero saved value.
		if(PlayerPrefs.GetInt("jn_doublejump")!=0){
			isDJLearned=true;
		}
		if(PlayerPrefs.GetInt("jn_jiqi")!=0){
			isJiqiLearned=true;
		}
		if(PlayerPrefs.GetInt("jn_bo")!=0){
			isBoLearned=true;
		}
		if(PlayerPrefs.GetInt("jn_huiqi")!=0){
			isHuiqiLearned=true;
		}
		if(PlayerPrefs.GetInt("jn_huixue")!=0){
			isHuixueLearned=true;
		}
		if(PlayerPrefs.GetInt("jn_shanbi")!=0){
			isShanbiLearned=true;
		}
		bsTime=10f;
		if(PlayerPrefs.GetInt("jn_wudi")!=0){
			bsTime=20f;
		}
		score=0;
		// Only the largest saved starting bonus applies: 20000, then 6000, then 2000.
		if(PlayerPrefs.GetInt("jn_10000s")==1){
			score=20000;
		}else if(PlayerPrefs.GetInt("jn_3000s")==1){
			score=6000;
		}else if(PlayerPrefs.GetInt("jn_1000s")==1){
			score=2000;
		}
		
		// Level comes from saved exp through _mc, and the limits and Hero_ren follow from it.
		int lv=_mc.GetLv(PlayerPrefs.GetInt("exp"));
		bloodLimit=_mc.GetXue1(lv)+_mc.GetXue2();
		manaLimit=_mc.GetMo1(lv)+_mc.GetMo2();
	
		Hero_ren=_mc.GetRen1(lv)+_mc.GetRen2();
		JianJineng();
		// Must run before input is handled, because Update reads blade.
		UpdateJian();
		blood=bloodLimit;
		mana=manaLimit;
		KillCount=0;
		isGUp=false;
		isGDown=false;
		isTapHold=false;
		hongPinS.alpha=0;
		dx_y=0;
		armor=GetArmor();
		isGameSus=false;
		xxx.GetComponent<Animation>().Play("run");
		last_y=Input.acceleration.y;
		// Only on a fresh start: the body drops from 3.2 while the camera and Follow sit 0.5 above
		// the ground.
		if(isFs){
			
			cameraT.localPosition=new Vector3(dx_x,dx_y+0.5f,0);
			transform.localPosition=new Vector3(dx_x,3.2f,0);
			FollowT.localPosition=new Vector3(dx_x,dx_y+0.5f,0);
			
			JumpDown();
			isFs=false;	
		}
		rigidbody.velocity=new Vector3(0,0,0);
		rigidbody.useGravity=true;
	}
	
	/// <summary>
	/// Restores the velocity that PauseG stored.
	/// </summary>
	private void ResumeG(){
		isGameSus=false;
		xxx.GetComponent<Animation>().Play("run");
		last_y=Input.acceleration.y;
		rigidbody.useGravity=true;
		rigidbody.velocity=temp_vel;
		
	}
	
	/// <summary>
	/// Freezes the body only while alive, so a dead body keeps its motion.
	/// </summary>
	private void PauseG(){
		isGameSus=true;
		xxx.GetComponent<Animation>().Stop();
		if(isDead==false){
			rigidbody.useGravity=false;
			temp_vel=rigidbody.velocity;
			
			rigidbody.velocity=new Vector3(0,0,0);	
		}
		
	}
	
	/// <summary>
	/// Full restart used after a first-run death. It zeroes the ground, golds and position,
	/// recomputes the limits, and re-arms isFs and isFuhuo.
	/// </summary>
	private void ResetG(){
		isFs=true;
		hongPinS.alpha=0;
		dx_y=0;
		dx_x=0;
		isFuhuo=true;
		isDead=false;
		
		bloodBar.SetLength(1f);
		manaBar.SetLength(1f);
		
		int lv=_mc.GetLv(PlayerPrefs.GetInt("exp"));
		bloodLimit=_mc.GetXue1(lv)+_mc.GetXue2();
		manaLimit=_mc.GetMo1(lv)+_mc.GetMo2();
		Hero_ren=_mc.GetRen1(lv)+_mc.GetRen2();
		JianJineng();
		UpdateJian();
		blood=bloodLimit;
		mana=manaLimit;
		KillCount=0;
		
		score=0;
		if(PlayerPrefs.GetInt("jn_10000s")==1){
			score=20000;
		}else if(PlayerPrefs.GetInt("jn_3000s")==1){
			score=6000;
		}else if(PlayerPrefs.GetInt("jn_1000s")==1){
			score=2000;
		}
		this.golds=0;
		gL.text=((int)this.golds).ToString();
		cameraT.localPosition=new Vector3(0,0.5f,0);
		transform.localPosition=new Vector3(0,2.2f,0);
		FollowT.localPosition=new Vector3(0,0.6f,0);
		rigidbody.velocity=new Vector3(0f,0.5f,0);
		rigidbody.useGravity=true;
		JumpDown();
		GameObject.Find("Follow").SendMessage("ChangeY",dx_y);
		ComboZero();
	}
	
	/// <summary>
	/// Refills and grants 0.3 s of invulnerability. A body more than 1 below the ground is placed
	/// back at dx_y+2.2 and plays JumpDown; otherwise only the effect plays.
	/// </summary>
	private void ReBorn(){
		hongPinS.alpha=0;
		isDead=false;
		
		bloodBar.SetLength(1f);
		manaBar.SetLength(1f);
		blood=bloodLimit;
		mana=manaLimit;
		wudiTime=0.3f;
		isWudi=true;
		if(transform.localPosition.y<dx_y-1){
			isFuhuo=true;
			cameraT.localPosition=new Vector3(dx_x,dx_y+0.5f,0);
			transform.localPosition=new Vector3(dx_x,dx_y+2.2f,0);
			FollowT.localPosition=new Vector3(dx_x,dx_y+0.5f,0);
			rigidbody.velocity=new Vector3(0,0,0);
			JumpDown();
		}else{
			GameObject p5=(GameObject)Instantiate(fuhuoOb,cameraT.position+new Vector3(0,0.05f,0),Quaternion.identity);
			p5.transform.parent=cameraT;
		}
		isFall=false;
		GameObject.Find("wudi").collider.enabled=true;
	}
	
	/// <summary>
	/// Invulnerable for bsTime+0.2 s, slightly longer than the ChongCi timer; wudiFire is replaced,
	/// so only one power-up effect exists at a time.
	/// </summary>
	private void ChongCi(float mi){
		Quaternion angle=Quaternion.identity;
		angle.eulerAngles=new Vector3(315,0,0);
		GameObject p3=(GameObject)Instantiate(baoguangOb,transform.position+new Vector3(0,0.68f,1.8f),angle);
		ChongCi_time=bsTime;
		wudiTime=bsTime+0.2f;
		isChongCi=true;
		isWudi=true;
		Destroy(wudiFire);
		wudiFire=(GameObject)Instantiate(Resources.Load("wudifire"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
		wudiFire.transform.parent=xxx.transform;
		GameObject.Find("wudi").collider.enabled=true;
		if(_sc.isYinxiaoOn){
			GameObject.Find("wudis").GetComponent<AudioSource>().Play();
		}
	}
	
	
	/// <summary>
	/// Fixed 1 s of invulnerability.
	/// </summary>
	private void SetWudiOn(){
		isWudi=true;
		wudiTime=1;
	}
	
	private void SetWudiOff(){
		isWudi=false;
		wudiTime=0;
	}
	
	/// <summary>
	/// Restores normal run animation speed.
	/// </summary>
	private void StopChongCi(){
		xxx.GetComponent<Animation>()["run"].speed=1;
	}
	
	/// <summary>
	/// For bsTime seconds taps are free, and the charge and Bo checks pass without enough mana; it
	/// shares wudiFire with ChongCi.
	/// </summary>
	private void FullMana(float t){
		Quaternion angle=Quaternion.identity;
		angle.eulerAngles=new Vector3(315,0,0);
		GameObject p2=(GameObject)Instantiate(baoguangOb,transform.position+new Vector3(0,0.68f,1.8f),angle);
		isFullMana=true;
		fullmanaTime=bsTime;
		Destroy(wudiFire);
		wudiFire=(GameObject)Instantiate(Resources.Load("fullmanaFire"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
		wudiFire.transform.parent=xxx.transform;
		if(_sc.isYinxiaoOn){
			GameObject.Find("wuxianmos").GetComponent<AudioSource>().Play();
		}
	}
	
	private void BaoGuang(){
		Quaternion angle=Quaternion.identity;
		angle.eulerAngles=new Vector3(315,0,0);
		GameObject.Instantiate(baoguangOb,transform.position+new Vector3(0,0.68f,1.8f),angle);	
	}
	
	/// <summary>
	/// Scaled by goldJia: 10 gold with jianType 8 adds 12.
	/// </summary>
	private void AddGolds(float gnum){
		golds+=gnum*goldJia;
		gL.text=((int)golds).ToString();
		if(!isdxShan){
			iTween.ScaleFrom(shanOb,new Vector3(0.45f,0.45f,0.45f),0.2f);
			isdxShan=true;
			dxshanTime=0.22f;
		}
	}
	
	/// <summary>
	/// Adds directly to score; the label refreshes through the frame counter in Update.
	/// </summary>
	private void AddScore(float snum){
		score+=snum;
	}
	
	/// <summary>
	/// Counts a kill. With lifesteal, blood gains (int)(_sc.xxx_att*xixueLv); for example, 100 at
	/// 0.03 adds 3.
	/// </summary>
	private void AddExp(float p){
		exp+=p*expJia;
		if(xixueLv>0){
			blood+=(int)(_sc.xxx_att*xixueLv);
			if(blood>bloodLimit){
				blood=bloodLimit;
			}
			bloodBar.SetLength(blood/bloodLimit);
		}
		if(_sc.isTip4){
			_sc.FinishTip4();
		}
		KillCount++;
	}
	
	/// <summary>
	/// Rewards start at the third hit. The bonus is 20*combo points, capped at 800 from combo 40,
	/// and isLjHuixue heals 2*combo, capped at 50 from combo 25. The UI appears only when combo is
	/// exactly 3.
	/// </summary>
	private void AddCombo(){
		combo+=1;
		if(combo>2){
			comboCD=10;
			if(combo==3){
				NGUITools.SetActive(comboUI,true);
				isCombo=true;
			}
			float plusS=combo*20;
			if(plusS>800){
				plusS=800;
			}
			AddScore(plusS);
			ComboB.transform.localScale=new Vector3(2f,2f,1f);
			iTween.ScaleFrom(ComboB,new Vector3(0.1f,0.1f,1f),0.15f);
			ComboB.transform.localEulerAngles=new Vector3(0,0,Random.Range(0,360));
			comboL.text=combo.ToString();
			if(isLjHuixue){
				int huifu=2*combo;
				if(huifu>50){
					huifu=50;
				}
				blood+=huifu;
				if(blood>bloodLimit){
					blood=bloodLimit;
				}
				bloodBar.SetLength(blood/bloodLimit);
			}
		}
	}
	
	/// <summary>
	/// Does nothing when combo is already 0.
	/// </summary>
	private void ComboZero(){
		if(combo!=0){
			combo=0;
			isCombo=false;
			NGUITools.SetActive(comboUI,false);
		}
	}
	
	/// <summary>
	/// armorLevel 0 to 4 maps to 1 to 2 in steps of 0.25, and any other value gives 1.
	/// </summary>
	private float GetArmor(){
		float armor1=0;
		switch(PlayerPrefs.GetInt("armorLevel")){
			case 0:
					armor1=1;
					break;
			case 1:
					armor1=1.25f;
					break;
			case 2:
					armor1=1.5f;
					break;
			case 3:
					armor1=1.75f;
					break;
			case 4:
					armor1=2;
					break;
			default:
					armor1=1;
					break;		
		}
		return armor1;
	}
	
	/// <summary>
	/// Arms the ground update that Update applies once the body passes z.
	/// </summary>
	private void ChangeXY(float z){
		isChangexy=true;
		changZ=z;
	}
	
	/// <summary>
	/// While isMen is set, new touches and tilt steering are ignored.
	/// </summary>
	private void EnterMen(){
		isMen=true;
	}
	
	private void ExitMen(){
		isMen=false;
	}
	
	/// <summary>
	/// While isChong is set, tilt steering is off.
	/// </summary>
	private void ChongOn(){
		isChong=true;
	}
	
	private void ChongOff(){
		isChong=false;
	}
	
	/// <summary>
	/// Resets every bonus first, so only the current jianType applies; several types add nothing.
	/// </summary>
	private void JianJineng(){
		goldJia=1;expJia=1;xixueLv=0;haomoLv=1;isLjHuixue=false;
		switch(PlayerPrefs.GetInt("jianType")){
				case 0:
					break;
				case 1:
					goldJia=1.05f;
					break;
				case 2:
					expJia=1.05f;
					break;
				case 3:
					
					break;
				case 4:
					xixueLv=0.03f;
					break;
				case 5:
					haomoLv=0.8f;
					break;
				case 6:
					
					break;
				case 7:
					break;
				case 8:
					goldJia=1.2f;
					break;
				case 9:
					isLjHuixue=true;
					break;
				case 10:
					goldJia=1.3f;
					expJia=1.3f;
					break;
				case 11:
					xixueLv=0.05f;
					haomoLv=0.5f;
					break;
				default:
					
					break;
	
		}
	}
	
	/// <summary>
	/// Hides all twelve, then shows and stores the one for jianType; unknown values fall back to
	/// J1.
	/// </summary>
	private void UpdateJian(){
		J1.SetActive(false);
		J2.SetActive(false);
		J3.SetActive(false);
		J4.SetActive(false);
		J5.SetActive(false);
		J6.SetActive(false);
		J7.SetActive(false);
		J8.SetActive(false);
		J9.SetActive(false);
		J10.SetActive(false);
		J11.SetActive(false);
		J12.SetActive(false);
		switch(PlayerPrefs.GetInt("jianType")){
				case 0:
					NGUITools.SetActive(J1,true);
					blade=J1;
					break;
				case 1:
					NGUITools.SetActive(J2,true);
					blade=J2;
					break;
				case 2:
					NGUITools.SetActive(J3,true);
					blade=J3;
					break;
				case 3:
					NGUITools.SetActive(J4,true);
					blade=J4;
					break;
				case 4:
					NGUITools.SetActive(J5,true);
					blade=J5;
					break;
				case 5:
					NGUITools.SetActive(J6,true);
					blade=J6;
					break;
				case 6:
					NGUITools.SetActive(J7,true);
					blade=J7;
					break;
				case 7:
					NGUITools.SetActive(J8,true);
					blade=J8;
					break;
				case 8:
					NGUITools.SetActive(J9,true);
					blade=J9;
					break;
				case 9:
					NGUITools.SetActive(J10,true);
					blade=J10;
					break;
				case 10:
					NGUITools.SetActive(J11,true);
					blade=J11;
					break;
				case 11:
					NGUITools.SetActive(J12,true);
					blade=J12;
					break;
				default:
					NGUITools.SetActive(J1,true);
					blade=J1;
					break;
	
		}
	}
	
	/// <summary>
	/// Shows the value truncated with "!" (57.8 shows "57!") and restarts its tween.
	/// </summary>
	private void Baoji(float bj){
		int bj2=(int)bj;
		NGUITools.SetActive(baojiL,true);
		baojiL.GetComponent<UILabel>().text=bj2+"!";
		baojiL.GetComponent<TweenPosition>().Reset();
		baojiL.GetComponent<TweenPosition>().Play(true);
	}
	
	private void CloseBaoji(){
		NGUITools.SetActive(baojiL,false);	
	}
	
	/// <summary>
	/// Shows the dodge label that Hurt triggers and restarts its tween.
	/// </summary>
	private void Shanbi(){
		NGUITools.SetActive(shanbiL,true);
		shanbiL.GetComponent<TweenPosition>().Reset();
		shanbiL.GetComponent<TweenPosition>().Play(true);	
	}
	
	private void CloseShanbi(){
		NGUITools.SetActive(shanbiL,false);	
	}
	/// <summary>
	/// Hides the no-mana hint, called through Invoke 1.5 s after it appears.
	/// </summary>
	private void CloseNmHint(){
		noManaS.alpha=0;	
	}
	
}
