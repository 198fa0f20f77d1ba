/*
 * Road piece whose child "Cube" is shown and collidable only while SceneControl.isBu is true.
 * Update checks this every frame and destroys the piece once it is more than 18 units behind
 * "main" on z.
 */
using UnityEngine;

public class proad : MonoBehaviour {
	private GameObject xxx;
	private float dis;
	private SceneControl _sc;
	private GameObject cube;
	public float lifeTime = 11f;
	// Use this for initialization
	void Start () {
		xxx = GameObject.Find("main");
		_sc = xxx.GetComponent<SceneControl>();
		// Start hides the block, so a piece spawned while isBu is already set shows it on its
		// first Update.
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
