/*
 * Shows and enables the hidden child "Cube" only while SceneControl.isBu is set, and destroys the
 * piece once it is more than 18 units behind "main" on z. AddBaohe spawns a "bbaohe" box in one
 * call out of eight.
 */
using UnityEngine;

public class suiRoad_bagua : MonoBehaviour {
	private GameObject xxx;
	private float dis;
	private SceneControl _sc;
	private GameObject cube;
	// Use this for initialization
	void Start () {
		xxx = GameObject.Find("main");
		_sc = xxx.GetComponent<SceneControl>();
		cube = transform.FindChild("Cube").gameObject;
		cube.renderer.enabled = false;
		cube.collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(_sc.isBu){
			// The collider state stands in for the shown flag, so toggling happens only on a
			// change.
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
	void AddBaohe () {
		if(Random.Range(0,8) == 0){
			Instantiate(Resources.Load("bbaohe"),transform.position + new Vector3(0f,0.7f,1f),Quaternion.identity);
		}
	}
}
