/*
 * Button that ignores clicks for one second after each enable by turning its collider off; a press
 * sets daxia's isPressMenu and a release sends TipBack to main.
 */
using UnityEngine;

public class TipButton : MonoBehaviour {
	
	private daxia _dx;
	private GameObject mainG;
	
	void Start () {
		_dx = GameObject.Find("daxia_main").GetComponent<daxia>();
		mainG = GameObject.Find("main");
	}
	
	void OnEnable()
	{
		collider.enabled = false;
		Invoke("SetCo",1f);
	}
	
	void SetCo()
	{
		collider.enabled = true;
	}
	
	void OnPress(bool isPress)
	{
		if(isPress)
			{_dx.isPressMenu = true;}
		else
			{mainG.SendMessage("TipBack");}
		
	}
}
