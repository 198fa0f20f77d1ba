/*
 * Fires once: when daxia_main comes within 24 units ahead in z and the game is not paused, it
 * spawns the penhuo2 resource as its child, one unit up and one unit toward dx_x. It destroys
 * itself once 12 units behind.
 */
using UnityEngine;

public class penhuo : MonoBehaviour {
	private daxia _dx;
	private GameObject daxiaM;
	private SceneControl _sc;
	private bool isShoot;
	private Object huo;
	// Use this for initialization
	void Start () {
		daxiaM = GameObject.Find("daxia_main");
		_dx = daxiaM.GetComponent<daxia>();
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
		huo = Resources.Load("penhuo2");
	}
	
	// Update is called once per frame
	void Update () {
		if (_sc.isGameSus == false) {
			if(transform.position.z - daxiaM.transform.position.z < -12f){
				Destroy(gameObject);
			}
			else if (transform.position.z - daxiaM.transform.position.z < 24f && isShoot == false) {
				// The side of dx_x sets the offset and facing. When x values are equal, the else
				// branch spawns at -1 x, turned 180 degrees about y.
				if(transform.position.x < _dx.dx_x){
					GameObject h1 = (GameObject)Instantiate(huo,transform.position + new Vector3(1,1,0),Quaternion.identity);
					h1.transform.parent = transform;
				}
				else{
					Quaternion rt = Quaternion.identity;
					rt.eulerAngles = new Vector3(0,180,0);
					GameObject h1 = (GameObject)Instantiate(huo,transform.position + new Vector3(-1,1,0),rt);
					h1.transform.parent = transform;
				}
				isShoot = true;
			}
		}
	}
}
