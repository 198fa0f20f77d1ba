using UnityEngine;

public class hunM : MonoBehaviour {

	// Use this for initialization
	void Start () {
		rigidbody.AddExplosionForce(10,transform.position,3);
}
	
	// Update is called once per frame
	void Update () {
		if (transform.childCount==0){
			Destroy(gameObject);
		}
	}
}
