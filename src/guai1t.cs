/*
 * Sends Look to the parent object when daxia_main enters this trigger, and sends OnBecameInvisible
 * when daxia_main leaves it.
 */
using UnityEngine;

public class guai1t : MonoBehaviour {

	GameObject p;
	// Use this for initialization
	void Start () {
		p=transform.parent.gameObject;
		
	}
	
	void OnTriggerEnter ( Collider collision  )
	{
		//collider就会返回碰到你的物体的信息
		if(collision.gameObject.name=="daxia_main")
		{
			p.SendMessage("Look");
		}
	}
	
	void OnTriggerExit ( Collider collision  )
	{
		//collider就会返回碰到你的物体的信息
		if(collision.gameObject.name=="daxia_main")
		{
			p.SendMessage("OnBecameInvisible");
		}
	}
}
