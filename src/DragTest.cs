/*
 * Adds up the distance dragged during one press, shows it on the moveDisL label as a whole number,
 * and resets it on release.
 */
using UnityEngine;

public class DragTest : MonoBehaviour {
	float moveDis;
	void Start () {
	
	}

	void OnDrag(Vector2 delta) {
		moveDis+=delta.magnitude;
		GameObject.Find("moveDisL").GetComponent<UILabel>().text=((int)moveDis).ToString();
	}
	void OnPress(bool isPress) {
		if(!isPress){
			moveDis=0;
		}
	}
}
