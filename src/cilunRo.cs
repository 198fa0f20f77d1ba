using UnityEngine;

public class cilunRo : MonoBehaviour {
	private SceneControl _sc;

	void Start () {
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
	}
	
	// Update is called once per frame
	void Update () {
		if (_sc.isGameSus == false) {
			transform.Rotate (40 * Time.deltaTime, 0, 0);
		}
	}
}
