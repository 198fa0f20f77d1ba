/*
 * Drives one sword card in a shop, with sword indices 0 to 11 mapped to prefs keys jian1 to
 * jian12. A key ending in _j marks the sword as unlocked; the plain key marks it as bought, and
 * jianType holds the equipped index. OnEnable picks one of four views: locked, for sale, owned, or
 * equipped. BuyJian and ZbJian switch views directly and update the prefs. For card 11, Start
 * unlocks the last sword once the other eleven are bought.
 */
using UnityEngine;

public class JianInfo : MonoBehaviour {

	public int JianType; // 剑的类型
	public int JianPrice;
	
	private GameObject UnlockInfo;
	private GameObject BuyInfo;
	private GameObject ZbInfo;
	private GameObject YZbInfo;
	private GameObject JianIntro;
	private UILabel JnPriL;
	
	private MenuControl _mc;
	
	BetterList<string> JnNameList = new BetterList<string>();
	BetterList<string> JnNamejList = new BetterList<string>();

	void Start () {
		// 检测是否已获得其余全部的剑
		if (JianType == 11 && PlayerPrefs.GetInt("jian12_j") == 0){
			int num =0;
			// The bound size-1 skips the last name, so only jian1 to jian11 are counted.
			for (int i=0;i<JnNameList.size-1;i++){
				if (PlayerPrefs.GetInt(JnNameList[i]) == 1){
					num ++;
				}
			}
			// Start runs after OnEnable, so this card still shows the locked view until it is next
			// enabled.
			if (num == 11){
				PlayerPrefs.SetInt("jian12_j",1);
			}
		}
	}
	
	void IniJN(){
		// JianType indexes both lists, so it must be between 0 and 11.
		if (PlayerPrefs.GetInt(JnNamejList[JianType])==0){
			// 未解锁
			NGUITools.SetActive(UnlockInfo,true);
			NGUITools.SetActive(BuyInfo,false);
			NGUITools.SetActive(JianIntro,false);
			NGUITools.SetActive(ZbInfo,false);
			NGUITools.SetActive(YZbInfo,false);
		}else{
			if (PlayerPrefs.GetInt(JnNameList[JianType])==0){
				// 没买
				NGUITools.SetActive(UnlockInfo,false);
				NGUITools.SetActive(BuyInfo,true);
				NGUITools.SetActive(JianIntro,true);
				NGUITools.SetActive(ZbInfo,false);
				NGUITools.SetActive(YZbInfo,false);
			}else{
				// The equipped check comes before the owned check, so an equipped sword shows the
				// equipped view, not the equip button.
				if (PlayerPrefs.GetInt("jianType") == JianType){
					// 已装备
					NGUITools.SetActive(UnlockInfo,false);
					NGUITools.SetActive(BuyInfo,false);
					NGUITools.SetActive(JianIntro,true);
					NGUITools.SetActive(ZbInfo,false);
					NGUITools.SetActive(YZbInfo,true);
				}else if (PlayerPrefs.GetInt(JnNameList[JianType]) == 1){
					// 已获得
					NGUITools.SetActive(UnlockInfo,false);
					NGUITools.SetActive(BuyInfo,false);
					NGUITools.SetActive(JianIntro,true);
					NGUITools.SetActive(ZbInfo,true);
					NGUITools.SetActive(YZbInfo,false);
				}
			}
		}
	}

	void OnEnable(){
		IniJN();
	}
	
	void Awake() {
		BuyInfo = transform.FindChild("BuyInfo").gameObject;
		JianIntro = transform.FindChild("jianIntro").gameObject;
		UnlockInfo = transform.FindChild("UnlockInfo").gameObject;
		ZbInfo = transform.FindChild("ZbInfo").gameObject;
		YZbInfo = transform.FindChild("YZbInfo").gameObject;
		JnPriL = transform.FindChild("BuyInfo/priceL").gameObject.GetComponent<UILabel>();
		// The price text is set once here, from the inspector value of JianPrice.
		JnPriL.text = JianPrice.ToString();
		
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
		
		JnNameList.Add("jian1");
		JnNameList.Add("jian2");
		JnNameList.Add("jian3");
		JnNameList.Add("jian4");
		JnNameList.Add("jian5");
		JnNameList.Add("jian6");
		JnNameList.Add("jian7");
		JnNameList.Add("jian8");
		JnNameList.Add("jian9");
		JnNameList.Add("jian10");
		JnNameList.Add("jian11");
		JnNameList.Add("jian12");
		
		_mc = GameObject.Find("MenuControl").GetComponent<MenuControl>();
	}
	
	void BuyJian(){
		if (_mc.SpendGolds(JianPrice)){
			PlayerPrefs.SetInt(JnNameList[JianType],1);
			NGUITools.SetActive(UnlockInfo,false);
			NGUITools.SetActive(BuyInfo,false);
			NGUITools.SetActive(JianIntro,true);
			NGUITools.SetActive(ZbInfo,true);
			NGUITools.SetActive(YZbInfo,false);
			ShareBanding.PlWuQi();
		}else{
			_mc.SendMessage("OpenStoreGuide");
			// When gold is short, it also sets the depth of the camera named WuqiCamera to 0.
			GameObject.Find("WuqiCamera").GetComponent<Camera>().depth = 0;
		}
	}
	
	/// <summary>
	/// MenuControl.UnZbJian runs first, before this card shows itself as equipped and stores its
	/// index in jianType.
	/// </summary>
	void ZbJian(){
		// 先卸下当前装备的剑
		_mc.UnZbJian();

		NGUITools.SetActive(UnlockInfo,false);
		NGUITools.SetActive(BuyInfo,false);
		NGUITools.SetActive(JianIntro,true);
		NGUITools.SetActive(ZbInfo,false);
		NGUITools.SetActive(YZbInfo,true);
		PlayerPrefs.SetInt("jianType",JianType);
	}
	
	/// <summary>
	/// Reverts to the owned view with the equip option; jianType is not changed here.
	/// </summary>
	void UnZbJian(){
		NGUITools.SetActive(UnlockInfo,false);
		NGUITools.SetActive(BuyInfo,false);
		NGUITools.SetActive(JianIntro,true);
		NGUITools.SetActive(ZbInfo,true);
		NGUITools.SetActive(YZbInfo,false);
	}
}
