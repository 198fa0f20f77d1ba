/*
 * Drives the character's blade swings: Attack1 and Attack2 turn a swing angle into an attack clip
 * on the object named xxx, enable the blade's collider, spawn a daoguang effect parented to xxx,
 * and play a hit sound when enabled. In slow mode, Attack1 and SlowKan ignore the angle and step
 * ac_num through a fixed four-clip combo, passing AfterAttack, which queues run, as the clip
 * callback. Outside slow mode, Update waits for the attack clips to stop, then turns the collider
 * off and queues run after a short delay. Update does nothing until StartG or ResumeG clears
 * isGameSus, and PauseG stops it again.
 */
using UnityEngine;

public class knife : MonoBehaviour {
	public float dur_t=0.03f;
	GameObject prefab;
	GameObject Knife;
	Transform t1;
	Vector3 startP;
	Vector3 secondP;
	[HideInInspector]
	public bool isAct=false;

	GameObject xxx;
	GameObject blade_shou;
	Animation xxxA;
	float attack_cd;
	/// <summary>
	/// Becomes true on the first frame an attack clip is seen playing. It stays true until Update
	/// queues run, a jump ends the swing, or Chong cancels it; its false-to-true edge resets
	/// afterAc.
	/// </summary>
	bool isAttack=false;
	bool isSlow;
	/// <summary>
	/// Set by Attack1, Attack2 and SlowKan. While it is false, Update ignores attack clips, so
	/// clips started by other code are not tracked.
	/// </summary>
	bool isAttackB=false;
	[HideInInspector]
	public bool isChong=false;

	[SerializeField]
	daxia _daxia;
	GameObject fangxiang;
	[SerializeField]
	SceneControl _sc;

	/// <summary>
	/// Time to wait after all attack clips stop before run is queued. The starting 0.3 is replaced
	/// by 0.1 each time a tracked swing begins.
	/// </summary>
	float afterAc=0.3f;

	/// <summary>
	/// Clip index shared by Attack1, Attack2 and SlowKan. The angle mappings overwrite it, while
	/// the slow paths of Attack1 and SlowKan step it 0, 1, 2, 3 and back to 0, so consecutive slow
	/// swings play in a fixed order.
	/// </summary>
	int ac_num=0;

	public AudioSource hitem;

	/// <summary>
	/// Starts true, so Update does nothing until StartG runs.
	/// </summary>
	bool isGameSus=true;

	/// <summary>
	/// Looks up the model, the blade and the fangxiang object by name, so each must be in the scene
	/// when this runs. Chongzhan is set to 0.6 speed, while the four straight attack clips play at
	/// normal speed.
	/// </summary>
	void Start () {
		xxx = GameObject.Find("xxx");
		blade_shou = GameObject.Find("blade");
		xxx.animation["attack_rl"].speed=1;
		xxx.animation["attack_lr"].speed=1;
		xxx.animation["attack_tb"].speed=1;
		xxx.animation["attack_bt"].speed=1;
		xxx.animation["chongzhan"].speed=0.6f;
		xxxA=xxx.GetComponent<Animation>();
		fangxiang = GameObject.Find("fangxiang");
	}
	void Update () {
		if(!isGameSus){
		attack_cd-=Time.deltaTime;
		// Runs only outside slow mode and only after a swing method has set isAttackB; in slow
		// mode the return to run comes from the AfterAttack callbacks instead.
		if(!isSlow&&isAttackB){
			if(xxxA.IsPlaying("attack_rl")||xxxA.IsPlaying("attack_lr")||xxxA.IsPlaying("attack_bt")||xxxA.IsPlaying("attack_tb")||
			   xxxA.IsPlaying("attack_trbl")||xxxA.IsPlaying("attack_bltr")||xxxA.IsPlaying("attack_tlbr")||xxxA.IsPlaying("attack_brtl")){
				// Runs once per swing: the first frame any of the eight attack clips is playing
				// shortens the wait after the swing to 0.1 seconds.
				if(!isAttack){
					isAttack=true;
					afterAc=0.1f;
				}
			}
			else{
				// All attack clips have stopped, so the blade stops hitting at once. On the
				// ground, run is queued only after afterAc has counted below zero.
				if(isAttack){
					if(blade_shou.collider.enabled){
						blade_shou.collider.enabled=false;
					}
					if(!_daxia.isJumpUp){
						afterAc-=Time.deltaTime;
						// While _daxia is dead, the countdown keeps falling, but run is never
						// queued and both flags stay set.
						if(afterAc<0&&!_daxia.isDead){
							xxxA.PlayQueued("run",QueueMode.CompleteOthers);
							isAttack=false;
							isAttackB=false;
						}
					}else{
						// While jumping up, tracking ends at once, with no countdown and no run
						// queued.
						isAttack=false;
						isAttackB=false;
					}
				}
			}
		}
		// Applies in both modes: whenever run is playing, a blade collider that is still enabled
		// is switched off.
		if(blade_shou.collider.enabled&&xxxA.IsPlaying("run")){
			blade_shou.collider.enabled=false;
		}
		}
	}
	/// <summary>
	/// Starts a swing from an angle: enables the blade collider, plays the chosen clip, spawns an
	/// effect, and sets isAttackB so Update can end the swing. Does nothing while _daxia is dead.
	/// </summary>
	public void Attack1(float xxx_an){
		if(!_daxia.isDead){
			blade_shou.collider.enabled=true;
		if(!isSlow){
			// Above 95 picks attack_rl, below 85 picks attack_lr, and between them picks
			// attack_tb. Exactly 85 or 95 leaves ac_num as the previous call set it. Example: 40
			// gives 1, which plays attack_lr with its effect 0.5 to the right of xxx.
			if(xxx_an>85&&xxx_an<95){
				ac_num=2;
			}else if(xxx_an<85){
				ac_num=1;
			}else if(xxx_an>95){
				ac_num=0;
			}
			// The mapping above yields only 0 to 2; case 3 runs only when an earlier call left
			// ac_num at 3.
			switch(ac_num){
				case 0:
					xxxA.Play("attack_rl");
					Quaternion tri1 = Quaternion.identity;
					tri1.eulerAngles = new Vector3(90,0,0);
					// The effect takes x and y from xxx but z from this object, and is then
					// parented to xxx so it moves with the model during the swing.
					GameObject GBtri = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x-0.5f,xxx.transform.position.y+0.8f,transform.position.z+1.2f),tri1);
					GBtri.transform.parent=xxx.transform;
						break;
				case 1:
					xxxA.Play("attack_lr");
					Quaternion tri2 = Quaternion.identity;
					tri2.eulerAngles = new Vector3(270,180,0);
					GameObject GBtri1 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+0.8f,transform.position.z+1.2f),tri2);
					GBtri1.transform.parent=xxx.transform;
						break;
				case 2:
					xxxA.Play("attack_tb");
					Quaternion tri3 = Quaternion.identity;
					tri3.eulerAngles = new Vector3(20,-270,60);
					GameObject GBtri2 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.3f,xxx.transform.position.y+1,transform.position.z+1),tri3);
					GBtri2.transform.parent=xxx.transform;
						break;
				case 3:
					xxxA.Play("attack_bt");
					Quaternion tri4 = Quaternion.identity;
					tri4.eulerAngles = new Vector3(20,-440,-60);
					GameObject GBtri3 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1,transform.position.z+0.2f),tri4);
					GBtri3.transform.parent=xxx.transform;
						break;
				}
			}else{

				// Slow mode ignores the angle: each call plays the clip for the current step and
				// advances ac_num, wrapping from 3 to 0. Step 3 spawns no effect, and values 4 to
				// 7 left by Attack2 match no case and stay unchanged.
				switch(ac_num){
					case 0:
						// The three-argument Play runs as a coroutine with AfterAttack as its
						// callback; that callback takes over queuing run, because Update skips its
						// end-of-swing logic in slow mode.
						StartCoroutine(xxxA.Play ("attack_rl", false, ()=> {AfterAttack();}));
						Quaternion tri1 = Quaternion.identity;
						tri1.eulerAngles = new Vector3(90,0,0);
						GameObject GBtri = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x-0.5f,xxx.transform.position.y+0.8f,transform.position.z+1),tri1);
						GBtri.transform.parent=xxx.transform;
						ac_num+=1;
						break;
					case 1:
						StartCoroutine(xxxA.Play ("attack_lr", false, ()=> {AfterAttack();}));
						Quaternion tri2 = Quaternion.identity;
						tri2.eulerAngles = new Vector3(270,180,0);
						GameObject GBtri1 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+0.8f,transform.position.z+1),tri2);
						GBtri1.transform.parent=xxx.transform;
						ac_num+=1;
						break;
					case 2:
						StartCoroutine(xxxA.Play ("attack_tb", false, ()=> {AfterAttack();}));
						Quaternion tri3 = Quaternion.identity;
						tri3.eulerAngles = new Vector3(30,90,0);
						GameObject GBtri2 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.3f,xxx.transform.position.y+1.4f,transform.position.z+2.5f),tri3);
						GBtri2.transform.parent=xxx.transform;
						ac_num+=1;
						break;
					case 3:
						StartCoroutine(xxxA.Play ("attack_bt", false, ()=> {AfterAttack();}));
						ac_num=0;
						break;
				}
			}
		// Reached on every call while _daxia is alive, even when no case in the switch matched.
		if(_sc.isYinxiaoOn == true ){
			hitem.Play();
		}
			// Set after both branches so that every swing arms Update's end-of-swing tracking.
			isAttackB=true;
			}
		
	}
	/// <summary>
	/// Advances the slow combo one step exactly as Attack1's slow path does, except that it does
	/// not enable the blade collider. The collider hits only if it is still on from an earlier
	/// swing.
	/// </summary>
	void SlowKan(){
		if(!_daxia.isDead){
						switch(ac_num){
							case 0:
								StartCoroutine(xxxA.Play ("attack_rl", false, ()=> {AfterAttack();}));
								Quaternion tri1 = Quaternion.identity;
								tri1.eulerAngles = new Vector3(90,0,0);
								GameObject GBtri = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x-0.5f,xxx.transform.position.y+0.8f,transform.position.z+1),tri1);
								GBtri.transform.parent=xxx.transform;
								ac_num+=1;
								break;
							case 1:
								StartCoroutine(xxxA.Play ("attack_lr", false, ()=> {AfterAttack();}));
								Quaternion tri2 = Quaternion.identity;
								tri2.eulerAngles = new Vector3(270,180,0);
								GameObject GBtri1 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+0.8f,transform.position.z+1),tri2);
								GBtri1.transform.parent=xxx.transform;
								ac_num+=1;
								break;
							case 2:
								StartCoroutine(xxxA.Play ("attack_tb", false, ()=> {AfterAttack();}));
								Quaternion tri3 = Quaternion.identity;
								tri3.eulerAngles = new Vector3(30,90,0);
								GameObject GBtri2 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.3f,xxx.transform.position.y+1.4f,transform.position.z+2.5f),tri3);
								GBtri2.transform.parent=xxx.transform;
								ac_num+=1;
								break;
							case 3:
								StartCoroutine(xxxA.Play ("attack_bt", false, ()=> {AfterAttack();}));
								ac_num=0;
								break;
						}
				if(_sc.isYinxiaoOn == true ){
					hitem.Play();
				}
					isAttackB=true;
			}
	}

	/// <summary>
	/// Cancels any swing in progress by turning the blade off and clearing both tracking flags, so
	/// Update will not later queue run over the chong clip.
	/// </summary>
	void Chong(){
		if(blade_shou.collider.enabled){
			blade_shou.collider.enabled=false;
		}
		isAttack=false;
		isAttackB=false;
		xxxA.Play("chong");
	}

	/// <summary>
	/// Plays chongzhan at the 0.6 speed set in Start, queues run behind it, clears isChong and
	/// spawns one effect. Unlike the swing methods, it changes neither the collider nor isAttackB.
	/// </summary>
	void ChongZhan(){
		if(!_daxia.isDead){
			xxxA.Play("chongzhan");
			xxxA.PlayQueued("run");
		if(_sc.isYinxiaoOn == true ){
			hitem.Play();
		}
		isChong=false;
			Quaternion tri2 = Quaternion.identity;
			tri2.eulerAngles = new Vector3(270,180,0);
			GameObject GBtri1 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+0.8f,transform.position.z+1.2f),tri2);
			GBtri1.transform.parent=xxx.transform;
		}
		}

	/// <summary>
	/// Eight-direction form of Attack1: the angle selects one of eight sectors, each 45 wide,
	/// giving a straight or diagonal swing. Unlike Attack1, its slow branch also uses the angle and
	/// never advances ac_num.
	/// </summary>
	public void Attack2(float xxx_an){
		if(!_daxia.isDead){
			blade_shou.collider.enabled=true;
		// Sectors centred on 0, 45, 90, 135, ±180, -135 and -90 map to 0 through 6. Anything else,
		// including -67.5 to -22.5 and every exact boundary value, becomes 7. Examples: 100 gives
		// 2 (attack_tb), -30 gives 7 (attack_tlbr), and 22.5 also gives 7.
		if(xxx_an>-22.5f&&xxx_an<22.5f){
				ac_num=0;
			}else if(xxx_an<67.5f&&xxx_an>22.5f){
				ac_num=1;
			}else if(xxx_an<112.5f&&xxx_an>67.5f){
				ac_num=2;
			}else if(xxx_an<157.5f&&xxx_an>112.5f){
				ac_num=3;
			}else if(xxx_an<-157.5f||xxx_an>157.5f){
				ac_num=4;
			}else if(xxx_an<-112.5f&&xxx_an>-157.5f){
				ac_num=5;
			}else if(xxx_an<-67.5f&&xxx_an>-112.5f){
				ac_num=6;
			}else{
				ac_num=7;
			}
		// Both branches use the same clip and effect placement for each sector; the slow branch
		// only switches to the coroutine Play so that AfterAttack handles the return to run.
		if(!isSlow){
					switch(ac_num){
						case 0:
							xxxA.Play("attack_lr");
							Quaternion tri2 = Quaternion.identity;
							tri2.eulerAngles = new Vector3(270,180,0);
							GameObject GBtri1 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x-0.5f,xxx.transform.position.y+0.8f,transform.position.z+0.2f),tri2);
							GBtri1.transform.parent=xxx.transform;
							break;
						case 1:
							xxxA.Play("attack_bltr");
							Quaternion tri1 = Quaternion.identity;
							tri1.eulerAngles = new Vector3(-60,-120,-60);
							GameObject GBtri = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.3f,xxx.transform.position.y+1.7f,transform.position.z+1),tri1);
							GBtri.transform.parent=xxx.transform;							break;
						case 2:
							xxxA.Play("attack_tb");
							Quaternion tri3 = Quaternion.identity;
							tri3.eulerAngles = new Vector3(20,-270,60);
							GameObject GBtri2 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.3f,xxx.transform.position.y+1,transform.position.z+1),tri3);
							GBtri2.transform.parent=xxx.transform;
							break;
						case 3:
							xxxA.Play("attack_brtl");
							Quaternion tri4 = Quaternion.identity;
							tri4.eulerAngles = new Vector3(60,-60,-60);
							GameObject GBtri3 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1.7f,transform.position.z+0.2f),tri4);
							GBtri3.transform.parent=xxx.transform;
							break;
						case 4:
							xxxA.Play("attack_rl");
							Quaternion tri5 = Quaternion.identity;
							tri5.eulerAngles = new Vector3(90,0,0);
							GameObject GBtri5 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+0.8f,transform.position.z+0.2f),tri5);
							GBtri5.transform.parent=xxx.transform;
							break;
						case 5:
							xxxA.Play("attack_trbl");
							Quaternion tri6 = Quaternion.identity;
							tri6.eulerAngles = new Vector3(60,60,60);
							GameObject GBtri6 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1.5f,transform.position.z+0.2f),tri6);
							GBtri6.transform.parent=xxx.transform;
							break;
						case 6:
							xxxA.Play("attack_bt");
							Quaternion tri7 = Quaternion.identity;
							tri7.eulerAngles = new Vector3(20,-440,-60);
							GameObject GBtri7 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1,transform.position.z+0.2f),tri7);
							GBtri7.transform.parent=xxx.transform;
							break;
						case 7:
							xxxA.Play("attack_tlbr");
							Quaternion tri8 = Quaternion.identity;
							tri8.eulerAngles = new Vector3(-60,-240,60);
							GameObject GBtri8 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1.5f,transform.position.z+0.2f),tri8);
							GBtri8.transform.parent=xxx.transform;
							break;
					}
						
				}else{
					switch(ac_num){
						case 0:
							StartCoroutine(xxxA.Play ("attack_lr", false, ()=> {AfterAttack();}));
							Quaternion tri2 = Quaternion.identity;
							tri2.eulerAngles = new Vector3(270,180,0);
							GameObject GBtri1 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x-0.5f,xxx.transform.position.y+0.8f,transform.position.z+0.2f),tri2);
							GBtri1.transform.parent=xxx.transform;
							break;
						case 1:
							StartCoroutine(xxxA.Play ("attack_bltr", false, ()=> {AfterAttack();}));
							Quaternion tri1 = Quaternion.identity;
							tri1.eulerAngles = new Vector3(-60,-120,-60);
							GameObject GBtri = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.3f,xxx.transform.position.y+1.7f,transform.position.z+1),tri1);
							GBtri.transform.parent=xxx.transform;							
							break;
						case 2:
							StartCoroutine(xxxA.Play ("attack_tb", false, ()=> {AfterAttack();}));
							Quaternion tri3 = Quaternion.identity;
							tri3.eulerAngles = new Vector3(20,-270,60);
							GameObject GBtri2 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.3f,xxx.transform.position.y+1,transform.position.z+1),tri3);
							GBtri2.transform.parent=xxx.transform;
							break;
						case 3:
							StartCoroutine(xxxA.Play ("attack_brtl", false, ()=> {AfterAttack();}));
							Quaternion tri4 = Quaternion.identity;
							tri4.eulerAngles = new Vector3(60,-60,-60);
							GameObject GBtri3 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1.7f,transform.position.z+0.2f),tri4);
							GBtri3.transform.parent=xxx.transform;
							break;
						case 4:
							StartCoroutine(xxxA.Play ("attack_rl", false, ()=> {AfterAttack();}));
							Quaternion tri5 = Quaternion.identity;
							tri5.eulerAngles = new Vector3(90,0,0);
							GameObject GBtri5 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+0.8f,transform.position.z+0.2f),tri5);
							GBtri5.transform.parent=xxx.transform;
							break;
						case 5:
							StartCoroutine(xxxA.Play ("attack_trbl", false, ()=> {AfterAttack();}));
							Quaternion tri6 = Quaternion.identity;
							tri6.eulerAngles = new Vector3(60,60,60);
							GameObject GBtri6 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1.5f,transform.position.z+0.2f),tri6);
							GBtri6.transform.parent=xxx.transform;
							break;
						case 6:
							StartCoroutine(xxxA.Play ("attack_bt", false, ()=> {AfterAttack();}));
							Quaternion tri7 = Quaternion.identity;
							tri7.eulerAngles = new Vector3(20,-440,-60);
							GameObject GBtri7 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1,transform.position.z+0.2f),tri7);
							GBtri7.transform.parent=xxx.transform;
							break;
						case 7:
							StartCoroutine(xxxA.Play ("attack_tlbr", false, ()=> {AfterAttack();}));
							Quaternion tri8 = Quaternion.identity;
							tri8.eulerAngles = new Vector3(-60,-240,60);
							GameObject GBtri8 = (GameObject)Instantiate(Resources.Load("daoguang"),new Vector3(xxx.transform.position.x+0.5f,xxx.transform.position.y+1.5f,transform.position.z+0.2f),tri8);
							GBtri8.transform.parent=xxx.transform;
							break;
					}
				}
		if(_sc.isYinxiaoOn == true ){
			hitem.Play();
		}
					isAttackB=true;
				}
	}

	/// <summary>
	/// Queues run behind the clips playing now, so it begins once they all finish.
	/// </summary>
	void AfterAttack() {
		xxxA.PlayQueued("run",QueueMode.CompleteOthers);
	}
	
	/// <summary>
	/// Switches Attack1 and SlowKan to the fixed combo order and hands the return to run over to
	/// AfterAttack.
	/// </summary>
	void StartSlow(){
		attack_cd=-1f;
		isSlow=true;
	}
	/// <summary>
	/// Swings go back to angle-driven clips whose end is tracked by Update.
	/// </summary>
	void StopSlow(){
		isSlow=false;
	}

	void StartG(){
		isGameSus=false;
	}
	/// <summary>
	/// Stops Update, including the afterAc countdown, so a paused swing picks up where it left off
	/// when ResumeG runs.
	/// </summary>
	void PauseG(){
		isGameSus=true;
	}
	void ResumeG(){
		isGameSus=false;
	}
}
