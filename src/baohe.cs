/*
 * Box that, when daxia_main enters, plays the baohes sound if the scene's isYinxiaoOn is set,
 * spawns the hun5 resource where it stood and destroys itself.
 */
using UnityEngine;

public class baohe : MonoBehaviour {
	
	private SceneControl _sc;
	
	void Start () {
		
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "daxia_main")
		{
			if(_sc.isYinxiaoOn)
			{
				GameObject.Find("baohes").GetComponent<AudioSource>().Play();
			}
			Instantiate(Resources.Load("hun5"),this.transform.position,Quaternion.identity);
			Destroy(this.gameObject);

		}
	}
}
