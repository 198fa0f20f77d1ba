/*
 * Boost pickup: touching daxia_main sends it ChongCi with a duration, then the pickup is
 * destroyed, as it also is once off-screen.
 */
using UnityEngine;

public class ChongCi : MonoBehaviour {

	private float chongciTime;
	
	void Start () {
		// An unset key reads 0 and gives 6; levels 1 to 4 give 10 to 25; any other value leaves 0.
		switch(PlayerPrefs.GetInt("chongciLevel"))
		{
		case 0:
			chongciTime = 6f;
			break;
		case 1:
			chongciTime = 10f;
			break;
		case 2:
			chongciTime = 15f;
			break;
		case 3:
			chongciTime = 20f;
			break;
		case 4:
			chongciTime = 25f;
			break;
		}
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "daxia_main")
		{
			other.gameObject.SendMessage("ChongCi",chongciTime);
			Destroy(this.gameObject);
		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}
}
