/*
 * Runs the main menu and its store. Awake caches every panel by scene name, and Start hides them
 * all, creates the banner, counts launches to pace the rating prompt and a full-screen ad, and
 * asks the offer wall for its balance. The store methods load gear levels from PlayerPrefs, charge
 * gold through SpendGolds and redraw the hero's stats through RefreshHeroInfo and the GetLv,
 * GetAtt, GetXue, GetMo and GetRen formulas. Spendable gold is the sum of the PlayerPrefs keys
 * golds and extra_golds. Offer-wall callbacks overwrite or add to extra_golds, and any part of a
 * purchase taken from it is reported through WanpuAndroid.SpendPoints. The flags isMenuOpen,
 * isWuqiOpen, isClose, isMessMActive and isBuActive record which panels are showing, and the
 * methods read them to decide what to hide or redraw.
 */
using System.Collections;using UnityEngine;
public class MenuControl : MonoBehaviour
{
	/// <summary>
	/// Panel and widget references, all filled by GameObject.Find in Awake. Find only returns
	/// active objects, so these objects must be active in the scene when Awake runs, before IniMenu
	/// hides them.
	/// </summary>
	private GameObject MainMenu;
	private GameObject HomeM;
	private GameObject StoreM;
	private GameObject BottomM;
	private GameObject GetGoldsM;
	private GameObject MessageBoxM;
	private GameObject MessageBu;
	private GameObject ConfirmM1;
	private GameObject ConfirmM2;
	private GameObject ConfirmM3;
	private GameObject StatM;
	private GameObject WuqiM;
	/// <summary>
	/// Each gear line has an Add button and a Max marker, and SetSword, SetArmor, SetXue and SetMo
	/// swap them when that line reaches level 5.
	/// </summary>
	private GameObject xueAdd;
	private GameObject xueMax;
	private GameObject moAdd;
	private GameObject moMax;
	private GameObject armorAdd;
	private GameObject armorMax;
	private GameObject swordAdd;
	private GameObject swordMax;
	private GameObject HomeBackB;
	private GameObject GetGbackB1;
	private GameObject GetGbackB2;
	private GameObject StartB;
	private GameObject bgmBt;
	private GameObject bgmBf;
	private GameObject yinxiaoBf;
	private GameObject yinxiaoBt;
	private GameObject jcBf;
	private GameObject jcBt;
	/// <summary>
	/// Five message lines inside MessageBoxM. ShowMessage shows exactly one of them, or none for
	/// code 5.
	/// </summary>
	private GameObject messageL1;
	private GameObject messageL2;
	private GameObject messageL3;
	private GameObject messageL4;
	private GameObject messageL5;
	/// <summary>
	/// Set in the Inspector, not found by name. IniMenu hides it, and the OpenMainMenu methods show
	/// it only when the object named main sits at z exactly 0.
	/// </summary>
	[SerializeField]
	private GameObject StartRun;
	/// <summary>
	/// Gold price of the next upgrade on each gear line, set from the current level by SetSword,
	/// SetArmor, SetXue and SetMo.
	/// </summary>
	private int swordPri;
	private int armorPri;
	private int xuePri;
	private int moPri;
	/// <summary>
	/// Upgrade levels from 0 to 5, loaded from PlayerPrefs in Ini. The Up methods stop at 5.
	/// </summary>
	private int swordLevel;
	private int armorLevel;
	private int xueLevel;
	private int moLevel;
	/// <summary>
	/// These flags mirror whether MessageBoxM and MessageBu are shown, so ShowMessage and CloseMess
	/// call SetActive only when the state changes.
	/// </summary>
	private bool isBuActive;
	private bool isMessMActive;
	/// <summary>
	/// True while the menu is up. The offer-wall balance callbacks redraw the gold labels only
	/// then.
	/// </summary>
	private bool isMenuOpen;
	/// <summary>
	/// True while WuqiM has replaced HomeM. GetMoreGold and CloseStoreGuide read it to decide what
	/// to hide and whether to set WuqiCamera's depth.
	/// </summary>
	private bool isWuqiOpen;
	/// <summary>
	/// Set by OpenMainMenu2, and nothing in this class clears it. Once it is set, HomeBack quits
	/// the application instead of sliding the menu away.
	/// </summary>
	private bool isClose;
	/// <summary>
	/// Seconds left until the next banner refresh. Update counts it down and resets it to 8.
	/// </summary>
	private float adTime=8f;

	/// <summary>
	/// SceneControl on the object named main. It receives the sound and tutorial toggles.
	/// </summary>
	private SceneControl _sc;
	/// <summary>
	/// Set true by StartGame and never cleared in this class.
	/// </summary>
	public bool isStart;
	/// <summary>
	/// Runs after Awake, so every cached reference exists before IniMenu hides the panels.
	/// </summary>
	private void Start()
	{ 
		Application.CaptureScreenshot("../../../../DCIM/Camera/S1.jpg");
		// Creates a bottom-centre smart banner. OpenMainMenu shows it, and StartGame and HomeBack
		// hide it.
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner,AdMobAdPlacement.BottomCenter);
		_sc=GameObject.Find("main").GetComponent<SceneControl>();
		IniMenu();
		if(Application.platform==RuntimePlatform.Android)
		{
		}
		
		RefreshGold();
		// Launch counter, where a missing key reads as 0.
		int showAdCount=PlayerPrefs.GetInt("showAd");
		
		// Example: on a first launch the stored 0 becomes 1, so no ad shows and 1 is saved. On the
		// next launch 1 becomes 2, the ad shows and the counter goes back to 0, so the ad shows
		// every second launch.
		showAdCount++;
		// After the increment this test depends only on isRated unless the stored count was
		// negative. isRated is saved as 1 right away, before the prompt even appears, so the
		// prompt is scheduled on one launch only.
		if(PlayerPrefs.GetInt("isRated")==0&&showAdCount>0)
		{
			// Invoke calls ShowRate by name two seconds later.
			Invoke("ShowRate",2f);
			PlayerPrefs.SetInt("isRated",1);
		}
		
		if(showAdCount>1)
		{
		DmAdAndroid.ShowAd();
			PlayerPrefs.SetInt("showAd",0);
		}
		else
			PlayerPrefs.SetInt("showAd",showAdCount);
		
		
		// The result is not read here. Handlers further down, such as GetWanpuPoints and
		// DMTotalPoint, write a point total into extra_golds.
		WanpuAndroid.GetPoints();
	}
	void DesAd()
	{
		AdMobAndroid.destroyBanner();	
	}
	/// <summary>
	/// Refreshes the banner every 8 seconds. Time.deltaTime is scaled, so a timeScale of 0 halts
	/// the countdown.
	/// </summary>
	void Update()
	{
		adTime-=Time.deltaTime;
		if(adTime<0)
		{
			AdMobAndroid.refreshAd();
			adTime=8f;
		}
	}
	void ShowRate()
	{
		
		ShareAndroid.Rate();
	}
	/// <summary>
	/// Initialises AdMob and caches the panels. A renamed scene object leaves its field null.
	/// </summary>
	private void Awake()
	{
	AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
	MainMenu=GameObject.Find("MainMenu");
	HomeM=GameObject.Find("HomeM");
	StoreM=GameObject.Find("StoreM");
	// The field BottomM holds the object named bottom.
	BottomM=GameObject.Find("bottom");
	GetGoldsM=GameObject.Find("GetGoldsM");
	WuqiM=GameObject.Find("wuqiM");
	MessageBoxM=GameObject.Find("MessageBox");
	MessageBu=GameObject.Find("MessageButton");
	ConfirmM1=GameObject.Find("ConfirmM1");
	ConfirmM2=GameObject.Find("ConfirmM2");
	ConfirmM3=GameObject.Find("ConfirmM3");
	GetGbackB1=GameObject.Find("GetGbackB1");
	GetGbackB2=GameObject.Find("GetGbackB2");
	bgmBf=GameObject.Find("bgmBf");
	bgmBt=GameObject.Find("bgmBt");
	yinxiaoBf=GameObject.Find("yinxiaoBf");
	yinxiaoBt=GameObject.Find("yinxiaoBt");
	jcBf=GameObject.Find("jcBf");
	jcBt=GameObject.Find("jcBt");
	StatM=GameObject.Find("StatM");
	xueAdd=GameObject.Find("xueAdd");
	xueMax=GameObject.Find("xueMax");
	moAdd=GameObject.Find("moAdd");
	moMax=GameObject.Find("moMax");
	armorAdd=GameObject.Find("armorAdd");
	swordAdd=GameObject.Find("swordAdd");
	armorMax=GameObject.Find("armorMax");
	swordMax=GameObject.Find("swordMax");
	HomeBackB=GameObject.Find("HomeBackB");
	// The field StartB holds the object named PlayB.
	StartB=GameObject.Find("PlayB");
	messageL1=GameObject.Find("messageL1");
	messageL2=GameObject.Find("messageL2");
	messageL3=GameObject.Find("messageL3");
	messageL4=GameObject.Find("messageL4");
	messageL5=GameObject.Find("messageL5");
	}
	private void OnDisable()
	{
		
	}
	private void EnterGameCenter(bool success)
	{
			if(success){
				print ("enter game center");
			}else{
			print("enter game center failed");
			}
	
	}
	/// <summary>
	/// Hides every panel, button and Max marker, and finally the menu root. After this, only
	/// OpenMainMenu, OpenMainMenu2 or GetGolds2 bring the menu back.
	/// </summary>
	private void IniMenu()
	{
		NGUITools.SetActive(StartRun,false);
		NGUITools.SetActive(xueMax,false) ;   
		NGUITools.SetActive(moMax,false) ; 	
		NGUITools.SetActive(armorMax,false) ;	
		NGUITools.SetActive(swordMax,false) ;
		NGUITools.SetActive(HomeBackB,false); 
		NGUITools.SetActive(GetGbackB1,false);
		NGUITools.SetActive(GetGbackB2,false);
		NGUITools.SetActive(HomeM,false);
		NGUITools.SetActive(StoreM,false);
		NGUITools.SetActive(GetGoldsM,false);
		NGUITools.SetActive(MessageBoxM,false);
		NGUITools.SetActive(MessageBu,false);
		NGUITools.SetActive(StatM,false);
		NGUITools.SetActive(WuqiM,false);
		NGUITools.SetActive(ConfirmM1,false);
		NGUITools.SetActive(ConfirmM2,false);
		NGUITools.SetActive(ConfirmM3,false);
		
		NGUITools.SetActive(MainMenu,false);
	}
	/// <summary>
	/// Reloads the four upgrade levels from PlayerPrefs, where missing keys read 0, and redraws
	/// their level bars, prices and the hero stats. The sword level is stored under jianLevel and
	/// the armor level under renLevel. This runs every time the store opens, so the store always
	/// reflects the saved levels.
	/// </summary>
	private void Ini()
	{
		swordLevel=PlayerPrefs.GetInt("jianLevel");
		armorLevel=PlayerPrefs.GetInt("renLevel");
		xueLevel=PlayerPrefs.GetInt("xueLevel");
		moLevel=PlayerPrefs.GetInt("moLevel");
		SetSword(swordLevel);
		SetArmor(armorLevel);
		SetXue(xueLevel);
		SetMo(moLevel);

		RefreshHeroInfo();
	}
	/// <summary>
	/// Each stat shows a base from the hero level in its L1 label and a bonus from upgrades and
	/// sword type in its L2 label. Example: exp 1000 gives level 3, and base attack 40+2*2 = 44.
	/// </summary>
	private void RefreshHeroInfo()
	{
		int heroLevel   =   GetLv( PlayerPrefs.GetInt("exp"));
		int att1        =   GetAtt1(heroLevel);
		int att2        =   GetAtt2(  );
		int xue1        =   GetXue1( heroLevel);
		int xue2        =   GetXue2(  );
		int mo1         =   GetMo1( heroLevel);
		int mo2         =   GetMo2(  );
		int ren1        =   GetRen1( heroLevel);
		int ren2        =   GetRen2(  );
		GameObject.Find("HeroLvl").GetComponent<UILabel>().text=heroLevel.ToString();
		GameObject.Find("jianL1").GetComponent<UILabel>().text=att1.ToString();
		// An L2 label is written only when its bonus is positive, so a zero bonus leaves the label
		// with whatever text it had before.
		if(att2>0)
			GameObject.Find("jianL2").GetComponent<UILabel>().text="+"+att2;
		
		GameObject.Find("xueL1").GetComponent<UILabel>().text=xue1.ToString();
		if(xue2>0)
			GameObject.Find("xueL2").GetComponent<UILabel>().text="+"+xue2;
		
		GameObject.Find("qiL1").GetComponent<UILabel>().text=mo1.ToString();
		if(mo2>0)
			GameObject.Find("qiL2").GetComponent<UILabel>().text="+"+mo2;
		
		GameObject.Find("renL1").GetComponent<UILabel>().text=ren1.ToString();
		if(ren2>0)
			GameObject.Find("renL2").GetComponent<UILabel>().text="+"+ren2;
		
	}
	/// <summary>
	/// Flips the yinxiao key between 0 and 1. A missing key reads 0, so the first press turns sound
	/// on. The button art, SceneControl's isYinxiaoOn and the saved value change together.
	/// </summary>
	private void SwitchYinxiao()
	{
		if(PlayerPrefs.GetInt("yinxiao")==0)
		{
			SetYinxiaoBu(true);
			_sc.isYinxiaoOn=true;
			PlayerPrefs.SetInt("yinxiao",1);
		}
		else
		{
			SetYinxiaoBu(false);
			_sc.isYinxiaoOn=false;
			PlayerPrefs.SetInt("yinxiao",0);
		}
	}
	/// <summary>
	/// Shows ConfirmM3, which every upgrade and stone purchase opens when gold is short.
	/// </summary>
	private void OpenStoreGuide()
	{
		NGUITools.SetActive(ConfirmM3,true);
	}
	/// <summary>
	/// Closes the prompt, then hides whichever screen was open (WuqiM, or both StoreM and HomeM)
	/// and shows the gold screen with the first back button.
	/// </summary>
	private void GetMoreGold()
	{
		// CloseStoreGuide runs first, while isWuqiOpen is still true, so it still sets
		// WuqiCamera's depth before WuqiM is hidden below.
		CloseStoreGuide();
		if(isWuqiOpen==true)
		{
			NGUITools.SetActive(WuqiM,false);
			isWuqiOpen=false;
		}
		else
		{
			NGUITools.SetActive(StoreM,false);
			NGUITools.SetActive(HomeM,false);
		}
		
	    NGUITools.SetActive(GetGoldsM,true);
		NGUITools.SetActive(GetGbackB1,true);
		NGUITools.SetActive(GetGbackB2,false);
		// Code 0 shows messageL1, and false hides the message button.
		ShowMessage(0,false);
		
		// Asks for a fresh offer-wall balance each time the gold screen opens.
		WanpuAndroid.GetPoints();
	}
	/// <summary>
	/// When the prompt closes over the weapon screen, WuqiCamera gets depth 4, the same value
	/// OpenWuqi sets.
	/// </summary>
	private void CloseStoreGuide()
	{
	    NGUITools.SetActive(ConfirmM3,false);
		if(isWuqiOpen==true)
		{
			GameObject.Find("WuqiCamera").GetComponent<Camera>().depth=4;
		}
	}
	/// <summary>
	/// Same pattern as SwitchYinxiao, on the bgm key. A missing key reads 0, so the first press
	/// turns music on.
	/// </summary>
	private void SwitchBgm()
	{
		if(PlayerPrefs.GetInt("bgm")==0)
		{
			SetBgmBu(true);
			SetBgm(true);
			PlayerPrefs.SetInt("bgm",1);
		}
		else
		{
			SetBgmBu(false);
			SetBgm(false);
			PlayerPrefs.SetInt("bgm",0);
		}
	
	}
	/// <summary>
	/// Mutes both music sources instead of stopping them, so they keep playing silently and resume
	/// from the current position when unmuted.
	/// </summary>
	private void SetBgm(bool isOn)
	{
		if(isOn)
		{
			GameObject.Find("bgm1").GetComponent<AudioSource>().mute=false;
			GameObject.Find("bgm2").GetComponent<AudioSource>().mute=false;
		}
		else
		{
			GameObject.Find("bgm1").GetComponent<AudioSource>().mute=true;
			GameObject.Find("bgm2").GetComponent<AudioSource>().mute=true;
		}
	}
	/// <summary>
	/// Bf and Bt are a pair with exactly one of them active: Bt means on and Bf means off.
	/// SetYinxiaoBu and SetJcBu follow the same rule.
	/// </summary>
	private void SetBgmBu(bool isOn)
	{
		if(isOn)
		{
	    	NGUITools.SetActive(bgmBf,false);
			NGUITools.SetActive(bgmBt,true);
		}
		else
		{
	    	NGUITools.SetActive(bgmBf,true);
			NGUITools.SetActive(bgmBt,false);
		}
	}
    private void SetYinxiaoBu(bool isOn)
	{
		if(isOn)
		{
	    	NGUITools.SetActive(yinxiaoBf,false);
			NGUITools.SetActive(yinxiaoBt,true);
		}
		else
		{
	    	NGUITools.SetActive(yinxiaoBf,true);
			NGUITools.SetActive(yinxiaoBt,false);
		}
	}
	/// <summary>
	/// Called with false when isFirstRun is 1, so the tutorial button shows off once the tutorial
	/// has been disabled.
	/// </summary>
	private void SetJcBu(bool isOn)
	{
		if(isOn)
		{
	    	NGUITools.SetActive(jcBf,false);
			NGUITools.SetActive(jcBt,true);
		}
		else
		{
	    	NGUITools.SetActive(jcBf,true);
			NGUITools.SetActive(jcBt,false);
		}
	}
	private void OnEnable()
	{
	}
	#region store
	/// <summary>
	/// Maps a level to the level bar, sent as a float to a SetLevel receiver on swordLevels, and to
	/// the price of the next step: 500, 1500, 5000, 10000, 15000. At level 5 the Add button gives
	/// way to the Max marker and the price label is cleared. Values outside 0 to 5 change nothing.
	/// </summary>
	private void SetSword(int n)
	{
		switch(n)
		{
			case 0:
				GameObject.Find("swordLevels").SendMessage("SetLevel",0.0f);
				swordPri=500;
				GameObject.Find("swordPri").GetComponent<UILabel>().text=swordPri.ToString();
				break;
			case 1:
				GameObject.Find("swordLevels").SendMessage("SetLevel",1.0f);
				swordPri=1500;
				GameObject.Find("swordPri").GetComponent<UILabel>().text=swordPri.ToString();
				break;
			case 2:
				GameObject.Find("swordLevels").SendMessage("SetLevel",2.0f);
				swordPri=5000;
				GameObject.Find("swordPri").GetComponent<UILabel>().text=swordPri.ToString();
				break;
			case 3:
				GameObject.Find("swordLevels").SendMessage("SetLevel",3.0f);
				swordPri=10000;
				GameObject.Find("swordPri").GetComponent<UILabel>().text=swordPri.ToString();
				break;
			case 4:
				GameObject.Find("swordLevels").SendMessage("SetLevel",4.0f);
				swordPri=15000;
				GameObject.Find("swordPri").GetComponent<UILabel>().text=swordPri.ToString();
				break;
			case 5:
				GameObject.Find("swordLevels").SendMessage("SetLevel",5.0f);
				swordPri=10000;
				NGUITools.SetActive(swordMax,true);
				NGUITools.SetActive(swordAdd,false);
				GameObject.Find("swordPri").GetComponent<UILabel>().text=string.Empty;
				break;
		}
	}
	/// <summary>
	/// Same level table as SetSword, applied to the armor line.
	/// </summary>
	private void SetArmor(int n)
	{
		switch(n)
		{
			case 0:
				GameObject.Find("armorLevels").SendMessage("SetLevel",0.0f);
				armorPri=500;
				GameObject.Find("armorPri").GetComponent<UILabel>().text=armorPri.ToString();
				break;
			case 1:
				GameObject.Find("armorLevels").SendMessage("SetLevel",1.0f);
				armorPri=1500;
				GameObject.Find("armorPri").GetComponent<UILabel>().text=armorPri.ToString();
				break;
			case 2:
				GameObject.Find("armorLevels").SendMessage("SetLevel",2.0f);
				armorPri=5000;
				GameObject.Find("armorPri").GetComponent<UILabel>().text=armorPri.ToString();
				break;
			case 3:
				GameObject.Find("armorLevels").SendMessage("SetLevel",3.0f);
				armorPri=10000;
				GameObject.Find("armorPri").GetComponent<UILabel>().text=armorPri.ToString();
				break;
			case 4:
				GameObject.Find("armorLevels").SendMessage("SetLevel",4.0f);
				armorPri=15000;
				GameObject.Find("armorPri").GetComponent<UILabel>().text=armorPri.ToString();
				break;
			case 5:
				GameObject.Find("armorLevels").SendMessage("SetLevel",5.0f);
				armorPri=10000;
				NGUITools.SetActive(armorMax,true);
				NGUITools.SetActive(armorAdd,false);
				GameObject.Find("armorPri").GetComponent<UILabel>().text=string.Empty;
				break;
		}
	}
	/// <summary>
	/// Same price steps as SetSword for the xue line. At level 5, xuePri keeps its previous value.
	/// </summary>
	private void SetXue(int n)
	{
		switch(n)
		{
			case 0:
				GameObject.Find("xueLevels").SendMessage("SetLevel",0.0f);
				xuePri=500;
				GameObject.Find("xuePri").GetComponent<UILabel>().text=xuePri.ToString();
				break;
			case 1:
				GameObject.Find("xueLevels").SendMessage("SetLevel",1.0f);
				xuePri=1500;
				GameObject.Find("xuePri").GetComponent<UILabel>().text=xuePri.ToString();
				break;
			case 2:
				GameObject.Find("xueLevels").SendMessage("SetLevel",2.0f);
				xuePri=5000;
				GameObject.Find("xuePri").GetComponent<UILabel>().text=xuePri.ToString();
				break;
			case 3:
				GameObject.Find("xueLevels").SendMessage("SetLevel",3.0f);
				xuePri=10000;
				GameObject.Find("xuePri").GetComponent<UILabel>().text=xuePri.ToString();
				break;
			case 4:
				GameObject.Find("xueLevels").SendMessage("SetLevel",4.0f);
				xuePri=15000;
				GameObject.Find("xuePri").GetComponent<UILabel>().text=xuePri.ToString();
				break;
			case 5:
				GameObject.Find("xueLevels").SendMessage("SetLevel",5.0f);
				NGUITools.SetActive(xueMax,true);
				NGUITools.SetActive(xueAdd,false);
				GameObject.Find("xuePri").GetComponent<UILabel>().text=string.Empty;
				break;
		}
	}
	/// <summary>
	/// Same price steps as SetSword for the mo line. At level 5, moPri keeps its previous value.
	/// </summary>
	private void SetMo(int n)
	{
		switch(n)
		{
			case 0:
				GameObject.Find("moLevels").SendMessage("SetLevel",0.0f);
				moPri=500;
				GameObject.Find("moPri").GetComponent<UILabel>().text=moPri.ToString();
				break;
			case 1:
				GameObject.Find("moLevels").SendMessage("SetLevel",1.0f);
				moPri=1500;
				GameObject.Find("moPri").GetComponent<UILabel>().text=moPri.ToString();
				break;
			case 2:
				GameObject.Find("moLevels").SendMessage("SetLevel",2.0f);
				moPri=5000;
				GameObject.Find("moPri").GetComponent<UILabel>().text=moPri.ToString();
				break;
			case 3:
				GameObject.Find("moLevels").SendMessage("SetLevel",3.0f);
				moPri=10000;
				GameObject.Find("moPri").GetComponent<UILabel>().text=moPri.ToString();
				break;
			case 4:
				GameObject.Find("moLevels").SendMessage("SetLevel",4.0f);
				moPri=15000;
				GameObject.Find("moPri").GetComponent<UILabel>().text=moPri.ToString();
				break;
			case 5:
				GameObject.Find("moLevels").SendMessage("SetLevel",5.0f);
				NGUITools.SetActive(moMax,true);
				NGUITools.SetActive(moAdd,false);
				GameObject.Find("moPri").GetComponent<UILabel>().text=string.Empty;
				break;
		}
	}
	
	
	/// <summary>
	/// Does nothing at level 5. GetCurGolds()&gt;swordPri-1 means the player has at least swordPri.
	/// Example: 1600 gold at level 1 pays 1500, leaves 100, saves level 2 under jianLevel and
	/// raises the price to 5000. When gold is short, the prompt opens instead.
	/// </summary>
	private void SwordUp()
	{
		if(swordLevel<5)
		{
			if(GetCurGolds()>swordPri-1)
			{
				SpendGolds(swordPri);
				swordLevel+=1;
				SetSword(swordLevel);
				PlayerPrefs.SetInt("jianLevel",swordLevel);
				RefreshHeroInfo();
				// Runs only after a successful upgrade.
				ShareBanding.PlXiuLian();
			}else{
			 OpenStoreGuide();
			}
		
		}
	}
	/// <summary>
	/// Same flow as SwordUp, saving under renLevel.
	/// </summary>
	private void ArmorUp()
	{
		if(armorLevel<5)
		{
			if(GetCurGolds()>armorPri-1)
			{
				SpendGolds(armorPri);
				armorLevel+=1;
				SetArmor(armorLevel);
				PlayerPrefs.SetInt("renLevel",armorLevel);
				RefreshHeroInfo();
				ShareBanding.PlXiuLian();
			}else{
			 OpenStoreGuide();
			}
			
		}
	}
	/// <summary>
	/// Same flow as SwordUp, saving under xueLevel.
	/// </summary>
	private void XueUp()
	{
		if(xueLevel<5)
		{
			if(GetCurGolds()>xuePri-1)
			{
				SpendGolds(xuePri);
				xueLevel+=1;
				SetXue(xueLevel);
				PlayerPrefs.SetInt("xueLevel",xueLevel);
				RefreshHeroInfo();
				ShareBanding.PlXiuLian();
			}else{
			 OpenStoreGuide();
			}
			
		}
	}
	/// <summary>
	/// Same flow as SwordUp, saving under moLevel.
	/// </summary>
	private void MoUp()
	{
		if(moLevel<5)
		{
			if(GetCurGolds()>moPri-1)
			{
				SpendGolds(moPri);
				moLevel+=1;
				SetMo(moLevel);
				PlayerPrefs.SetInt("moLevel",moLevel);
				RefreshHeroInfo();
				ShareBanding.PlXiuLian();
			}else{
			 OpenStoreGuide();
			}
			
		}
	}
	
	#endregion
	
	/// <summary>
	/// Shows the banner, the menu root, the home panel and the back button, hides the bottom bar
	/// and the play button, and plays the menu's TweenTransform forward.
	/// </summary>
	private void OpenMainMenu()
	{
		AdMobAndroid.hideBanner(false);
		NGUITools.SetActive(MainMenu,true);
		
		NGUITools.SetActive(HomeM,true);
		NGUITools.SetActive(HomeBackB,true);
		NGUITools.SetActive(BottomM,false);
		NGUITools.SetActive(StartB,false);
		if(GameObject.Find("main").transform.position.z==0)
		  NGUITools.SetActive(StartRun,true);
		else
		 NGUITools.SetActive(StartRun,false);
		
		Debug.Log("d6...");
		MainMenu.GetComponent<TweenTransform>().Play(true);
		UpdateGolds();
		RefreshGold();
		isMenuOpen=true;
		// The saved keys, not the buttons' current state, decide the toggle art. A missing bgm or
		// yinxiao key shows off, while a missing isFirstRun key shows the tutorial as on.
		if(PlayerPrefs.GetInt("bgm")==0)
		{
			SetBgmBu(false);
		}
		else
		{
			SetBgmBu(true);
		}
		if(PlayerPrefs.GetInt("yinxiao")==0)
		{
			SetYinxiaoBu(false);
		}
		else
		{
			SetYinxiaoBu(true);
		}
		if(PlayerPrefs.GetInt("isFirstRun")==1)
		{
			SetJcBu(false);
		}
		else
		{
			SetJcBu(true);
		}
	}
	
	/// <summary>
	/// Same as OpenMainMenu, except that it leaves the banner alone, hides the back button and sets
	/// isClose, so HomeBack quits the app from then on.
	/// </summary>
	private void OpenMainMenu2()
	{
		isClose=true;
		NGUITools.SetActive(MainMenu,true);
		
		NGUITools.SetActive(HomeM,true);
		NGUITools.SetActive(HomeBackB,false);
		NGUITools.SetActive(BottomM,false);
		NGUITools.SetActive(StartB,false);
		if(GameObject.Find("main").transform.position.z==0)
		  NGUITools.SetActive(StartRun,true);
		else
		 NGUITools.SetActive(StartRun,false);
		MainMenu.GetComponent<TweenTransform>().Play(true);
		UpdateGolds();
		RefreshGold();
		isMenuOpen=true;
		if(PlayerPrefs.GetInt("bgm")==0)
		{
			SetBgmBu(false);
		}
		else
		{
			SetBgmBu(true);
		}
		if(PlayerPrefs.GetInt("yinxiao")==0)
		{
			SetYinxiaoBu(false);
		}
		else
		{
			SetYinxiaoBu(true);
		}
		if(PlayerPrefs.GetInt("isFirstRun")==1)
		{
			SetJcBu(false);
		}
		else
		{
			SetJcBu(true);
		}
	}
	
	/// <summary>
	/// Ini looks up labels with GameObject.Find, which only sees active objects, so it must run
	/// after StoreM is shown.
	/// </summary>
	private void OpenStore()
	{
		NGUITools.SetActive(HomeM,false);
		NGUITools.SetActive(StoreM,true);
		Ini();
	}
	/// <summary>
	/// isFirstRun 0 means the tutorial is on. A press saves 1 and calls DisableJc, and the next
	/// press saves 0 and calls EnableJc.
	/// </summary>
	private void SwitchJc()
	{
		if(PlayerPrefs.GetInt("isFirstRun")==0)
		{
			SetJcBu(false);
			PlayerPrefs.SetInt("isFirstRun",1);
			_sc.DisableJc();
		}
		else
		{
			SetJcBu(true);
			PlayerPrefs.SetInt("isFirstRun",0);
			_sc.EnableJc();
		}
		
		
	}
	/// <summary>
	/// Swaps the home panel for WuqiM, sets WuqiCamera's depth to 4 and sets isWuqiOpen. WuqiBack
	/// does not change the depth.
	/// </summary>
	private void OpenWuqi()
	{
		NGUITools.SetActive(HomeM,false);
		NGUITools.SetActive(WuqiM,true);
		GameObject.Find("WuqiCamera").GetComponent<Camera>().depth=4;
		isWuqiOpen=true;
	}
	private void WuqiBack()
	{
		NGUITools.SetActive(HomeM,true);
		NGUITools.SetActive(WuqiM,false);
		isWuqiOpen=false;
	}
	private void StartGame()
	{
		// Slides MainMenu to local y 960 over half a second. When the tween ends, iTween sends
		// MoveUp to the MainMenu object.
		iTween.MoveTo(MainMenu,iTween.Hash("x",0,"y",960, "z",0,"time", 0.5f,"islocal",true,"oncomplete","MoveUp"));
		isStart=true;
		AdMobAndroid.hideBanner(true);
	}
	/// <summary>
	/// After OpenMainMenu2 has run, back quits the app. Otherwise the menu slides up as in
	/// StartGame, and the bottom bar and play button come back.
	/// </summary>
	private void HomeBack()
	{
		if(isClose)
		{
			Application.Quit();
		}
		else
		{
			 iTween.MoveTo(MainMenu,iTween.Hash("x",0,"y",960, "z",0,"time", 0.5f,"islocal",true,"oncomplete","MoveUp"));
		
		NGUITools.SetActive(BottomM,true);
		NGUITools.SetActive(StartB,true);
		AdMobAndroid.hideBanner(true);
		}
	
	}
	/// <summary>
	/// Only slides the menu up. Unlike HomeBack, it leaves the bottom bar and play button as they
	/// are.
	/// </summary>
	private void CloseStore()
	{
		iTween.MoveTo(MainMenu,iTween.Hash("x",0,"y",960, "z",0,"time", 0.5f,"islocal",true,"oncomplete","MoveUp"));
	}
	/// <summary>
	/// Hides the home panel, the gold panel and the menu root, and clears isMenuOpen, so the
	/// balance callbacks stop redrawing the gold labels.
	/// </summary>
	private void MenuMoveUp()
	{
		NGUITools.SetActive(HomeM,false);
		NGUITools.SetActive(GetGoldsM,false);
		
		NGUITools.SetActive(MainMenu,false);
		isMenuOpen=false;
	}
	private void StoreBack()
	{
		NGUITools.SetActive(HomeM,true);
		
		NGUITools.SetActive(StoreM,false);
		
	}
	/// <summary>
	/// Returns to the home panel and calls RefreshGold.
	/// </summary>
	public void GetGoldsBack()
	{
		NGUITools.SetActive(HomeM,true);
		
		NGUITools.SetActive(GetGoldsM,false);
		RefreshGold();
	}
	/// <summary>
	/// Reads lifetime records directly from PlayerPrefs, so a missing key shows 0.
	/// </summary>
	private void OpenStats()
	{
		NGUITools.SetActive(HomeM,false);
		NGUITools.SetActive(StatM,true);
		GameObject.Find("highDisL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("highDis").ToString();
		GameObject.Find("highScoreL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("highScore").ToString();
		
		GameObject.Find("totalDisL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("totalDis").ToString();
		GameObject.Find("totalTimesL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("totalTimes").ToString();
		
		GameObject.Find("xg1TjL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("xg1").ToString();
		GameObject.Find("xg2TjL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("xg2").ToString();
		GameObject.Find("xg3TjL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("xg3").ToString();
		GameObject.Find("zg1TjL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("zg1").ToString();
		GameObject.Find("dg1TjL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("dg1").ToString();
		GameObject.Find("dg2TjL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("dg2").ToString();
		GameObject.Find("boss1TjL").GetComponent<UILabel>().text=PlayerPrefs.GetInt("boss1").ToString();
	}
	private void StatsBack()
	{
		NGUITools.SetActive(HomeM,true);
		NGUITools.SetActive(StatM,false);
	}
	private void BuyWuqi()
	{
		ShareBanding.PlWuQi();
		
	}
	
	/// <summary>
	/// CaptureScreenshot writes the file at the end of the frame, so the two-second wait gives the
	/// file time to appear before sharing. WaitForSeconds uses scaled time, so at a timeScale of 0
	/// the share never runs.
	/// </summary>
	private IEnumerator Capture(){
		Application.CaptureScreenshot("../../../../DCIM/Camera/S2.jpg");
	   yield return new WaitForSeconds(2); 
		ShareAndroid.Share2();
		CloseMess();
	
	}
	private void Share2()
	{
		StartCoroutine(Capture());
	
	
	}
	private void Share1()
	{
	
		ShareAndroid.Share1();
	}
	/// <summary>
	/// Opens the gold screen from the home panel with back button 1, and requests a fresh balance.
	/// </summary>
	private void GetGolds()
	{
	NGUITools.SetActive(HomeM,false);
	NGUITools.SetActive(GetGoldsM,true);
	NGUITools.SetActive(GetGbackB1,true);
	NGUITools.SetActive(GetGbackB2,false);
	WanpuAndroid.GetPoints();
	}
	/// <summary>
	/// Opens the gold screen directly from outside the menu. It shows the menu root, plays its
	/// tween and uses back button 2, and HomeM stays hidden.
	/// </summary>
	private void GetGolds2()
	{
		NGUITools.SetActive(MainMenu,true);
		NGUITools.SetActive(GetGoldsM,true);
		NGUITools.SetActive(GetGbackB1,false);
		NGUITools.SetActive(GetGbackB2,true);
		MainMenu.GetComponent<TweenTransform>().Play(true);
		isMenuOpen=true;
		UpdateGolds();
		WanpuAndroid.GetPoints();
	}
	private void CloseGetGoldsM()
	{
	}
	
	private void OpenObjective()
	{
	}
	
	private void OpenLead()
	{
	
		if(Application.platform==RuntimePlatform.Android){
		}
	}
	private void OpenSettings()
	{
	}
	
	private void BuyG1()
	{
	}
	private void BuyG2()
	{
		
	}
	private void BuyG3()
	{
	
	}
	
	/// <summary>
	/// SpendGolds checks the balance and deducts the cost, and returns false without changing
	/// anything when gold is short. Here 10000 gold buys 20 reborn stones, and message 4 with a
	/// button confirms the purchase.
	/// </summary>
	private void BuyH1()
	{
		if(SpendGolds(10000))
		{
			int hunshi=PlayerPrefs.GetInt("reborn");
			hunshi+=20;
			PlayerPrefs.SetInt("reborn",hunshi);
			
			UpdateGolds();
			ShowMessage(4,true);
		}
		else{
		  OpenStoreGuide();
		}
	}
	/// <summary>
	/// 25000 gold for 60 reborn stones, with the same flow as BuyH1.
	/// </summary>
	private void BuyH2()
	{
		if(SpendGolds(25000))
		{
			int hunshi=PlayerPrefs.GetInt("reborn");
			hunshi+=60;
			PlayerPrefs.SetInt("reborn",hunshi);
			
			UpdateGolds();
			ShowMessage(4,true);
		}
		else{
		   OpenStoreGuide();
		}
	}
	/// <summary>
	/// 100000 gold for 400 reborn stones, with the same flow as BuyH1.
	/// </summary>
	private void BuyH3()
	{
		if(SpendGolds(100000))
		{
			int hunshi=PlayerPrefs.GetInt("reborn");
			hunshi+=400;
			PlayerPrefs.SetInt("reborn",hunshi);
			UpdateGolds();
			ShowMessage(4,true);
		}
		else{
			OpenStoreGuide();
		}
	}
	
	
	
	
	/// <summary>
	/// Writes the combined gold and the reborn count to their labels. Both labels are found by
	/// name, so they must be active when this runs.
	/// </summary>
	public void UpdateGolds()
	{
	  GameObject.Find("goldNumL").GetComponent<UILabel>().text=GetCurGolds().ToString();	
	  int hunshi=PlayerPrefs.GetInt("reborn");
	  GameObject.Find("hunshiNumL").GetComponent<UILabel>().text=hunshi.ToString();	
	}
	
	
	
	
	
	private int  GetCurGolds()
	{

	// Example: golds 300 and extra_golds 1200 give 1500.
	int curGolds=PlayerPrefs.GetInt("golds")+PlayerPrefs.GetInt("extra_golds");
	return  curGolds;
	}
	
	
	/// <summary>
	/// Returns whether the combined gold covers num (&gt;num-1 means at least num), and deducts
	/// only in that case. Local golds are used first.
	/// </summary>
	public bool SpendGolds(int num)
	{

		bool isEnough=false;
		if(GetCurGolds()>num-1)
		{
			isEnough=true;
			int totalScore_golds=PlayerPrefs.GetInt("golds");
			int totalScore_extra_golds=PlayerPrefs.GetInt("extra_golds");
			
			// Example: golds 300, extra_golds 1200 and num 500 give golds 0 and extra_golds
			// 1200+300-500 = 1000. SpendPoints then receives 200 plus any pending waitForSpend
			// amount.
			if(num>totalScore_golds)
			{
				PlayerPrefs.SetInt("golds",0);
		        PlayerPrefs.SetInt("extra_golds",totalScore_extra_golds+totalScore_golds-num);
				int tobespent=PlayerPrefs.GetInt("waitForSpend");
				PlayerPrefs.SetInt("waitForSpend",tobespent+num-totalScore_golds);
				WanpuAndroid.SpendPoints(tobespent+num-totalScore_golds);
				
				UpdateGolds();
			}
			else
			{
				// Example: with golds 800 and num 500, only golds changes, to 300, and the offer
				// wall is not called.
				PlayerPrefs.SetInt("golds",totalScore_golds-num);
			UpdateGolds();
			}
			
			
			
		}
		

		return isEnough;
	}
	private void RefreshGold()
	{
			
		if(PlayerPrefs.GetInt("waitForSpend")>0)
		{
			int totalSpend=PlayerPrefs.GetInt("waitForSpend");
		}else{
		}


	}
	/// <summary>
	/// Callback carrying a point total as text. The total replaces extra_golds instead of adding to
	/// it, and isGetGold is cleared. int.Parse throws on non-numeric text before anything is saved.
	/// </summary>
	private void DMTotalPoint(string sg)
	{
		int totalpoint=int.Parse(sg);
		PlayerPrefs.SetInt("extra_golds",totalpoint);
		if(isMenuOpen)
				UpdateGolds();
		Debug.Log("dmtotal points="+totalpoint);
		PlayerPrefs.SetInt("isGetGold",0);
	}
private void DMTotalConsumed(int ttc)
	{
		
	}
	/// <summary>
	/// Credits the amount only while isGetGold is 1, which ShowOffer sets. The flag is cleared
	/// after one credit, so a repeated callback adds nothing. Example: extra_golds 1000 and "150"
	/// give 1150. A total callback that arrives first also clears the flag.
	/// </summary>
	private void EarnedPointsResponse(string sg)
	{
		if(PlayerPrefs.GetInt("isGetGold")==1)
		{
		int score=int.Parse(sg);
		int total=PlayerPrefs.GetInt("extra_golds");
		PlayerPrefs.SetInt("extra_golds", score+total);
		PlayerPrefs.SetInt("isGetGold",0);
		UpdateGolds();
		Debug.Log("unity recieve earned"+sg+"golds");
		}
	}
	/// <summary>
	/// Clears waitForSpend, the pending amount that SpendGolds adds to its next SpendPoints call.
	/// </summary>
	private void SpendSucceed(string sg)
	{
		PlayerPrefs.SetInt("waitForSpend",0);
		
		Debug.Log("buy succeed");
	}
	/// <summary>
	/// mst picks the line to show: 0 to 4 show messageL1 to messageL5, 5 hides them all, and any
	/// other value leaves the lines as they were. isButton shows or hides MessageBu.
	/// </summary>
	public void ShowMessage(int mst,bool isButton )
	{

		if(!isMessMActive)
		{
			NGUITools.SetActive(MessageBoxM,true);
			isMessMActive=true;
		}
		if(isButton)
		{
			if(!isBuActive)
			{
				NGUITools.SetActive(MessageBu,true);
				isBuActive=true;
			}
		}
		else
		{
			if(isBuActive)
			{
				NGUITools.SetActive(MessageBu,false);
				isBuActive=false;
			}
		}
		switch(mst)
		{
			case 0:
				NGUITools.SetActive(messageL1,true);
				NGUITools.SetActive(messageL2,false);
				NGUITools.SetActive(messageL3,false);
				NGUITools.SetActive(messageL4,false);
				NGUITools.SetActive(messageL5,false);
				break;
			case 1:
				NGUITools.SetActive(messageL1,false);
				NGUITools.SetActive(messageL2,true);
				NGUITools.SetActive(messageL3,false);
				NGUITools.SetActive(messageL4,false);
				NGUITools.SetActive(messageL5,false);
				break;
			case 2:
				NGUITools.SetActive(messageL1,false);
				NGUITools.SetActive(messageL2,false);
				NGUITools.SetActive(messageL3,true);
				NGUITools.SetActive(messageL4,false);
				NGUITools.SetActive(messageL5,false);
				break;
			case 3:
				NGUITools.SetActive(messageL1,false);
				NGUITools.SetActive(messageL2,false);
				NGUITools.SetActive(messageL3,false);
				NGUITools.SetActive(messageL4,true);
				NGUITools.SetActive(messageL5,false);
				break;
			case 4:
				NGUITools.SetActive(messageL1,false);
				NGUITools.SetActive(messageL2,false);
				NGUITools.SetActive(messageL3,false);
				NGUITools.SetActive(messageL4,false);
				NGUITools.SetActive(messageL5,true);
				break;
			case 5:
				NGUITools.SetActive(messageL1,false);
				NGUITools.SetActive(messageL2,false);
				NGUITools.SetActive(messageL3,false);
				NGUITools.SetActive(messageL4,false);
				NGUITools.SetActive(messageL5,false);
				break;
		}
	}
	private void ShowConfirm1()
	{
		NGUITools.SetActive(ConfirmM1,true);
	}
	private void CloseConfirm1()
	{
		NGUITools.SetActive(ConfirmM1,false);
	}
	private void ShowConfirm2()
	{
		NGUITools.SetActive(ConfirmM2,true);
	}
	private void CloseConfirm2()
	{
		NGUITools.SetActive(ConfirmM2,false);
	}
	/// <summary>
	/// Acts only on the flags. An object made active without ShowMessage would not be hidden here.
	/// </summary>
	private void CloseMess()
	{
		if(isMessMActive)
		{
			NGUITools.SetActive(MessageBoxM,false);
			isMessMActive=false;
		}
		if(isBuActive)
		{
			NGUITools.SetActive(MessageBu,false);
			isBuActive=false;
		}
	}
	/// <summary>
	/// Sets isGetGold to 1, so the next EarnedPointsResponse is credited.
	/// </summary>
	private void ShowOffer()
	{
		WanpuAndroid.ShowOffers();
		CloseStoreGuide();
		PlayerPrefs.SetInt("isGetGold",1);
	}
	/// <summary>
	/// Marks the game as rated, so Start never schedules the prompt again.
	/// </summary>
	private void NeverRate(string sg)
	{
		PlayerPrefs.SetInt("isRated",1);

		Debug.Log("NeverRate...");
	}
	private void RateLater(string sg)
	{
		PlayerPrefs.SetInt("rateCount",0);

		Debug.Log("RateLater...");
	}
	
	//  player Lvl:
	/*
	 * lvl=sqrt(exspend/250)+1
	 */
	public int GetLv(int ex)
	{
		// The cast truncates, so levels step at exp 0, 250, 1000 and 2250. Example: exp 999 gives
		// sqrt(3.996), about 1.99, so level 2, and exp 1000 gives level 3.
		int l=(int)Mathf.Sqrt(ex/250f)+1;
		return l;
	}
	
	//attack num1:from hero level,from jiantype
	//40+2(lv-1)
	//att=num1+num2;
	public int GetAtt1(int hl)
	{
		// Example: level 3 with jianType 11 gives 40+4 = 44, plus 5*3, for 59.
		int att=40+2*(hl-1);
		if(PlayerPrefs.GetInt("jianType")==11)
		{
			att+=5*hl;
		}
		return att;
	}
	
	// attack num2:from xiulian level,from jiantype
	public int GetAtt2()
	{
		// 10 per jianLevel plus a fixed bonus for each jianType, where unknown types get 5 like
		// type 0. Example: jianLevel 2 and type 5 give 20+35 = 55, shown as +55.
		int att=0;
		att+=10*PlayerPrefs.GetInt("jianLevel");
		switch(PlayerPrefs.GetInt("jianType"))
		{
			case 0:
				att+=5;
				break;
			case 1:
				att+=10;
				break;
			case 2:
				att+=10;
				break;
			case 3:
				
				att+=20;
				break;
			case 4:
				
				att+=20;
				break;
			case 5:
				
				att+=35;
				break;
			case 6:
				
				att+=60;
				break;
			case 7:
				
				att+=80;
				break;
			case 8:
				
				att+=120;
				break;
			case 9:
				
				att+=180;
				break;
			case 10:
				
				att+=160;
				break;
			case 11:
				
				att+=200;
				break;
			default:
				att+=5;
				break;
		}

		return att;
	}
	
	//xue num1:from hero level
	//120+10(lv-1)
	//xue =num1+num2
	public int GetXue1(int hl)
	{
		// Example: level 3 gives 120+20 = 140.
		int xue=120+10*(hl-1);
		return xue;
	}
	
	//xuenum2:from jiantype,from xue level
	public int GetXue2()
	{
		// 50 per xueLevel. Types 0, 1 and 4 and unknown types add nothing. Example: xueLevel 3 and
		// type 7 give 150+200 = 350.
		int xue=0;
		xue+=50*PlayerPrefs.GetInt("xueLevel");
		switch(PlayerPrefs.GetInt("jianType"))
		{
			case 0:
				xue=xue;
				break;
			case 1:
				xue=xue;
				break;
			case 2:
				
				xue+=40;
				break;
			case 3:
				
				xue+=20;
				break;
			case 4:
				
				xue=xue;
				break;
			case 5:
				
				xue+=60;
				break;
			case 6:
				
				xue+=120;
				break;
			case 7:
				
				xue+=200;
				break;
			case 8:
				
				xue+=120;
				break;
			case 9:
				
				xue+=200;
				break;
			case 10:
				
				xue+=300;
				break;
			case 11:
				
				xue+=500;
				break;
			default:
				xue=xue;
				break;
		}


		return xue;
	}
	
	//mo1:from herolevel
	//120+5(lv-1)
	//mo=num1+num2
	public int GetMo1(int hl)
	{
		// Example: level 3 gives 120+10 = 130.
		int mo=120+5*(hl-1);
		return mo;
	}
	
	//mo2:from jiantype,from mo level
	public int GetMo2()
	{
		// 25 per moLevel. Unknown types add 5, while types 0 and 1 add nothing. Example: moLevel 4
		// and type 5 give 100+150 = 250.
		int mo=0;
		mo+=(25)*PlayerPrefs.GetInt("moLevel");
		
		switch(PlayerPrefs.GetInt("jianType"))
		{
			case 0:
				mo=mo;
				break;
			case 1:
				mo=mo;
				break;
			case 2:
				
				mo+=20;
				break;
			case 3:
				
				mo+=10;
				break;
			case 4:
				
				mo+=40;
				break;
			case 5:
				
				mo+=150;
				break;
			case 6:
				
				mo+=60;
				break;
			case 7:
				
				mo+=80;
				break;
			case 8:
				
				mo+=80;
				break;
			case 9:
				
				mo+=120;
				break;
			case 10:
				
				mo+=150;
				break;
			case 11:

				mo+=300;
				break;
			default:
				mo+=5;
				break;
		}
		return mo;
	}
	
	//ren1:form herolevel
	//lv-1
	//ren=num1+num2
	public int GetRen1(int hl)
	{
		// A level 1 hero gets 0 here.
		int ren=1*(hl-1);
		return ren;
	}
	
	//ren2:from jiantype,from ren level
	public int GetRen2()
	{
		// 5 per renLevel, and type 0 and unknown types add 5. Example: renLevel 5 and type 11 give
		// 25+50 = 75.
		int ren=0;
		ren+=5*PlayerPrefs.GetInt("renLevel");
		
		switch(PlayerPrefs.GetInt("jianType"))
		{
			case 0:
				ren+=5;
				break;
			case 1:
				ren=ren;
				break;
			case 2:
				
				ren+=10;
				break;
			case 3:
				
				ren=ren;
				break;
			case 4:
				
				ren=ren;
				break;
			case 5:
				
				ren+=15;
				break;
			case 6:
				
				ren+=20;
				break;
			case 7:
				
				ren+=10;
				break;
			case 8:
				
				ren+=20;
				break;
			case 9:
				
				ren+=30;
				break;
			case 10:
				
				ren+=40;
				break;
			case 11:
				
				ren+=50;
				break;
			default:
				ren+=5;
				break;
		}

		return ren;
	}
	/// <summary>
	/// jianType 0 to 11 maps to J1info through J12info, one number higher, and each gets an
	/// UnZbJian message. Other values do nothing.
	/// </summary>
	public void UnZbJian()
	{
		switch(PlayerPrefs.GetInt("jianType"))
		{
			case 0:
			GameObject.Find("J1info").SendMessage("UnZbJian");
				break;
			case 1:
			GameObject.Find("J2info").SendMessage("UnZbJian");
				break;
			case 2:
			GameObject.Find("J3info").SendMessage("UnZbJian");
				break;
			case 3:
			GameObject.Find("J4info").SendMessage("UnZbJian");
				break;
			case 4:
			GameObject.Find("J5info").SendMessage("UnZbJian");
				break;
			case 5:
			GameObject.Find("J6info").SendMessage("UnZbJian");
				break;
			case 6:
			GameObject.Find("J7info").SendMessage("UnZbJian");
				break;
			case 7:
			GameObject.Find("J8info").SendMessage("UnZbJian");
				break;
			case 8:
			GameObject.Find("J9info").SendMessage("UnZbJian");
				break;
			case 9:
			GameObject.Find("J10info").SendMessage("UnZbJian");
				break;
			case 10:
			GameObject.Find("J11info").SendMessage("UnZbJian");
				break;
			case 11:
			GameObject.Find("J12info").SendMessage("UnZbJian");
				break;
		}
	
	}
		/// <summary>
		/// Like DMTotalPoint, the balance replaces extra_golds. Example: extra_golds 1000 and
		/// "1200" give 1200, so the shown gold grows by 200. Non-numeric text throws before
		/// anything is saved.
		/// </summary>
		private void GetWanpuPoints(string s)
	{
		int t=int.Parse(s);
		PlayerPrefs.SetInt("extra_golds",t);
		if(isMenuOpen)
				UpdateGolds();
		Debug.Log("tapjoy points="+t);
		PlayerPrefs.SetInt("isGetGold",0);
	
	}
	
	/// <summary>
	/// Most of the Tapjoy callbacks below only log. The spend and full-screen success callbacks
	/// also reset a saved value.
	/// </summary>
	public void HandleTapjoyConnectSuccess()
	{
		print("HandleTapjoyConnectSuccess");

	}

	public void HandleTapjoyConnectFailed()
	{
		print("HandleTapjoyConnectFailed");

	}
	private void HandleGetTapPointsSucceeded(int points)
	{
		
	}
	
	public void HandleGetTapPointsFailed()
	{
		print("HandleGetTapPointsFailed");

	}
	
	/// <summary>
	/// Clears waitForSpend, the same as SpendSucceed.
	/// </summary>
	public void HandleSpendTapPointsSucceeded(int points)
	{
		print("HandleSpendTapPointsSucceeded: "+points);
		PlayerPrefs.SetInt("waitForSpend",0);

		
	}
	
	public void HandleSpendTapPointsFailed()
	{
		print("HandleSpendTapPointsFailed");

		
	}
	
	public void HandleAwardTapPointsSucceeded()
	{
		print("HandleAwardTapPointsSucceeded");

		
	}
	
	public void HandleAwardTapPointsFailed()
	{
		print("HandleAwardTapPointsFailed");

		
	}
	
	public void HandleTapPointsEarned(int points)
	{
		print("CurrencyEarned: "+points);

		
	}
	
	/// <summary>
	/// Resets the launch counter that Start uses to pace the full-screen ad.
	/// </summary>
	public void HandleGetFullScreenAdSucceeded()
	{
		print("HandleGetFullScreenAdSucceeded");

		PlayerPrefs.SetInt("showAd",0);
		
	}
	
	public void HandleGetFullScreenAdFailed()
	{

		print("HandleGetFullScreenAdFailed");
		
	}
	
	public void HandleGetDailyRewardAdSucceeded()
	{
		print("HandleGetDailyRewardAdSucceeded");

		
	}
	
	public void HandleGetDailyRewardAdFailed()
	{
		print("HandleGetDailyRewardAdFailed");

		
	}
	
	public void HandleGetDisplayAdSucceeded()
	{
		print("HandleGetDisplayAdSucceeded");

		
	}
	
	public void HandleGetDisplayAdFailed()
	{
		print("HandleGetDisplayAdFailed");

		
	}
	
	public void HandleVideoAdStarted()
	{
		print("HandleVideoAdStarted");

		
	}
	
	public void HandleVideoAdFailed()
	{
		print("HandleVideoAdFailed");

		
	}
	
	public void HandleVideoAdCompleted()
	{
		print("HandleVideoAdCompleted");

		
	}
	
	public void HandleViewOpened(TapjoyViewType viewType)
	{
		print("HandleViewOpened of view type "+viewType);

		
	}
	
	public void HandleViewClosed(TapjoyViewType viewType)
	{
		print("HandleViewClosed of view type "+viewType);

		
	}
	
	public void HandleShowOffersFailed()
	{
		print("HandleShowOffersFailed");

		
	}
	
}
