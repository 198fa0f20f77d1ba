/*
 * Keeps the object at least 0.6 above a stored floor height once it drops below 0.4 above it;
 * ChangeY sets that floor and forwards it to the Cameras object.
 */
using UnityEngine;

public class follow : MonoBehaviour {
	private float fl_y=0;
	void Start () {
	
	}
	
	void Update () {
		if(transform.position.y<fl_y+0.4f){
			Vector3 ori = transform.localPosition;
			transform.localPosition=new Vector3(ori.x,fl_y+0.6f,0);
		}
	}

	void ChangeY(float y){
		fl_y=y;
		GameObject.Find("Cameras").SendMessage("ChangeY",y);
		}

}
