/*
 * Pickup that, when daxia_main enters, raises the saved reborn count by one, plays hunshis if
 * sound is on, sends BaoGuang and destroys itself.
 */
using UnityEngine;

public class hunshi : MonoBehaviour {
	
	private SceneControl _sc;
	
	void Start () {
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "daxia_main")
		{
			// A missing key reads 0, so the first pickup saves 1.
			int rebornNum = PlayerPrefs.GetInt("reborn");
			rebornNum+=1;
			PlayerPrefs.SetInt("reborn",rebornNum);
			
			if(_sc.isYinxiaoOn)
			{
				GameObject.Find("hunshis").GetComponent<AudioSource>().Play();
			}
			other.gameObject.SendMessage("BaoGuang");
			
			Destroy(this.gameObject);
		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}
}
