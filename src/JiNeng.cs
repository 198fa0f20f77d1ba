/*
 * Drives one skill entry in a shop menu. Awake caches the entry's child objects and the scene's
 * MenuControl. Each OnEnable then shows one of three views: locked, offered for sale with its
 * price, or already learned with a star. The view depends on the player's level against LockLevel
 * and on a per-skill PlayerPrefs flag chosen by JnType. BuyJn charges JnPrice through MenuControl.
 * On success it stores the learned flag and switches to the star view; otherwise it asks
 * MenuControl to open the store guide.
 */
using UnityEngine;

public class JiNeng : MonoBehaviour {

	public int JnType; // 技能类型
	public int LockLevel; // 解锁等级
	public int JnPrice; // 技能价格

	private GameObject JnLock;
	private GameObject JnButton;
	private GameObject JnStar;
	private GameObject JnInfo;
	private UILabel JnPriL;

	private MenuControl _mc;

	void Start () {
	
	}

	/// <summary>
	/// The level test passes when GetLv(exp) is at least LockLevel; with LockLevel 5, level 4 stays
	/// locked and level 5 unlocks. Each case reads a flag where 0 means not learned. A JnType
	/// outside 0 to 9 matches no case, so the lock is hidden and the info shown while star and
	/// button keep their last state.
	/// </summary>
	void IniJN(){
		// 初始化技能状态
	
		if (_mc.GetLv(PlayerPrefs.GetInt("exp"))>LockLevel-1){
			// 解锁了
			NGUITools.SetActive(JnLock,false);
			NGUITools.SetActive(JnInfo,true);

			switch (JnType){
			case 0:
				// 二段跳
				if (PlayerPrefs.GetInt("jn_doublejump") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					// The price label is only filled while the buy button is visible, since the
					// label sits under that button.
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 1:
				// 秒杀皮球点数1000
				if (PlayerPrefs.GetInt("jn_1000s") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 2:
				// 拨
				if (PlayerPrefs.GetInt("jn_bo") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 3:
				// 秒杀皮球点数为3000
				if (PlayerPrefs.GetInt("jn_3000s") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 4:
				if (PlayerPrefs.GetInt("jn_jiqi") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 5:
				// 回气符
				if (PlayerPrefs.GetInt("jn_huiqi") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 6:
				// 回血符
				if (PlayerPrefs.GetInt("jn_huixue") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 7:
				// 无敌符
				if (PlayerPrefs.GetInt("jn_wudi") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 8:
				// 闪避符
				if (PlayerPrefs.GetInt("jn_shanbi") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			case 9:
				// 秒杀皮球点数为10000
				if (PlayerPrefs.GetInt("jn_10000s") == 0){
					NGUITools.SetActive(JnStar,false);
					NGUITools.SetActive(JnButton,true);
					JnPriL.text = JnPrice.ToString();
				}else{
					NGUITools.SetActive(JnStar,true);
					NGUITools.SetActive(JnButton,false);
				}
				break;
			}
		}else{
			// 没解锁
			NGUITools.SetActive(JnLock,true);
			NGUITools.SetActive(JnInfo,false);
			// A locked entry hides star and button even if the skill's flag is already set.
			NGUITools.SetActive(JnStar,false);
			NGUITools.SetActive(JnButton,false);
		}
	}
	
	/// <summary>
	/// Runs on every enable, so level gains and purchases made elsewhere show up each time the
	/// panel reopens; Awake has already cached the references by then.
	/// </summary>
	void OnEnable(){
		IniJN();
	}
	
	void Awake() {
		JnLock = transform.FindChild("JnLock").gameObject;
		JnInfo = transform.FindChild("JnInfo").gameObject;
		JnButton = transform.FindChild("JnButton").gameObject;
		JnStar = transform.FindChild("JnStar").gameObject;
		// The price label is looked up inside the button, so renaming either child breaks this
		// path.
		JnPriL = transform.FindChild("JnButton/JnPri").GetComponent<UILabel>();

		// Needs a scene object named MenuControl that carries a MenuControl component.
		_mc = GameObject.Find("MenuControl").GetComponent<MenuControl>();
	}
	
	/// <summary>
	/// Writes the same keys that IniJN reads, so the next refresh also shows the star. JnInfo is
	/// left as it is, and a t outside 0 to 9 changes only the visible children.
	/// </summary>
	void LearnedJn(int t){
		NGUITools.SetActive(JnStar,true);
		NGUITools.SetActive(JnButton,false);
		NGUITools.SetActive(JnLock,false);

		switch (t){
		case 0:
			// 二段跳
			PlayerPrefs.SetInt("jn_doublejump",1);
			break;
		case 1:
			// 秒杀皮球点数1000
			PlayerPrefs.SetInt("jn_1000s",1);
			break;
		case 2:
			// 拨
			PlayerPrefs.SetInt("jn_bo",1);
			break;
		case 3:
			// 秒杀皮球点数3000
			PlayerPrefs.SetInt("jn_3000s",1);
			break;
		case 4:
			PlayerPrefs.SetInt("jn_jiqi",1);
			break;
		case 5:
			// 回气符
			PlayerPrefs.SetInt("jn_huiqi",1);
			break;
		case 6:
			// 回血符
			PlayerPrefs.SetInt("jn_huixue",1);
			break;
		case 7:
			// 无敌符
			PlayerPrefs.SetInt("jn_wudi",1);
			break;
		case 8:
			// 闪避符
			PlayerPrefs.SetInt("jn_shanbi",1);
			break;
		case 9:
			// 秒杀皮球点数10000
			PlayerPrefs.SetInt("jn_10000s",1);
			break;
		}
	}

	void BuyJn(){
		// The skill is recorded only when SpendGolds returns true.
		if (_mc.SpendGolds(JnPrice)){
			LearnedJn(JnType);
			ShareBanding.PlXiuLian();
		}else{
			_mc.SendMessage("OpenStoreGuide");
		}
	}
}
