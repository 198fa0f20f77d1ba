/*
 * Gives the object one random tumble lasting 0.4 seconds when it starts.
 */
using UnityEngine;

public class hunRo : MonoBehaviour {

	void Start () {
		iTween.RotateBy(gameObject,new Vector3(Random.Range(20,50),Random.Range(-20,20),Random.Range(-40,10)),0.4f);
	}
}
