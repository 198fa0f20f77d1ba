/*
 * Stretches the object's x scale to length times its x scale at Awake.
 */
using UnityEngine;

public class Bar : MonoBehaviour {
	public float length = 1f;
	private Vector3 fullScale;

	void Awake () {
		fullScale = transform.localScale;
	}

	public void SetLength(float l){
		length = l;
		transform.localScale = new Vector3(fullScale.x * l, fullScale.y, fullScale.z);
	}
}
