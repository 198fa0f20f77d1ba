/*
 * Runs the slow-motion cut mark that boss spawns as its child. After a short sleep the mark
 * appears at a random tilt, and each drag longer than dragDis is compared with that tilt. A
 * matching swipe sends SCut to the boss, re-rolls the tilt and refills st with ever shorter
 * values; a wrong swipe zeroes st. When st runs out, it sends SlowEnd to the boss, darkens the
 * mark, then stops slow motion and destroys itself.
 */
using UnityEngine;

public class bossShangkou : MonoBehaviour{
    /// <summary>
    /// Time left in the phase; curSt is the refill after each hit, and cTime is the fade-in time
    /// for each re-rolled mark.
    /// </summary>
    public float st = 0.7f;
    bool isFi = true;
    float stopTime = 0.1f;
    float curSt = 0.22f;
    float cTime = 0.1f;
    float sleepTime = 0.54f;
    GameObject skk;
    GameObject sk;
    GameObject skg;
    bool isStop;
    GameObject knifeGO;
    bool isAwake;
    bool isRefresh;
    float refreshTime = 0f;
    bool isRefreshStop;
    int CutCount = 0;
    float moveDis;
    bool isSend;
    float dragDis;
    Vector2 startP;
    Vector2 EndP;
    float sangle;
    bool isMoved;
    // Use this for initialization
    void Start () {
        // Screen.height is an int, so this is integer division: 1080 gives 77 pixels.
        dragDis = Screen.height/14;
        sk = transform.Find("sks/sk").gameObject;
        skk = transform.Find("sks/sk/shanghen").gameObject;
        skg = transform.Find("sks/sk/shangheng").gameObject;
        skk.renderer.enabled = false;
        collider.enabled = false;
        skg.renderer.enabled = false;
        
        sangle = Random.Range(0, 180);
        transform.localEulerAngles = new Vector3(50, 0, sangle);
        knifeGO = GameObject.Find("Knife");
    }
    
    // Update is called once per frame
    void Update (){
        st -= Time.deltaTime;
        if(!isAwake){
            sleepTime -= Time.deltaTime;
            if(sleepTime < 0){
                collider.enabled = true;
                skk.renderer.enabled = true;
                iTween.FadeFrom(skk,0,0.12f);
                iTween.ScaleFrom(sk, new Vector3(1f, 0.3f, 1f),0.12f);
                isAwake = true;
            }
        }
        // 0.035 s after a hit, the mark re-arms at a new tilt unless StopRefresh was received.
        if(isRefresh&&!isRefreshStop){
            refreshTime -= Time.deltaTime;
            if(refreshTime < 0){
                sangle = Random.Range(0, 180);
                transform.localEulerAngles = new Vector3(50, 0, sangle);
                iTween.FadeFrom(skk, 0, cTime);
                iTween.ScaleFrom(sk, new Vector3(1f, 0.3f, 1f),cTime);
                collider.enabled = true;
                skg.renderer.enabled = false;
                isRefresh = false;
            }
        }
        if(st < 0&&!isStop){
            transform.parent.gameObject.SendMessage("SlowEnd");
            iTween.ColorTo(skk,new Color(0, 0, 0, 1),0.07f);
            Invoke("End", 0.1f);
            isStop = true;
        }
    }
    void End(){
        GameObject.Find("main").SendMessage("StopSlow", 0f);
        Destroy(gameObject); 
    }
    void OnDrag(Vector2 delta){
        moveDis += delta.magnitude;
        if(moveDis > dragDis&&!isMoved){
            if(Input.touchCount > 0){
                EndP = Input.GetTouch(0).position;
            }
            else{
                if(Application.platform == RuntimePlatform.OSXEditor||
                    Application.platform == RuntimePlatform.WindowsEditor){
                    EndP = Input.mousePosition;
                }
            }
            // Gives a line angle: up maps to 0, and both left and right map to 90.
            float ge = Mathf.Atan2(EndP.y - startP.y, EndP.x - startP.x)*180/3.1415f - 90f;
            if(ge < 0&&ge > -180){
                ge = 180 + ge;
            }
            else if(ge < -180) {
                ge = ge + 360;
            }
			Debug.Log("shangkou_angle=" + ge);
			Debug.Log("shangkou_ssangle=" + sangle);
            // A match is within 45 degrees; the 135 test covers wraparound, so ge 170 with sangle
            // 10 (a difference of 160) still matches.
            if(Mathf.Abs(ge - sangle) < 45f||Mathf.Abs(ge - sangle) > 135f){
                if(!isSend&&!isStop){
                    CutCount++;
                    st = curSt;
                    // Refills shrink from 0.22 to 0.20, 0.18 and so on; after more than three hits
                    // st becomes 0.035 instead.
                    if(curSt > 0.0195f){
                        curSt -= 0.02f;
                    }
                    if(CutCount > 3){
                        st = 0.035f;
                    }
                    if(cTime > 0.04f){
                        cTime -= 0.02f;
                    }
                    
                    refreshTime = 0.035f;
                    isRefresh = true;
                    collider.enabled = false;
                    skg.renderer.enabled = true;
                    iTween.ScaleFrom(skg, new Vector3(0.02f, 0.1f, 0.001f), 0.03f);
                    knifeGO.SendMessage("SlowKan");
                    transform.parent.gameObject.SendMessage("SCut");
                    // isSend allows only one hit per press; OnPress clears it on release.
                    isSend = true;
                }
                isMoved = true;
            }
            else{
                GameObject.Find("jias").GetComponent<AudioSource>().Play();
                // A wrong-angle swipe ends the phase on the next Update.
                st = 0f;
                isMoved = true;
            }
        }
    }
    void OnPress(bool isDown){
        if(isDown){
            moveDis = 0;
            if(Input.touchCount > 0){
                startP = Input.GetTouch(0).position;
            }
            else{
                if(Application.platform == RuntimePlatform.OSXEditor||
                    Application.platform == RuntimePlatform.WindowsEditor){
                    startP = Input.mousePosition;
                }
            }
            isMoved = false;
        }
        else{
            isSend = false;
        }
    }
	/// <summary>
	/// Sent by boss on death; the mark stops re-arming while st still runs out.
	/// </summary>
	void StopRefresh(){
		isRefreshStop = true;
	}
}
