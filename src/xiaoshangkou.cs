/*
 * Runs a simple wound mark that accepts any swipe direction. After sleepTime it shows and enables
 * its collider. Each press whose drag passes 170 units counts as one hit: the mark spins to a
 * random angle, the countdown restarts shorter, and Knife and the parent are told. If the
 * countdown expires, it sends Attack to the parent, restores speed through main and destroys
 * itself.
 */
using UnityEngine;
//伤口类，点击与未点击效果
public class xiaoshangkou : MonoBehaviour {

	private float st=0.75f;
	private bool isFi=true;
	private float stopTime=0.1f;
	private float curSt=0.18f;
	private float cTime=0.1f;
	private float sleepTime=0.54f;
	
	private float sangle;
	private float moveDis;
	private bool isSend;
	private GameObject skk;
	private GameObject sk;
	private bool isStop;
	private GameObject knifeGO;
	private bool isAwake;
	void Start () {
		//获取物体
		sk=transform.Find("sks/sk").gameObject;
		skk=transform.Find("sks/sk/shanghen").gameObject;
		skk.renderer.enabled=false;
		collider.enabled=false;
		knifeGO=GameObject.Find("Knife");
	}					
	
	void Update () {
		st-=Time.deltaTime;
		if (!isAwake){
			sleepTime-=Time.deltaTime;
			if (sleepTime<0){
								collider.enabled=true;
				skk.renderer.enabled=true;
				iTween.FadeFrom(skk,0.0f,0.08f);
				iTween.ScaleFrom(sk,new Vector3(1,0.3f,1),0.08f);
				isAwake=true;
			}
		}
		//如果时间到了，那么攻击
		if (st<0&&!isStop){
			transform.parent.gameObject.SendMessage("Attack");
			GameObject.Find("main").SendMessage("StopSlow",0f);
			Destroy(gameObject);
			isStop=true;
		}

		
	}
	
	void OnDrag(Vector2 delta){
		
		//计算运动距离
		moveDis+=delta.magnitude;
		//当距离达到时
		if (moveDis>170&&!isSend&&!isStop){
			st=curSt;
			transform.localEulerAngles=new Vector3(50,0,Random.Range(0,360));
			iTween.FadeFrom(skk,0.0f,cTime);
			iTween.ScaleFrom(sk,new Vector3(1,0.3f,1),cTime);
			// The countdown drops by 0.02 per hit, from 0.18 to about 0.12. cTime, the reappear
			// tween length, falls from 0.1 to about 0.04.
			if (curSt>0.12f){
				curSt-=0.02f;
			}
			if (cTime>0.04f){
				cTime-=0.02f;
			}
			//怪的结束效果
			knifeGO.SendMessage("SlowKan");
			transform.parent.gameObject.SendMessage("SCut");
			
			isSend=true;
		}
	}
	
	
	
	
	void OnPress(bool isDown) {
		if (isDown){
			moveDis=0;
		}else{
			// Releasing the press re-arms the mark for the next swipe.
			isSend=false;
		}
	}
}
