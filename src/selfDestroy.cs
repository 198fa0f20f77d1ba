/*
 * Destroys its object once it has existed more than half a second and has no children left.
 */
using UnityEngine;

public class selfDestroy : MonoBehaviour {
	private float bt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bt += Time.deltaTime;
		if(bt > 0.5f && transform.childCount == 0){
			Destroy(gameObject);
		}
	}
}
