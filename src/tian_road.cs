/*
 * Road piece that rolls once at start for a child spawn: a prop 8 units ahead or an item box to
 * one side, plus a rare godray. It destroys itself once it is lifeDis behind "main". Item boxes
 * and the ttianzs22 prop are rationed by cooldowns held on SceneControl, so all pieces share those
 * limits.
 */
using UnityEngine;

public class tian_road : MonoBehaviour {
	private GameObject xxx;
	private float dis;
	private Object zs1;
	private Object zs2;
	private Object zs3;
	private Object godray;
	private bool isBaohe;
	private bool isZS;
	private SceneControl _sc;
	private bool isFb;
	public float lifeDis = -18f;
	// Use this for initialization
	void Start () {
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
		zs1 = Resources.Load("tian_road/ttianzs1");
		if(Random.Range(0,3) == 0){
			zs2 = Resources.Load("tian_road/ttianzs2");
		}else if(_sc.isFirst || _sc.isSwitch){
			zs2 = Resources.Load("tian_road/ttianzs2");
		}else{
			zs2 = Resources.Load("tian_road/ttianzs22");
			isFb = true;
		}
		// b runs from 0 to 24. A value of 17 is the item-box roll (1 in 25), which is skipped on
		// the first run or while daojuCD is not below zero. Values 0 to 3 are a prop roll (4 in
		// 25).
		int b = Random.Range(0,25);
		if(b == 17){
			if(_sc.daojuCD < 0f && !_sc.isFirst){
				zs3 = Resources.Load("tian_road/ttianzs3");
				isBaohe = true;
				_sc.daojuCD = 20f;
			}
		}
		else if(b < 4){
			isZS = true;
		}
		// Range(45,64) yields 19 integers, so the godray appears about one time in 19.
		if(Random.Range(45,64) == 49){
			GameObject go = (GameObject)Instantiate(Resources.Load("godray"),transform.position,Quaternion.identity);
			go.transform.parent = transform;	
		}
		if(isZS){
			int sc = Random.Range(0,2);
			switch(sc){
			case 0:
				GameObject go1 = (GameObject)Instantiate(zs1,transform.position + new Vector3(0f,0f,8f),Quaternion.identity);
				go1.transform.parent = transform;
				break;
			case 1:
				if(isFb){
					if(_sc.feiBiaoCD < 0f){
						GameObject go2 = (GameObject)Instantiate(zs2,transform.position + new Vector3(0f,0f,8f),Quaternion.identity);
						go2.transform.parent = transform;
						_sc.feiBiaoCD = 16f;
					}
				}else{
					GameObject go2 = (GameObject)Instantiate(zs2,transform.position + new Vector3(0f,0f,8f),Quaternion.identity);
					go2.transform.parent = transform;
				}
				break;
			}
		}else if(isBaohe){
			int ddd = Random.Range(0,2);
			switch(ddd){
			case 0:
				// The item box is placed 5 units to the left or right, with a whole-number z shift
				// from -3 to 2.
				GameObject go1 = (GameObject)Instantiate(zs3,transform.position + new Vector3(5f,0f,Random.Range(-3,3)),Quaternion.identity);
				go1.transform.parent = transform;
				break;
			case 1:
				GameObject go2 = (GameObject)Instantiate(zs3,transform.position + new Vector3(-5f,0f,Random.Range(-3,3)),Quaternion.identity);
				go2.transform.parent = transform;
				break;
			}
		}
		xxx = GameObject.Find("main");
	}
	
	// Update is called once per frame
	void Update () {
		dis = transform.position.z - xxx.transform.position.z;
		if(dis < lifeDis)	Destroy(gameObject);
	}
}
