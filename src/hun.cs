/*
 * Runs a collectable orb. At first it drifts along its local x axis for baoTime, then holds for
 * holdtime. After that it enables its collider and steers toward the JiHun object every frame,
 * unless the game is paused or the player is dead. When it touches JiHun it sends gold, mana or
 * health to daxia_main, or adds to the stored reborn count, depending on huntype, and then
 * destroys itself.
 */
using UnityEngine;

public class hun : MonoBehaviour {
	public int huntype;// 0--jinbi  1--manajiqi  2--bloodaddup  3--reborn

 	public float speed=100;
	private GameObject ball;
	private float holdtime=0.3f;
	private GameObject daxia1;
	private Quaternion q=Quaternion.identity;
	private bool isBao=false;
	private float dis;
	private AudioSource sjs;
	private float baoTime=0.15f;
	private SceneControl _sc;
	public float addMana=5;
	public float addBlood=5;
	public float addJinbi=5;
	private Transform gy;
	// Use this for initialization
	void Start () {
		ball=GameObject.Find("JiHun");
		daxia1=GameObject.Find("daxia_main");
		gy=transform.FindChild("guangyun").transform;
		// The collider stays off until homing starts, so the orb cannot be collected while it is
		// still scattering.
		collider.enabled=false;
		q.eulerAngles=new Vector3(315,0,0);
		sjs=GameObject.Find("shoujis").GetComponent<AudioSource>();
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
	}
	void Update(){
		if (!_sc.isGameSus){
			baoTime-=Time.deltaTime;
			// The glow child is forced to a fixed world rotation each frame, so it does not turn
			// with the LookAt below.
			gy.rotation=q;
		if (!isBao){
			// The int Random.Range gives a new speed of 8 to 11 units per second each frame, which
			// makes the drift jitter.
			transform.Translate(Random.Range(8,12)*Time.deltaTime,0,0);
		}
		if (baoTime<0&&!isBao){
			isBao=true;
		}
		if (isBao){
			holdtime-=Time.deltaTime;
		}
		// Homing begins 0.15 + 0.3 = 0.45 seconds of unpaused time after spawning.
		if (holdtime<0){
			if (!collider.enabled){
				collider.enabled=true;
			}
			if (!_sc.isDie){
			//接近目标
			transform.LookAt(ball.transform);
				transform.Translate(0,0,speed*Time.deltaTime);
			}
		}
	}
	}
	void OnTriggerEnter(Collider collision){
		if (collision.gameObject.name=="JiHun"){
			if (huntype==0){
			daxia1.SendMessage("AddGolds",addJinbi);
			if (!sjs.isPlaying&&_sc.isYinxiaoOn){
				sjs.Play();
			}
			}else if (huntype==1){
				daxia1.SendMessage("AddMana",addMana);
			}else if (huntype==2){
				daxia1.SendMessage("EatBlood",addBlood);
			}else if (huntype==3){
				// reborn is a counter persisted in PlayerPrefs.
				int reborn=PlayerPrefs.GetInt("reborn");
				reborn+=1;
				PlayerPrefs.SetInt("reborn",reborn);
				if (_sc.isYinxiaoOn){
					GameObject.Find("hunshis").GetComponent<AudioSource>().Play();
				}
			}
	        Destroy(gameObject);
	    }
	}
}
