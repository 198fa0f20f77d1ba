/*
 * Runs a wound mark placed on a monster that must be slashed along its own random angle. After
 * sleepTime it appears and enables its collider. OnPress records where the touch starts, and
 * OnDrag compares the swipe direction with the mark once the drag is long enough. A matching swipe
 * sends SCut to the parent, restarts a shorter countdown and re-shows the mark at a new angle. A
 * wrong swipe zeroes the countdown. When st expires, Update sends Attack to the parent and End
 * removes the mark.
 */
using UnityEngine;

public class shangkou : MonoBehaviour {
	public float st=0.7f;
	private bool isFi=true;
	private float stopTime=0.1f;
	private float curSt=0.22f;
	private float cTime=0.1f;
	private float sleepTime=0.54f;

	private float sangle;
	private float dragDis;
	private float moveDis;
	private bool isSend;
	private GameObject skk;
	private GameObject sk;
	private Vector2 startP;
	private Vector2 EndP;
	private GameObject skg;
	private bool isStop;
	private GameObject knifeGO;
	private bool isAwake;
	private bool isMoved;
	private bool isRefresh;
	private float refreshTime;
	private bool isRefreshStop;
	private SceneControl _sc;
	void Start () {
		// The swipe threshold follows screen size: a 1120-pixel-high screen needs more than 80
		// pixels of drag.
		dragDis=Screen.height/14;
		//获取物体
		sk=transform.Find("sks/sk").gameObject;
		skk=transform.Find("sks/sk/shanghen").gameObject;
		skg=transform.Find("sks/sk/shangheng").gameObject;
		skk.renderer.enabled=false;
		collider.enabled=false;
		skg.renderer.enabled=false;
		//记录角度
		sangle=Random.Range(0,180);
		// sangle is 0 to 179 degrees, the same range the folded swipe angle is brought into.
		transform.localEulerAngles=new Vector3(50,0,sangle);
		knifeGO=GameObject.Find("Knife");
	}					
	
	void Update () {
		st-=Time.deltaTime;
		if (!isAwake){
			sleepTime-=Time.deltaTime;
			if (sleepTime<0){
			   collider.enabled=true;
				skk.renderer.enabled=true;
				iTween.FadeFrom(skk,0.0f,0.12f);
				iTween.ScaleFrom(sk,new Vector3(1,0.3f,1),0.12f);
				isAwake=true;
			}
		}

		if (isRefresh&&!isRefreshStop){
			refreshTime-=Time.deltaTime;
			if (refreshTime<0){
				//再次出现，隐藏斜线
				sangle=Random.Range(0,180);
				transform.localEulerAngles=new Vector3(50,0,sangle);
				iTween.FadeFrom(skk,0.0f,cTime);
				iTween.ScaleFrom(sk,new Vector3(1,0.3f,1),cTime);
				collider.enabled=true;
				skg.renderer.enabled=false;
				isRefresh=false;
			}
		}
		//如果时间到了，那么攻击
		if (st<0&&!isStop){
			transform.parent.gameObject.SendMessage("Attack");
			iTween.ColorTo(skk,new Color(0,0,0,1),0.07f);
			// The 0.1 second delay lets the darkening tween play before End restores normal speed
			// and destroys the mark.
			Invoke("End",0.1f);
			isStop=true;
		}

		
	}

	void End(){
		GameObject.Find("main").SendMessage("StopSlow",0f);
		Destroy(gameObject);
	}
	void OnDrag(Vector2 delta){
		
		//计算运动距离
		moveDis+=delta.magnitude;
		//当距离达到时
		if (moveDis>dragDis&&!isMoved){
		if (Input.touchCount>0){
				EndP=(Vector2)Input.GetTouch(0).position;
			}else if (Application.platform==RuntimePlatform.OSXEditor||Application.platform==RuntimePlatform.WindowsEditor){
				EndP=(Vector2)Input.mousePosition;
			}
			//检查是否需要隐藏斜线
			float angle = Mathf.Atan2(EndP.y - startP.y, EndP.x - startP.x) * 180 / 3.1415f- 90;
			if (angle<0&&angle>-180){
				angle=180+angle;
			}else if (angle<-180){
				angle=angle+360; 
			}
				
			// The mark is treated as a line without direction, so angles near 180 apart also
			// match. With sangle 170 and a swipe of 10, dis is 160 and still counts.
			float dis=Mathf.Abs(angle-sangle);
			if (dis<45||dis>135){
				//出现斜线,结束并攻击			
				if (!isSend&&!isStop){
					// Each hit shortens the next countdown by 0.02 while it is above 0.195: 0.22,
					// then 0.20, then 0.18, where it stays.
					st=curSt;
					if (curSt>0.195f){
						curSt-=0.02f;
					}
					if (cTime>0.04f){
						cTime-=0.02f;
					}
					// Update re-shows the mark 0.035 seconds later at a new angle, unless the
					// parent has sent StopRefresh.
					refreshTime=0.035f;
					skg.renderer.enabled=true;
					iTween.ScaleFrom(skg,new Vector3(0.02f,0.1f,0.001f),0.03f);
					isRefresh=true;
					collider.enabled=false;
					knifeGO.SendMessage("SlowKan");
					transform.parent.gameObject.SendMessage("SCut");
					
					
					// isSend is cleared only on release, and isMoved is cleared only on the next
					// press, so each press scores at most one hit.
					isSend=true;
				}
				isMoved=true;
			}//否则，显示为墨色，移除
			else{

				GameObject.Find("jias").audio.Play();
				// A wrong direction zeroes the countdown, so the next Update makes the monster
				// attack.
				st=0;
				isMoved=true;
	            }
		}
	}

	
	
	
	void OnPress(bool isDown) {
		if (isDown){
			moveDis=0;
		if (Input.touchCount>0){
				startP=(Vector2)Input.GetTouch(0).position;
			}else if (Application.platform==RuntimePlatform.OSXEditor||Application.platform==RuntimePlatform.WindowsEditor){
				startP=(Vector2)Input.mousePosition;
			}
			isMoved=false;
		}else{
			isSend=false;
		}
	}
	//停止刷新
	void StopRefresh(){
		isRefreshStop=true;
	}
	}
