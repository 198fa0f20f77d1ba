/*
 * Forwards events to the parent object. Contact with daxia_main while isShan is false sends HurtD,
 * a layer 10 hit sends Cut and a layer 14 hit sends Burn. Burn, BoCut and BlowUp messages are
 * passed up as they are.
 */
using UnityEngine;

public class guai1s : MonoBehaviour {

	GameObject p;
	private daxia _dx;
	// Use this for initialization
	void Start () {
		p=transform.parent.gameObject;
		
		_dx=GameObject.Find("daxia_main").GetComponent<daxia>();
	}
	
	void OnTriggerEnter ( Collider collision  )
	{
		//collider就会返回碰到你的物体的信息
		if(!_dx.isShan && collision.gameObject.name=="daxia_main")
		{
			p.SendMessage("HurtD");
		}
		if(collision.gameObject.layer==10)
		{
			p.SendMessage("Cut");
		}
		if(collision.gameObject.layer==14)
		{
			p.SendMessage("Burn");
		}
	}
	
	void Burn()
	{
		p.SendMessage("Burn");
	}
	void BoCut()
	{
		p.SendMessage("BoCut");
	}
	void BlowUp(float bt)
	{
		p.SendMessage("BlowUp",bt);
	}
}
