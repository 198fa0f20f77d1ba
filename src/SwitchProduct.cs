/*
 * Runs a horizontal carousel of twelve weapon slots, with slot i at local x = -i. Dragging slides
 * the wuqiList row and clamps it to [-11, 0]; on release OnPress snaps it to a whole slot, and
 * MoveLeft and MoveRight step one slot. Every snap tweens JianInfo to 600 times the row's x,
 * updates the arrow buttons near the ends and shows JianLocker when the slot's PlayerPrefs key
 * reads 0. The isLeftEnabled and isRightEnabled flags mirror the arrows' active state, so
 * SetActive runs only on a change.
 */
using UnityEngine;

public class SwitchProduct : MonoBehaviour
{
	
	/// <summary>
	/// Found by name in Awake; its local x is the carousel position, 0 for the first slot and -11
	/// for the last.
	/// </summary>
	private GameObject Products;
	private GameObject JianInfo;
	private GameObject leftB;
	private GameObject rightB;
	/// <summary>
	/// Starts false to match leftB being hidden in Awake; isRightEnabled starts true because rightB
	/// stays visible.
	/// </summary>
	private bool isLeftEnabled;
	private bool isRightEnabled = true;
	/// <summary>
	/// Row x captured when the press begins; on release it tells which way the drag went.
	/// </summary>
	private float last_x;
	/// <summary>
	/// Slot i's PlayerPrefs key is at index i, so the twelve names cover x from 0 to -11.
	/// </summary>
	private BetterList<string> JnNamejList = new BetterList<string>();
	private GameObject JianLocker;

    // Use this for initialization
	void Start ()
	{
		NGUITools.SetActive(JianLocker,false);
		JnNamejList.Add("jian1_j");
		JnNamejList.Add("jian2_j");
		JnNamejList.Add("jian3_j");
		JnNamejList.Add("jian4_j");
		JnNamejList.Add("jian5_j");
		JnNamejList.Add("jian6_j");
		JnNamejList.Add("jian7_j");
		JnNamejList.Add("jian8_j");
		JnNamejList.Add("jian9_j");
		JnNamejList.Add("jian10_j");
		JnNamejList.Add("jian11_j");
		JnNamejList.Add("jian12_j");
	}
	
	void Awake()
	{
		Products = GameObject.Find("wuqiList");
		JianInfo = GameObject.Find("JianInfo");
		leftB = GameObject.Find("leftB");
		rightB = GameObject.Find("rightB");
		JianLocker = GameObject.Find("JianLocker");
		NGUITools.SetActive(leftB,false);
	}
	

    void OnDrag(Vector2 delta)
    {
        // Translate moves along the row's own x axis; a drag delta of 100 moves it 0.15 units.
        Products.transform.Translate(0.0015f*delta.x,0f,0f);

		// Clamping keeps the row inside the twelve slots and resets y and z to 0 whenever it hits
		// an end.
		if(Products.transform.localPosition.x > 0f)
			Products.transform.localPosition = new Vector3(0f,0f,0f);
		else if(Products.transform.localPosition.x < -11f)
			Products.transform.localPosition = new Vector3(-11f,0f,0f);
		
		// The left arrow appears once the row is more than 0.7 past the first slot; the right
		// arrow hides within 0.7 of the last slot at -11.
		if(Products.transform.localPosition.x > -0.7f)
		{
			if(this.isLeftEnabled)
			{
				NGUITools.SetActive(leftB,false);
				this.isLeftEnabled = false;
			}
		}
		else
		{
			if(!this.isLeftEnabled)
			{
				NGUITools.SetActive(leftB,true);
				this.isLeftEnabled = true;
			}
		}
		
		if(Products.transform.localPosition.x < -10.3f)
		{
			if(this.isRightEnabled)
			{
				NGUITools.SetActive(rightB,false);
				this.isRightEnabled = false;
			}
		}
		else
		{
			if(!this.isRightEnabled)
			{
				NGUITools.SetActive(rightB,true);
				this.isRightEnabled = true;
			}
		}
		
		
    }
	
	void OnPress(bool isPressed)
	{
		if(!isPressed)
		{
			// Tenths digit of the distance from slot 0: x = -3.46 gives 34.6, truncated to 34, and
			// 34 % 10 = 4.
			int num2 = (int)(-10*Products.transform.localPosition.x)%10;
			// When the row moved toward slot 0, it snaps to the more negative slot only if the
			// tenths digit is above 7: x = -3.86 goes to -4, x = -3.79 goes to -3.
			if(Products.transform.localPosition.x > this.last_x)
			{
				if(num2 > 7)
				{
					// (int)(10*x)/10 is integer division, which truncates toward zero: -38 / 10 =
					// -3, and minus 1 gives -4.
					float new_x = (int)(10*Products.transform.localPosition.x)/10-1;
					iTween.MoveTo(Products	,iTween.Hash("x"	,new_x      ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					iTween.MoveTo(JianInfo	,iTween.Hash("x"	,600*new_x  ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					// Arrows are updated only when the snap lands on slot 0, 1, 10 or 11; landings
					// elsewhere leave them as OnDrag set them.
					if(new_x == 0)
					{
						if(this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,false);
							this.isLeftEnabled = false;
						}
					}
					else if(new_x == -11)
					{
						if(this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,false);
							this.isRightEnabled = false;
						}					
						
					}
					else if(new_x == -10)
					{
						
						if(!this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,true);
							this.isRightEnabled = true;
						}						
					}
					else if(new_x == -1)
					{
						if(!this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,true);
							this.isLeftEnabled = true;
						}
					}
					// PlayerPrefs.GetInt returns 0 for a key never saved, so a slot whose key was
					// never set shows the lock; the index -new_x runs from 0 to 11 within the
					// clamp.
					if(PlayerPrefs.GetInt(JnNamejList[(int)(-1*new_x)]) == 0)
					{
						NGUITools.SetActive(JianLocker,true);
					}
					else
					{
						NGUITools.SetActive(JianLocker,false);
					}
				}
				else
				{
					float new_x = (int)(10*Products.transform.localPosition.x)/10;
					iTween.MoveTo(Products	,iTween.Hash("x"	,new_x        ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					iTween.MoveTo(JianInfo	,iTween.Hash("x"	,600*new_x    ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					if(new_x == 0)
					{
						if(this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,false);
							this.isLeftEnabled = false;
						}
					}
					else if(new_x == -11)
					{
						if(this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,false);
							this.isRightEnabled = false;
						}					
						
					}
					else if(new_x == -10)
					{
						
						if(!this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,true);
							this.isRightEnabled = true;
						}						
					}
					else if(new_x == -1)
					{
						if(!this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,true);
							this.isLeftEnabled = true;
						}
					}
					if(PlayerPrefs.GetInt(JnNamejList[(int)(-1*new_x)]) == 0)
					{
						NGUITools.SetActive(JianLocker,true);
					}
					else
					{
						NGUITools.SetActive(JianLocker,false);
					}
				}
			}
			else
			{				
				// When the row moved away from slot 0 or not at all, a tenths digit of 4 or more
				// advances to the more negative slot: -3.45 goes to -4, -3.35 to -3. At the clamp
				// x = -11 the digit is 0, so the row stays at -11.
				if(num2 > 3)
				{
					float new_x = (int)(10*Products.transform.localPosition.x)/10-1;
					iTween.MoveTo(Products	,iTween.Hash("x"	,new_x      ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					iTween.MoveTo(JianInfo	,iTween.Hash("x"	,600*new_x  ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					if(new_x == 0)
					{
						if(this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,false);
							this.isLeftEnabled = false;
						}
					}
					else if(new_x == -11)
					{
						if(this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,false);
							this.isRightEnabled = false;
						}					
						
					}
					else if(new_x == -10)
					{
						
						if(!this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,true);
							this.isRightEnabled = true;
						}						
					}
					else if(new_x == -1)
					{
						if(!this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,true);
							this.isLeftEnabled = true;
						}
					}
					if(PlayerPrefs.GetInt(JnNamejList[(int)(-1*new_x)]) == 0)
					{
						NGUITools.SetActive(JianLocker,true);
					}
					else
					{
						NGUITools.SetActive(JianLocker,false);
					}
				}
				else
				{
					float new_x = (int)(10*Products.transform.localPosition.x)/10;
					iTween.MoveTo(Products	,iTween.Hash("x"	,new_x      ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					iTween.MoveTo(JianInfo	,iTween.Hash("x"	,600*new_x  ,"y",0    ,"z",0,"time",0.10f,"islocal",true));
					if(new_x == 0)
					{
						if(this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,false);
							this.isLeftEnabled = false;
						}
					}
					else if(new_x == -11)
					{
						if(this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,false);
							this.isRightEnabled = false;
						}					
						
					}
					else if(new_x == -10)
					{
						
						if(!this.isRightEnabled)
						{
							NGUITools.SetActive(rightB,true);
							this.isRightEnabled = true;
						}						
					}
					else if(new_x == -1)
					{
						if(!this.isLeftEnabled)
						{
							NGUITools.SetActive(leftB,true);
							this.isLeftEnabled = true;
						}
					}
					if(PlayerPrefs.GetInt(JnNamejList[(int)(-1*new_x)]) == 0)
					{
						NGUITools.SetActive(JianLocker,true);
					}
					else
					{
						NGUITools.SetActive(JianLocker,false);
					}
				}
			}
			
			Debug.Log("drag stop");
		}
		else
		{
			this.last_x = Products.transform.localPosition.x;
		}
	}
	
	
	/// <summary>
	/// Steps one slot toward slot 0 over 0.25 seconds; adding 0.3 before truncating absorbs small
	/// float error, so x = -3.0 gives -2.7, truncated to -2, and x = 0 stays at 0.
	/// </summary>
	void MoveLeft()
	{
		float new_x = (int)(10*(Products.transform.localPosition.x+0.3f))/10;
		iTween.MoveTo(Products	,iTween.Hash("x"	,new_x		,"y",0    ,"z",0,"time",0.25f,"islocal",true));
		iTween.MoveTo(JianInfo	,iTween.Hash("x"	,600*new_x	,"y",0    ,"z",0,"time",0.25f,"islocal",true));
		if(new_x == 0)
		{
			if(this.isLeftEnabled)
			{
				NGUITools.SetActive(leftB,false);
				this.isLeftEnabled = false;
			}
		}
		else if(new_x == -10)
		{
			if(!this.isRightEnabled)
			{
				NGUITools.SetActive(rightB,true);
				this.isRightEnabled = true;
			}						
		}
		if(PlayerPrefs.GetInt(JnNamejList[(int)(-1*new_x)]) == 0)
		{
			NGUITools.SetActive(JianLocker,true);
		}
		else
		{
			NGUITools.SetActive(JianLocker,false);
		}
	}
	
	/// <summary>
	/// Steps one slot away from slot 0: x = -3.0 gives -3.3, then -33 / 10 = -3, and minus 1 is -4.
	/// At x = -11 the index would be 12, past the twelve names; rightB is hidden there.
	/// </summary>
	void MoveRight()
	{
		float new_x = (int)(10*(Products.transform.localPosition.x-0.3f))/10-1;
		iTween.MoveTo(Products	,iTween.Hash("x"	,new_x		,"y",0    ,"z",0,"time",0.25f,"islocal",true));
		iTween.MoveTo(JianInfo	,iTween.Hash("x"	,600*new_x  ,"y",0    ,"z",0,"time",0.25f,"islocal",true));
		if(new_x == -11)
		{
			if(this.isRightEnabled)
			{
				NGUITools.SetActive(rightB,false);
				this.isRightEnabled = false;
			}					
			
		}
		else if(new_x == -1)
		{
			if(!this.isLeftEnabled)
			{
				NGUITools.SetActive(leftB,true);
				this.isLeftEnabled = true;
			}
		}
		if(PlayerPrefs.GetInt(JnNamejList[(int)(-1*new_x)]) == 0)
		{
			NGUITools.SetActive(JianLocker,true);
		}
		else
		{
			NGUITools.SetActive(JianLocker,false);
		}
	}
}
