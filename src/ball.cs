/*
 * Moves this object each frame while arrow keys are held: up and down along its local z, left and
 * right along its local x, at 0.1 units per second.
 */
using UnityEngine;

public class ball : MonoBehaviour {

	
	void Start () {
	
	}
	
	void Update () {
	
		if(Input.GetKey(KeyCode.UpArrow))
		{
			transform.Translate(0,0,0.1f*Time.deltaTime);
		}
		if(Input.GetKey(KeyCode.DownArrow))
		{
			transform.Translate(0,0,-0.1f*Time.deltaTime);
		}
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			transform.Translate(-0.1f*Time.deltaTime,0,0);
		}
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.Translate(0.1f*Time.deltaTime,0,0);
		}
	}
}
