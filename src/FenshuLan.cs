/*
 * Every fifth unpaused frame, checks whether the label text's length has changed and, if so,
 * tweens the backing object's local x over 0.3 seconds, keeping y and z at their starting values.
 */
using UnityEngine;

public class FenshuLan : MonoBehaviour {
	[SerializeField]
	GameObject backT;
	[SerializeField]
	UILabel textT;
	Vector3 ini_p;
	public float ini_x;
	public float max_x;
	public float min_x;
	int lastLength=1;
	int updateCount=0;
	SceneControl _sc;
	void Start () {
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
		ini_p=backT.transform.localPosition;
	}
	void Update () {
		if(!_sc.isGameSus){
			updateCount++;
		}
		if(updateCount==5){
			if(textT.text.Length!=lastLength){
				// Each character beyond the first moves the backing 20 units left; for example, 3
				// characters give ini_x - 40. A target outside min_x and max_x leaves lastLength
				// unchanged, so the move is tried again on each later check.
				float total=ini_x-(textT.text.Length-1)*20;
				if(total>min_x&&total<max_x){
					iTween.MoveTo(backT,iTween.Hash("x",total,"Y",ini_p.y,"z",ini_p.z,"time",0.3f,"islocal",true));
					lastLength=textT.text.Length;
				}
			}
			updateCount=0;
		}
	}
}
