/*
 * Shows a level from 0 to 5 on slider L1, in steps of 0.2.
 */
using UnityEngine;

public class Levels : MonoBehaviour {
	private UISlider l1;
	private UISlider l2;
	private UISlider l3;
	private UISlider l4;

	void Start () 
	{
	}
	
	void OnEnable(){
		l1 = transform.FindChild("L1").GetComponent<UISlider>();
	}
	
	void SetLevel(float n){
		// Truncates, then caps at 5; 3.7 gives 0.6. Negatives match no case.
		int num = (int)n;
		if (num>5){
			num=5;
		}
		switch (num){
		case 0:
			l1.sliderValue = 0;
			break;
		case 1:
			l1.sliderValue = 0.2f;
			break;
		case 2:
			l1.sliderValue = 0.4f;
			break;
		case 3:
			l1.sliderValue = 0.6f;
			break;
		case 4:
			l1.sliderValue = 0.8f;
			break;
		case 5:
			l1.sliderValue = 1f;
			break;
		}
	}
}
