/*
 * Road piece that may spawn one child prop 8 units ahead at start. It shows its hidden child
 * "Cube" only while SceneControl.isBu is set, and destroys itself once it is 18 units behind
 * "main".
 */
using UnityEngine;

public class tian_proad : MonoBehaviour {
	private GameObject xxx;
	private float dis;
	private SceneControl _sc;
	private GameObject cube;
	private Object zs1;
	private Object zs2;
	private Object zs3;
	private bool isZS;
	private bool isFb;
	public float lifeTime = 11f;
	// Use this for initialization
	void Start () {
		xxx = GameObject.Find("main");
		_sc = xxx.GetComponent<SceneControl>();
		zs1 = Resources.Load("tian_road/ttianzs1");
		// One time in three, or on the first run, or while isSwitch is set, the plain ttianzs2 is
		// used; otherwise ttianzs22 is used, and it is rationed by a shared cooldown.
		if(Random.Range(0,3) == 0){
			zs2 = Resources.Load("tian_road/ttianzs2");
		}else if(_sc.isFirst || _sc.isSwitch){
			zs2 = Resources.Load("tian_road/ttianzs2");
		}else{
			zs2 = Resources.Load("tian_road/ttianzs22");
			isFb = true;
		}
		int b = Random.Range(0,19);
		// b is 0 to 18, so values 0 to 3 give a 4-in-19 chance of any prop.
		if(b < 4){
			isZS = true;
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
					// ttianzs22 spawns only if the shared cooldown is below zero. It then sets the
					// cooldown to 16, so other pieces skip this variant until the cooldown drops
					// below zero again; otherwise nothing spawns.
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
		}
		cube = transform.FindChild("Cube").gameObject;
		cube.renderer.enabled = false;
		cube.collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(_sc.isBu){
				if(!cube.collider.enabled){
					cube.renderer.enabled = true;
					cube.collider.enabled = true;
				}
			}else{
				if(cube.collider.enabled){
					cube.renderer.enabled = false;
					cube.collider.enabled = false;
				}
			}
		dis = transform.position.z - xxx.transform.position.z;
		if(dis < -18)	Destroy(gameObject);
	}
}
