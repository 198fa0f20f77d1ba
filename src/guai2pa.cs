using UnityEngine;
//怪物类
public class guai2pa : MonoBehaviour {
	private SceneControl _sc;

	private float cd=0.2f;
	// Use this for initialization
	void Start () {
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
