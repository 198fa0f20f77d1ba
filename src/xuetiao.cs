using UnityEngine;

public class xuetiao : MonoBehaviour {
	private Transform caT;
	private float t=0.3f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		t-=Time.deltaTime;
		if (t<0){
			transform.parent=null;
		}
	}
}
