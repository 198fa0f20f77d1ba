/*
 * Resets the tween, moves the menu up, and opens the eye only while isStart holds.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	[SerializeField]
	private MenuControl _mc;

	void MoveUp(){
		gameObject.GetComponent<TweenTransform>().Reset();
		GameObject.Find("MenuControl").SendMessage("MenuMoveUp");
		if (_mc.isStart){
			GameObject.Find("main").SendMessage("OpenEye");
			_mc.isStart = false;
		}
	}
}
