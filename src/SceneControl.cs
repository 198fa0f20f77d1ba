/*
 * Runs an endless runner level. A controller object moves forward along z, and each time it
 * crosses a 16-unit boundary Update places a new road segment four segments ahead. It then calls
 * AddGuai, or an AddTip method during the tutorial, to put hazards, enemies, gold and items on
 * that segment. Scene flags set by SetScene pick which prefab set is used, and a countdown in
 * switchCount moves between sets, with the boss set every fifth scene. The same class drives the
 * state around a run: StartGame, PauseGame/ResumeGame, Die, the rebirth countdown, ShowDieMenu
 * with its experience and unlock rewards, GameEnd cleanup and a step-by-step tutorial. UI and
 * scene objects are cached by name in Start, other objects are reached through SendMessage and
 * BroadcastMessage, and lasting progress is kept in PlayerPrefs.
 */
using UnityEngine;

public class SceneControl : MonoBehaviour
{
	/// <summary>
	/// Forward speed in units per second. Update moves the controller by it and adds it to
	/// RunDistance and disAfterSwitch. Die lowers it, and StartGame, ReBorn and ResetGame restore
	/// it from ini_speed.
	/// </summary>
	public float speed = 12f;
	/// <summary>
	/// Set in the frame the controller crosses a segment boundary; that same frame places one
	/// segment and clears it.
	/// </summary>
	private bool isAdd;
	/// <summary>
	/// Timed flag paired with buTime: Update clears it once buTime drops below zero.
	/// </summary>
	public bool isBu;
	/// <summary>
	/// While true, Update skips all movement, spawning and cooldowns. It starts true, so nothing
	/// moves until StartGame runs.
	/// </summary>
	public bool isGameSus = true;
	public bool isGameEnd;
	public bool isReborn;
	
	public bool isSwitch;
	/// <summary>
	/// -1 means no scene switch is pending. Otherwise it counts down once per new segment: the
	/// scene type changes at 3 and the switch ends at 0.
	/// </summary>
	private int switchCount = -1;
	/// <summary>
	/// Distance run since the last switch began; compared against a random 1000 to 1299 threshold
	/// in Update.
	/// </summary>
	private float disAfterSwitch;
	/// <summary>
	/// Scene type index as mapped by SetScene and SetBack: 0 bin, 1 dixia, 2 sui, 3 tian, 4 boss.
	/// </summary>
	private int curCType;
	private GameObject playB;
	private GameObject ZhandouUI;
	public bool isDie;
	/// <summary>
	/// Death timer: Die sets 1, Update counts it down, and -2 marks that the rebirth menu was
	/// already handled.
	/// </summary>
	private float dieT = 1f;
	
	public float temp_speed;
	/// <summary>
	/// Seconds until items may drop again. It starts at 100, ReBorn sets 40, and each drop sets 50.
	/// </summary>
	public float daojuCD = 100f;
	private Object xguai1Ob;
	private Object xguai1GOb;
	private Object xguai2GOb;
	private Object guai1Ob;
	private Object guai2Ob;
	private Object zhongguaiOb;
	
	private Object dixia_road1Ob;
	private Object dixia_road2Ob;
	private Object dixia_road3Ob;
	private Object dixia_road4Ob;
	private Object dixia_road5Ob;
	private Object dixia_road6Ob;
	
	private Object dixia_proad1Ob;
	private Object dixia_proad2Ob;
	private Object dixia_proad3Ob;
	private Object dixia_proad4Ob;
	
	private Object tian_road1Ob;
	private Object tian_road2Ob;
	
	private Object tian_proad2Ob;
	private Object tian_proad3Ob;
	private Object tian_proad4Ob;
	
	/// <summary>
	/// Overwritten by SetScene in Start, so this initial value only matters before Start.
	/// </summary>
	private bool isDi = true;
	
	private Object zhuangai1Ob;
	
	private Object baifuOb;
	private Object cilunOb;
	private Object cilun2Ob;
	private Object cilun3Ob;
	private Object cilun4Ob;
	private Object cizhuOb;
	private Object baoheOb;
	private Object diciOb;
	private Object penhuoOb;
	
	private Object chongciOb;
	private Object fullmanaOb;
	private Object daguaiOb;
	private Object daguai2Ob;
	
	private Object goldsOb;
	
	private Object qiao1Ob;
	private Object qiao2Ob;
	private Object qiao3Ob;
	/// <summary>
	/// Bridge state: isQiao marks a three-piece bridge in progress, and qiaoNum holds the next
	/// piece number (2 or 3).
	/// </summary>
	private bool isQiao;
	private int qiaoNum;
	
	private float jiguanCD = 10f;
	
	private Object addBloodOb;
	private Object addManaOb;
	
	private Object hunshiOb;
	
	private GameObject knifeGO;
	
	private Object suiRoad1Ob;
	private Object suiRoad2Ob;
	private Object suiPRoad1Ob;
	private Object suiPRoad2Ob;
	private Object suiPRoad3Ob;
	private Object suiPRoad4Ob;
	private Object suiPRoad5Ob;
	private Object suiPRoad6Ob;
	private Object suiPRoad7Ob;
	
	private Object binRoad1Ob;
	private Object binRoad2Ob;
	private Object binRoad3Ob;
	private Object binPRoad1Ob;
	private Object binPRoad2Ob;
	private Object binPRoad3Ob;
	private Object binQiao1Ob;
	private Object binQiao2Ob;
	private Object binQiao3Ob;
	private Object menOb;
	
	private Object goldG1Ob;
	private Object goldG2Ob;
	private Object goldG3Ob;
	
	private Object bossRoad1;
	private Object bossRoad2;
	private Object bossOb;
	
	private bool isSui;
	private bool isBin;
	
	public bool isBoss;
	private bool isBossKilled;
	/// <summary>
	/// Counts every placed segment, not only boss ones. It starts at -1 so the first increment
	/// gives 0; boss pieces and switch timing use its parity.
	/// </summary>
	private int bossRoadCount = -1;
	
	/// <summary>
	/// Scene number in the run; every multiple of 5 becomes a boss scene when the switch reaches 3.
	/// </summary>
	public int SceneCount = 1;
	
	/// <summary>
	/// Tutorial mode. While set, distance does not grow, AddTip methods replace AddGuai, and
	/// SwitchScene keeps the tian set.
	/// </summary>
	public bool isFirst;
	public bool isTip1;
	public bool isTip2;
	public bool isTip3;
	public bool isTip4;
	public bool isTip5;
	public bool isTip6;
	/// <summary>
	/// An S flag means its tip panel has been closed through TipBack. From then on the stage's
	/// AddTip method runs on each new segment until FinishTipN moves on.
	/// </summary>
	public bool isTip1S;
	public bool isTip2S;
	public bool isTip3S;
	public bool isTip4S;
	public bool isTip5S;
	public bool isTip6S;
	
	/// <summary>
	/// Parity and step counter for the AddTip methods; FinishTip4 sets it to 3 to time AddTip5.
	/// </summary>
	private int addTipCount = 2;
	
	private GameObject tipGO1;
	private GameObject tipGO2;
	private GameObject tipGO3;
	private GameObject tipGO4;
	private GameObject tipGO5;
	private GameObject tipGO6;
	private GameObject tipGO7;
	
	private GameObject MenuB;
	private GameObject ResumeB;
	
	private bool isResume;
	/// <summary>
	/// Resume countdown in seconds, restarted at 3 by ResumeGame.
	/// </summary>
	private float resumeTime = 3f;
	private GameObject UseHsL;
	
	private GameObject daxiaM;
	
	private GameObject GameCamera;
	
	private GameObject SuiBack;
	private GameObject BinBack;
	private GameObject DiBack;
	private GameObject TianBack;
	
	
	private GameObject Logo;
	
	public bool isSlow;
	private float slowTime;
	private bool isTian;
	
	private GameObject UnLock1;
	private GameObject UnLock2;
	private GameObject UnLock3;
	private GameObject UnLock4;
	private GameObject UnLock5;
	private GameObject UnLock6;
	private GameObject UnLock7;
	private GameObject UnLock8;
	
	
	/// <summary>
	/// The three string and level lists below are filled in parallel in Awake and indexed together
	/// by GetUnlock and ShowUnlock; CurUnlockList holds the indexes unlocked in the last run.
	/// </summary>
	private BetterList<string> JnTubiaoList = new BetterList<string> ();
	private BetterList<string> JnNameList = new BetterList<string> ();
	private BetterList<int> JnUnlockLevel = new BetterList<int> ();
	private BetterList<int> CurUnlockList = new BetterList<int> ();

	
	private GameObject newUnlockL;
	private GameObject newHighscore;
	private GameObject GameEndB;
	private float tipTime;
	private GameObject TipsGo;
	
	/// <summary>
	/// Rebirth price in stored reborn units; it rises by one after each rebirth and returns to 1 in
	/// GameEnd.
	/// </summary>
	private int useHsCount = 1;
	
	private float feiCD;
	public float feiBiaoCD;
	/// <summary>
	/// Distance the player travels in MSlow, shared with AMSlow so the camera moves the same
	/// amount.
	/// </summary>
	private float slowDis;
	private bool isExp;
	/// <summary>
	/// Last hazard type placed by AddGuai; the next type is stepped from it, so it persists between
	/// segments.
	/// </summary>
	private int jgCount;
	private Transform _daxiaT;
	[SerializeField]
	private GameObject cameraM;
	[SerializeField]
	private AudioSource exS;
	public float RunDistance;
	private float buTime;
	private bool isShowRe;
	private bool isPo;
	private bool isHint;
	private bool isBloom;
	private float bloomTime;
	private float daguaiCD;
	private float zhongguaiCD;
	/// <summary>
	/// Cooldown for sideways road shifts in the sui and bin sets; a shift needs it below zero and
	/// sets it to 5.
	/// </summary>
	private float changexCD;
	private GameObject endM;
	private GameObject resM;
	private GameObject resumeTL;
	private GameObject disHintL;
	[SerializeField]
	private GameObject Mc;
	[SerializeField]
	private MenuControl _mc;
	private UILabel _restl;
	private UILabel _resumetl;
	[SerializeField]
	private daxia _dx;
	[SerializeField]
	private GrayscaleEffect _ge;
	[SerializeField]
	private MeleeWeaponTrail _tw;
	[SerializeField]
	private GlowEffect _glow;
	/// <summary>
	/// Random piece selector for the segment being placed; low values choose proad-type pieces and
	/// bridges.
	/// </summary>
	private int drr1;
	/// <summary>
	/// curLv, curExp and ExpGained drive the experience bar animation in Update after ShowDieMenu
	/// fills them.
	/// </summary>
	private int curLv;
	private float curExp;
	private float ExpGained;
	public float ini_speed;
	public float highest_speed;
	/// <summary>
	/// Current road line. Every segment and spawned object is placed relative to it, and sideways
	/// shifts move cur_x.
	/// </summary>
	public float cur_x;
	public float cur_y;
	/// <summary>
	/// Experience moved into the bar per second, set to ExpGained / 1.5 so the bar fill takes about
	/// 1.5 s.
	/// </summary>
	private float exAve;
	private bool isEyeOpen;
	private GameObject xEye;
	private GameObject LBackG;
	private GameObject xxxG;
	private GameObject mopian;
	private GameObject BossInfo;
	private GameObject LongR;
	private GameObject LongL;
	public float xxx_att;
	/// <summary>
	/// Index of the segment boundary last crossed; new segments go at (curPo + 3) * roadLength.
	/// </summary>
	private int curPo = 1;
	private float roadLength = 16f;
	/// <summary>
	/// Seconds left on the rebirth menu before the run ends.
	/// </summary>
	private float ResTime = 3f;
	/// <summary>
	/// timeScale saved by ResumeGame and restored when the countdown ends.
	/// </summary>
	private float temp_times = 1f;
	/// <summary>
	/// Position of the target of the current slow-motion dash, shared by SlowMotion, ASlow and
	/// ASlow2.
	/// </summary>
	private Vector3 daguaiT = new Vector3 (0f, 0f, 0f);
	/// <summary>
	/// Delay before the experience bar starts filling, reset to 0.4 by ShowDieMenu.
	/// </summary>
	private float exDelay = 0.4f;
	public bool isYinxiaoOn = true;
	
	private void Start ()
	{
		// Objects are looked up before being hidden, because GameObject.Find only returns active
		// objects. Later code uses these references after they are deactivated.
		_restl = GameObject.Find ("ResTL").GetComponent<UILabel> ();
		BossInfo = GameObject.Find ("BossInfo");
		LongL = GameObject.Find ("longl");
		LongR = GameObject.Find ("longr");
		
		UnLock1 = GameObject.Find ("unlock_1");
		UnLock2 = GameObject.Find ("unlock_2");
		UnLock3 = GameObject.Find ("unlock_3");
		UnLock4 = GameObject.Find ("unlock_4");
		UnLock5 = GameObject.Find ("unlock_5");
		UnLock6 = GameObject.Find ("unlock_6");
		UnLock7 = GameObject.Find ("unlock_7");
		UnLock8 = GameObject.Find ("unlock_8");
		
		
		
		UseHsL = GameObject.Find ("UseHunshiL");
		newUnlockL = GameObject.Find ("newUnlockL");
		newHighscore = GameObject.Find ("newHighscore");
		GameEndB = GameObject.Find ("GameEndButtons");

		// Hidden only after their lookup above; ClearUnlock, ShowNewHS and ShowUnlock use these
		// references later.
		NGUITools.SetActive (newUnlockL, false);
		NGUITools.SetActive (newHighscore, false);

		// Each prefab is loaded once here and reused by every Instantiate in Update, AddGuai,
		// RoadIni, the AddTip methods and LoadBoss.
		dixia_road1Ob = Resources.Load ("dixia_road1");
		dixia_road2Ob = Resources.Load ("dixia_road2");
		dixia_road3Ob = Resources.Load ("dixia_road3");
		dixia_road4Ob = Resources.Load ("dixia_road4");
		dixia_road5Ob = Resources.Load ("dixia_road5");
		dixia_road6Ob = Resources.Load ("dixia_road6");
	
		dixia_proad1Ob = Resources.Load ("dixia_proad1");
	
		dixia_proad4Ob = Resources.Load ("dixia_proad4");
	
		tian_road1Ob = Resources.Load ("tianRoad1");
	
		tian_road2Ob = Resources.Load ("tianRoad2");
	
		tian_proad2Ob = Resources.Load ("tianProad2");
		tian_proad3Ob = Resources.Load ("tianProad3");
		tian_proad4Ob = Resources.Load ("tianProad4");
	
		menOb = Resources.Load ("men");
	
		qiao1Ob = Resources.Load ("qiao1");
		qiao2Ob = Resources.Load ("qiao2");
		qiao3Ob = Resources.Load ("qiao3");
		
		playB = GameObject.Find ("PlayB");
	
		ZhandouUI = GameObject.Find ("ZhandouUI");
		NGUITools.SetActive (ZhandouUI, false);
	
		
		xguai1Ob = Resources.Load ("xiaoguai1");
		xguai1GOb = Resources.Load ("xguai1G");
		xguai2GOb = Resources.Load ("xguai2G");
		
		guai1Ob = Resources.Load ("guai1");
		guai2Ob = Resources.Load ("guai22");
	
		
		baifuOb = Resources.Load ("baifu");
		cilunOb = Resources.Load ("cilun");
		cilun2Ob = Resources.Load ("cilun2");
		cilun3Ob = Resources.Load ("cilun3");
		cilun4Ob = Resources.Load ("cilun4");
		
		cizhuOb = Resources.Load ("cizhu2");
		baoheOb = Resources.Load ("bbaohe");
		diciOb = Resources.Load ("dici");
		penhuoOb = Resources.Load ("penhuo");
		
		bossOb = Resources.Load ("boss");
		
		zhuangai1Ob = Resources.Load ("zhuangai");
		chongciOb = Resources.Load ("chongci");
	
		fullmanaOb = Resources.Load ("fullmana");
		addBloodOb = Resources.Load ("addBlood");
		addManaOb = Resources.Load ("addMana");
	
		hunshiOb = Resources.Load ("hunshi");
		
		daguaiOb = Resources.Load ("ddaguai");
		daguai2Ob = Resources.Load ("ddaguai2");
		
		goldsOb = Resources.Load ("golds");
		
		zhongguaiOb = Resources.Load ("zhongguai");
		
		suiRoad1Ob = Resources.Load ("sui_road/sui_road1");
		suiRoad2Ob = Resources.Load ("sui_road/sui_road2");
		suiPRoad1Ob = Resources.Load ("sui_road/sui_proad1");
		suiPRoad2Ob = Resources.Load ("sui_road/suiroad_bagua");
		suiPRoad3Ob = Resources.Load ("sui_road/suiroad_liekai");
		suiPRoad4Ob = Resources.Load ("sui_road/suiroad_liekai2");
		suiPRoad5Ob = Resources.Load ("sui_road/sui_road3");
		suiPRoad6Ob = Resources.Load ("sui_road/sui_road4");
		suiPRoad7Ob = Resources.Load ("sui_road/sui_road5");
		
		binRoad1Ob = Resources.Load ("sui_road/binroad1");
		binRoad2Ob = Resources.Load ("sui_road/binroad2");
		binRoad3Ob = Resources.Load ("sui_road/binroad3");
		
		binPRoad1Ob = Resources.Load ("sui_road/binproad1");
		binPRoad2Ob = Resources.Load ("sui_road/binproad2");
		binPRoad3Ob = Resources.Load ("sui_road/binproad3");
		
		binQiao1Ob = Resources.Load ("sui_road/binqiao3");
		binQiao2Ob = Resources.Load ("sui_road/binqiao");
		binQiao3Ob = Resources.Load ("sui_road/binqiao1");
		
		goldG1Ob = Resources.Load ("goldG1");
		goldG2Ob = Resources.Load ("goldG2");
		goldG3Ob = Resources.Load ("goldG3");
		
		bossRoad1 = Resources.Load ("boss_road1");
		bossRoad2 = Resources.Load ("boss_road2");
		
		knifeGO = GameObject.Find ("Knife");
		
		_daxiaT = GameObject.Find ("daxia_main").transform;
		
		endM = GameObject.Find ("GameEndM");
		resM = GameObject.Find ("ResM");
		
		MenuB = GameObject.Find ("MenuB");
		ResumeB = GameObject.Find ("ResumeM");	
		resumeTL = GameObject.Find ("ResumeTL");
		disHintL = GameObject.Find ("disHintL");
		
		daxiaM = GameObject.Find ("daxia_main");
		
		SuiBack = GameObject.Find ("SuiBack");
		BinBack = GameObject.Find ("BinBack");
		DiBack = GameObject.Find ("DiBack");
		TianBack = GameObject.Find ("TianBack");
		
		Logo = GameObject.Find ("Logo");
		
		xEye = GameObject.Find ("xxx_eye");
		xxxG = GameObject.Find ("xxxGroup");
		LBackG = GameObject.Find ("LogoBackG");
		mopian = GameObject.Find ("mopian");
		
		
		NGUITools.SetActive (BossInfo, false);
		NGUITools.SetActive (xEye, false);
		
		
		// Cached because the resume countdown writes to this label every frame.
		_resumetl = resumeTL.GetComponent<UILabel> ();
		
		NGUITools.SetActive (endM, false);
		NGUITools.SetActive (resM, false);
		NGUITools.SetActive (ResumeB, false);
		NGUITools.SetActive (resumeTL, false);
		
		NGUITools.SetActive (MenuB, false);
		NGUITools.SetActive (playB, false);
		
		// The menu and play buttons appear only after two seconds, through IniMenu.
		Invoke ("IniMenu", 2f);
		
		// Every session starts in scene type 3 with five tian_road2 pieces at z 0 to 64, the same
		// state GameEnd rebuilds.
		curCType = 3;
		SetScene (curCType);
		SetBack (curCType);
		RoadIni (curCType);
		
		// A missing key reads as 0, but Awake writes bgm = 1 on the first launch, so music starts
		// unmuted.
		if (PlayerPrefs.GetInt ("bgm") == 0) {
			
			SetBgm (false);
			
		} else {
			
			SetBgm (true);
			
		}
		
		if (PlayerPrefs.GetInt ("yinxiao") == 0) {
			
			isYinxiaoOn = false;
			
		} else {
			
			isYinxiaoOn = true;
			
		}
		
		// rateCount grows by one on every launch while isRated is 0. The tutorial setup is nested
		// inside this check, so it runs only when isRated and isFirstRun are both 0.
		if (PlayerPrefs.GetInt ("isRated") == 0) {
			
			int t1 = PlayerPrefs.GetInt ("rateCount");
			PlayerPrefs.SetInt ("rateCount", (t1 + 1));
			
			
			if (PlayerPrefs.GetInt ("isFirstRun") == 0) {
			
				isFirst = true;
		
				// The Tips prefab is spawned at x = 100, and its tipL1 to tipL7 labels are found
				// while still active, then hidden until Update shows them one at a time.
				TipsGo = (GameObject)Instantiate (Resources.Load ("Tips"), new Vector3 (100f, 0f, 0f), Quaternion.identity);
				
				tipGO1 = GameObject.Find ("tipL1");
				tipGO2 = GameObject.Find ("tipL2");
				tipGO3 = GameObject.Find ("tipL3");
				tipGO4 = GameObject.Find ("tipL4");
				tipGO5 = GameObject.Find ("tipL5");
				tipGO6 = GameObject.Find ("tipL6");
				tipGO7 = GameObject.Find ("tipL7");
		
				NGUITools.SetActive (tipGO1, false);
				NGUITools.SetActive (tipGO2, false);
				NGUITools.SetActive (tipGO3, false);
				NGUITools.SetActive (tipGO4, false);
				NGUITools.SetActive (tipGO5, false);
				NGUITools.SetActive (tipGO6, false);
				NGUITools.SetActive (tipGO7, false);
	
				isTip1 = true;
		
				// 1.5 seconds of running pass before the first tip pauses the game.
				tipTime = 1.5f;
			}
		}
	}
	
	/// <summary>
	/// Invoked two seconds after Start. It hides the banner and reveals the menu and play buttons.
	/// </summary>
	private void IniMenu ()
	{
		AdMobAndroid.hideBanner (true);
		NGUITools.SetActive (MenuB, true);
		NGUITools.SetActive (playB, true);
	}
	
	
	/// <summary>
	/// Repeats the first-run tutorial setup from Start, so the next run shows tip 1 after 1.5
	/// seconds of play.
	/// </summary>
	public void EnableJc(){
		isFirst=true;
	
		TipsGo = (GameObject)Instantiate (Resources.Load ("Tips"), new Vector3 (100f, 0f, 0f), Quaternion.identity);
				
				tipGO1 = GameObject.Find ("tipL1");
				tipGO2 = GameObject.Find ("tipL2");
				tipGO3 = GameObject.Find ("tipL3");
				tipGO4 = GameObject.Find ("tipL4");
				tipGO5 = GameObject.Find ("tipL5");
				tipGO6 = GameObject.Find ("tipL6");
				tipGO7 = GameObject.Find ("tipL7");
		
				NGUITools.SetActive (tipGO1, false);
				NGUITools.SetActive (tipGO2, false);
				NGUITools.SetActive (tipGO3, false);
				NGUITools.SetActive (tipGO4, false);
				NGUITools.SetActive (tipGO5, false);
				NGUITools.SetActive (tipGO6, false);
				NGUITools.SetActive (tipGO7, false);
	
				isTip1 = true;
		
				tipTime = 1.5f;
	}
	
	/// <summary>
	/// Turns tutorial mode off, so Update counts distance again and calls AddGuai instead of the
	/// AddTip methods.
	/// </summary>
	public void DisableJc(){
		isFirst = false;
		isTip1 = false;
		
	}
	
	/// <summary>
	/// Invoked 0.26 s after slow motion ends, just after the 0.25 s camera tweens, so isSlow stays
	/// true until the camera is back in place.
	/// </summary>
	private void SlowFalse ()
	{
		isSlow = false;
		daxiaM.SendMessage ("ChongOff");
	}
	
	/// <summary>
	/// Resets the end screen before each death menu. All eight icon slots go back to the empty
	/// sprite, and the banners and buttons are hidden so the delayed Invoke calls in ShowDieMenu
	/// can reveal them in order.
	/// </summary>
	private void ClearUnlock ()
	{
		
		UnLock1.GetComponent<UISprite> ().spriteName = "empty";
		UnLock2.GetComponent<UISprite> ().spriteName = "empty";
		UnLock3.GetComponent<UISprite> ().spriteName = "empty";
		UnLock4.GetComponent<UISprite> ().spriteName = "empty";
		UnLock5.GetComponent<UISprite> ().spriteName = "empty";
		UnLock6.GetComponent<UISprite> ().spriteName = "empty";
		UnLock7.GetComponent<UISprite> ().spriteName = "empty";
		UnLock8.GetComponent<UISprite> ().spriteName = "empty";
		
		
		NGUITools.SetActive (newUnlockL, false);
		NGUITools.SetActive (newHighscore, false);
		NGUITools.SetActive (GameEndB, false);
		
	}

	private void Awake ()
	{
		// isExist is the first-launch marker. When it is not 1, every progress key gets its
		// starting value, such as 500 golds, reborn 2 and the first jian owned. Awake runs before
		// Start, so the keys exist when Start reads them.
		if (PlayerPrefs.GetInt ("isExist") != 1) {
	
			PlayerPrefs.SetInt ("showAd", -1);
			PlayerPrefs.SetInt ("isExist", 1);
			PlayerPrefs.SetInt ("isFirstRun", 0);
	
	
			PlayerPrefs.SetInt ("golds", 500);
			PlayerPrefs.SetInt ("extra_golds", 0);
	
			PlayerPrefs.SetInt ("jianType", 0);
			PlayerPrefs.SetInt ("xueLevel", 0);
			PlayerPrefs.SetInt ("moLevel", 0);
			PlayerPrefs.SetInt ("jianLevel", 0);
			PlayerPrefs.SetInt ("renLevel", 0);
	
			PlayerPrefs.SetInt ("reborn", 2);
			PlayerPrefs.SetInt ("waitForSpend", 0);
			PlayerPrefs.SetInt ("isGetGold", 1);
			
			PlayerPrefs.SetInt ("isRated", 0);
			PlayerPrefs.SetInt ("rateCount", 0);
			
			
			PlayerPrefs.SetInt ("exp", 0);
			PlayerPrefs.SetInt ("jichugongji", 15);
	
			PlayerPrefs.SetInt ("totalTimes", 0);
			PlayerPrefs.SetInt ("totalDis", 0);
	
			PlayerPrefs.SetInt ("highScore", 0);
			PlayerPrefs.SetInt ("highDis", 0);
	
			PlayerPrefs.SetInt ("bgm", 1);
			PlayerPrefs.SetInt ("yinxiao", 1);
	
			PlayerPrefs.SetInt ("jn_doublejump", 0);
			PlayerPrefs.SetInt ("jn_1000s", 0);
			PlayerPrefs.SetInt ("jn_bo", 0);
			PlayerPrefs.SetInt ("jn_3000s", 0);
			PlayerPrefs.SetInt ("jn_jiqi", 0);
			PlayerPrefs.SetInt ("jn_huiqi", 0);
			PlayerPrefs.SetInt ("jn_huixue", 0);
			PlayerPrefs.SetInt ("jn_wudi", 0);
			PlayerPrefs.SetInt ("jn_shanbi", 0);
			PlayerPrefs.SetInt ("jn_10000s", 0);
	
			PlayerPrefs.SetInt ("jn_doublejump_j", 0);
			PlayerPrefs.SetInt ("jn_1000s_j", 0);
			PlayerPrefs.SetInt ("jn_bo_j", 0);
			PlayerPrefs.SetInt ("jn_3000s_j", 0);
			PlayerPrefs.SetInt ("jn_jiqi_j", 0);
			PlayerPrefs.SetInt ("jn_huiqi_j", 0);
			PlayerPrefs.SetInt ("jn_huixue_j", 0);
			PlayerPrefs.SetInt ("jn_wudi_j", 0);
			PlayerPrefs.SetInt ("jn_shanbi_j", 0);
			PlayerPrefs.SetInt ("jn_10000s_j", 0);
	
			PlayerPrefs.SetInt ("jian1_j", 1);
			PlayerPrefs.SetInt ("jian2_j", 0);
			PlayerPrefs.SetInt ("jian3_j", 0);
			PlayerPrefs.SetInt ("jian4_j", 0);
			PlayerPrefs.SetInt ("jian5_j", 0);
			PlayerPrefs.SetInt ("jian6_j", 0);
			PlayerPrefs.SetInt ("jian7_j", 0);
			PlayerPrefs.SetInt ("jian8_j", 0);
			PlayerPrefs.SetInt ("jian9_j", 0);
			PlayerPrefs.SetInt ("jian10_j", 0);
			PlayerPrefs.SetInt ("jian11_j", 0);
			PlayerPrefs.SetInt ("jian12_j", 0);
			
			PlayerPrefs.SetInt ("jian1", 1);
			PlayerPrefs.SetInt ("jian2", 0);
			PlayerPrefs.SetInt ("jian3", 0);
			PlayerPrefs.SetInt ("jian4", 0);
			PlayerPrefs.SetInt ("jian5", 0);
			PlayerPrefs.SetInt ("jian6", 0);
			PlayerPrefs.SetInt ("jian7", 0);
			PlayerPrefs.SetInt ("jian8", 0);
			PlayerPrefs.SetInt ("jian9", 0);
			PlayerPrefs.SetInt ("jian10", 0);
			PlayerPrefs.SetInt ("jian11", 0);
			PlayerPrefs.SetInt ("jian12", 0);
			
			PlayerPrefs.SetInt ("xg1", 0);
			PlayerPrefs.SetInt ("xg2", 0);
			PlayerPrefs.SetInt ("xg3", 0);
			PlayerPrefs.SetInt ("zg1", 0);
			PlayerPrefs.SetInt ("dg1", 0);
			PlayerPrefs.SetInt ("dg2", 0);
			PlayerPrefs.SetInt ("boss1", 0);
		}
		
		// These three lists are parallel. JnNameList[i] is the PlayerPrefs flag, JnTubiaoList[i]
		// its sprite and JnUnlockLevel[i] the level it needs, so entries must be added in the same
		// order in all three (22 each).
		JnNameList.Add ("jn_doublejump_j");
		JnNameList.Add ("jn_1000s_j");
		JnNameList.Add ("jn_bo_j");
		JnNameList.Add ("jn_3000s_j");
		JnNameList.Add ("jn_jiqi_j");
		JnNameList.Add ("jn_huiqi_j");
		JnNameList.Add ("jn_huixue_j");
		JnNameList.Add ("jn_wudi_j");
		JnNameList.Add ("jn_shanbi_j");
		JnNameList.Add ("jn_10000s_j");
		JnNameList.Add ("jian1_j");
		JnNameList.Add ("jian2_j");
		JnNameList.Add ("jian3_j");
		JnNameList.Add ("jian4_j");
		JnNameList.Add ("jian5_j");
		JnNameList.Add ("jian6_j");
		JnNameList.Add ("jian7_j");
		JnNameList.Add ("jian8_j");
		JnNameList.Add ("jian9_j");
		JnNameList.Add ("jian10_j");
		JnNameList.Add ("jian11_j");
		JnNameList.Add ("jian12_j");
		
		JnTubiaoList.Add ("jn_lv5"); 
		JnTubiaoList.Add ("jn_lv5_b");
		JnTubiaoList.Add ("jn_lv10");
		JnTubiaoList.Add ("jn_lv10_b");
		JnTubiaoList.Add ("jn_lv15");
		JnTubiaoList.Add ("jn_lv15_b");
		JnTubiaoList.Add ("jn_lv20");
		JnTubiaoList.Add ("jn_lv25");
		JnTubiaoList.Add ("jn_lv30");
		JnTubiaoList.Add ("jn_lv40");
		JnTubiaoList.Add ("jiantubiao_1");
		JnTubiaoList.Add ("jiantubiao_2");
		JnTubiaoList.Add ("jiantubiao_3");
		JnTubiaoList.Add ("jiantubiao_4");
		JnTubiaoList.Add ("jiantubiao_5");
		JnTubiaoList.Add ("jiantubiao_6");
		JnTubiaoList.Add ("jiantubiao_7");
		JnTubiaoList.Add ("jiantubiao_8");
		JnTubiaoList.Add ("jiantubiao_9");
		JnTubiaoList.Add ("jiantubiao_10");
		JnTubiaoList.Add ("jiantubiao_11");
		JnTubiaoList.Add ("jiantubiao_12");
		
		
		// Only indexes 0 to 9 use these levels. Entries 10 to 21 hold 0 because GetUnlock checks
		// them against distance or stored counters instead.
		JnUnlockLevel.Add (5);
		JnUnlockLevel.Add (5);
		JnUnlockLevel.Add (10);
		JnUnlockLevel.Add (10);
		JnUnlockLevel.Add (15);
		JnUnlockLevel.Add (15);
		JnUnlockLevel.Add (20);
		JnUnlockLevel.Add (25);
		JnUnlockLevel.Add (30);
		JnUnlockLevel.Add (40);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
		JnUnlockLevel.Add (0);
	}
	
	/// <summary>
	/// Mutes or unmutes both music sources together, so the boss track follows the same setting as
	/// the normal one.
	/// </summary>
	private void SetBgm (bool isOn)
	{
		if (isOn) {
			GameObject.Find ("bgm1").GetComponent<AudioSource> ().mute = false;
			GameObject.Find ("bgm2").GetComponent<AudioSource> ().mute = false;
		} else {
			GameObject.Find ("bgm1").GetComponent<AudioSource> ().mute = true;
			GameObject.Find ("bgm2").GetComponent<AudioSource> ().mute = true;
			
		}
	}
	
	void Update ()
	{
		// The resume countdown runs outside the isGameSus block because the game stays suspended
		// until it ends. The label shows (int)(resumeTime + 1): 3, then 2, then 1. When it ends,
		// timeScale goes back to the saved value, for example 0.15 if the pause came during slow
		// motion.
		if (isResume) {
			resumeTime -= Time.deltaTime;
			_resumetl.text = ((int)(resumeTime + 1f)).ToString ();
			if (resumeTime < 0f) {
				isResume = false;
				NGUITools.SetActive (resumeTL, false);
				isGameSus = false;
				BroadcastMessage ("ResumeG");
				NGUITools.SetActive (playB, false);
			
				Time.timeScale = temp_times;
			}
		}
		
		// Experience bar animation after death. After exDelay it moves exAve per second from
		// ExpGained into curExp, so any amount takes about 1.5 s.
		if (isExp) {
			exDelay -= Time.deltaTime;
			if (exDelay < 0) {
				if (isYinxiaoOn && !exS.isPlaying) {
					exS.Play ();
				}
				ExpGained -= (exAve * Time.deltaTime);
				curExp += (exAve * Time.deltaTime);
				// Level-up carry: the current level spans LvExp(curLv + 1) - LvExp(curLv). For
				// curLv 3 that is 2250 - 1000 = 1250, so curExp 1300 becomes 50 and the label
				// shows Lv4. At most one level is crossed per frame; a larger surplus carries into
				// the following frames.
				if (curExp > (LvExp (curLv + 1) - LvExp (curLv))) {
					curExp = curExp - (LvExp (curLv + 1) - LvExp (curLv));
					curLv++;
					GameObject.Find ("GELvL").GetComponent<UILabel> ().text = ("Lv" + curLv);
					if (isYinxiaoOn) {
						GameObject.Find ("jiqi_l1s").GetComponent<AudioSource> ().Play ();
					}
				}
				
				// Stops once the pool is spent; ExpGained is set to 0 so the label does not show a
				// negative value.
				if (ExpGained < 0f) {
					isExp = false;
					ExpGained = 0;
					exS.Stop ();
				}
			
				GameObject.Find ("ExpL_E").GetComponent<UILabel> ().text = ((int)(ExpGained)).ToString ();
				GameObject.Find ("ExpBar").GetComponent<Bar> ().SetLength (curExp / (LvExp (curLv + 1) - LvExp (curLv)));
			}
		}
	
	
	
		// Rebirth countdown of three seconds, with the grayscale effect switched on for the last
		// 1.2 s. When it runs out, the death menu opens and GameEnd clears the course.
		if (isShowRe) {
			ResTime -= Time.deltaTime;
	
			_restl.text = ((int)(ResTime + 1f)).ToString ();
		
			if (ResTime < 0f) {
				
				isShowRe = false;
			
				NGUITools.SetActive (resM, false);
			
				ShowDieMenu ();
				
				GameEnd ();
			
			} else if (ResTime < 1.2f) {
			
				if (!_ge.enabled) {
					_ge.enabled = true;
				}
			
			}
		}
	
		// Death sequence: speed falls by 7 per second while dieT runs from 1 to 0, then the
		// rebirth menu opens. Setting dieT to -2 moves it outside the (-1, 0) window, so this
		// fires once per death; ToMenu also uses -2 so no rebirth menu appears there.
		if (isDie) {
			dieT -= Time.deltaTime;
		
			speed -= 7f * Time.deltaTime;
		
			if (dieT < 0 && dieT > -1f) {
			
				ResTime = 3f;
				isShowRe = true;
			
				isGameSus = true;
				BroadcastMessage ("PauseG");
			
				NGUITools.SetActive (resM, true);
			
				// Shows the price the next ReBorn will charge from the stored reborn count.
				UseHsL.GetComponent<UILabel> ().text = useHsCount.ToString ();
			
				NGUITools.SetActive (ZhandouUI, false);
			
				dieT = -2f;
			}
		
		
		
		}
	
		// Everything below runs only while the game is not suspended, so pauses, tips and menus
		// freeze movement, placement and every cooldown.
		if (!isGameSus) {
		
		
		
		
		
		
		
			// Glow pulse started by EnterMen. Intensity rises by one every 0.1 s to 4 between 0.4
			// and 0.6 s, falls back to 0 by 0.9 s, and the effect turns off after 1 s. Before 0.1
			// s it keeps the 0 EnterMen set.
			if (isBloom) {
				bloomTime += Time.deltaTime;
			
				if (bloomTime > 1f) {
					_glow.enabled = false;
					isBloom = false;
				} else if (bloomTime > 0.9f) {
					_glow.glowIntensity = 0f;
				} else if (bloomTime > 0.8f) {
					_glow.glowIntensity = 1f;
				} else if (bloomTime > 0.7f) {
					_glow.glowIntensity = 2f;
				} else if (bloomTime > 0.6f) {
					_glow.glowIntensity = 3f;
				} else if (bloomTime > 0.5f) {
					_glow.glowIntensity = 4f;
				} else if (bloomTime > 0.4f) {
					_glow.glowIntensity = 4f;
				} else if (bloomTime > 0.3f) {
					_glow.glowIntensity = 3f;
				} else if (bloomTime > 0.2f) {
					_glow.glowIntensity = 2f;
				} else if (bloomTime > 0.1f) {
					_glow.glowIntensity = 1f;
				}
			}
		
			if (isBu) {
				buTime -= Time.deltaTime;
			
				if (buTime < 0f) {
					isBu = false;
				}
			
			}
		
			
			// Tutorial pacing. Once tipTime runs out, the first stage that is set but not yet
			// marked seen (its S flag) opens its tip and pauses. TipBack marks it seen so it does
			// not reopen, and FinishTipN later advances with tipTime 3. Tip 5 has no S check
			// because TipBack clears isTip5 itself.
			if(isFirst){
			
				tipTime-=Time.deltaTime;
			
				if(tipTime<0f){
				
					if(isTip1 && !isTip1S){
						NGUITools.SetActive (tipGO1, true);
					
						isGameSus = true;
						BroadcastMessage ("PauseG");
				
						NGUITools.SetActive (ZhandouUI, false);
											
					}else if(isTip2 && !isTip2S){
						NGUITools.SetActive (tipGO2, true);
				
						isGameSus = true;
						BroadcastMessage ("PauseG");
				
						NGUITools.SetActive (ZhandouUI, false);
					}else if(isTip3 && !isTip3S){
						NGUITools.SetActive (tipGO3, true);
				
						isGameSus = true;
						BroadcastMessage ("PauseG");
				
						NGUITools.SetActive (ZhandouUI, false);
						
					}else if(isTip4 && !isTip4S){
						NGUITools.SetActive (tipGO4, true);
				
						isGameSus = true;
						BroadcastMessage ("PauseG");
				
						NGUITools.SetActive (ZhandouUI, false);
						
					}else if(isTip5){
						NGUITools.SetActive (tipGO5, true);
				
						isGameSus = true;
						BroadcastMessage ("PauseG");
				
						NGUITools.SetActive (ZhandouUI, false);
					}
				}
			}
			
			// Distance grows only outside boss scenes and the tutorial, so the distance milestones
			// and AddGuai's distance-based choices pause there.
			if (!isBoss && !isFirst) {
				RunDistance += speed * Time.deltaTime;
				
				
			}
			
			// A milestone fires when RunDistance has just passed it, within one frame's travel. At
			// speed 12 and 60 frames per second the window after 250 is 0.2 m wide, so one frame
			// matches. isHint also blocks repeats until DHEnd clears it.
			if(RunDistance>250f && RunDistance <=250f+speed*Time.deltaTime){
				if(!isHint){
					ShowDisHint(250f);
					isHint=true;
				}
			}else if(RunDistance>500f && RunDistance <=500f+speed*Time.deltaTime){
				if(!isHint){
					ShowDisHint(500f);
					isHint=true;
				}
			}else if(RunDistance>1500f && RunDistance <=1500f+speed*Time.deltaTime){
				if(!isHint){
					ShowDisHint(1500f);
					isHint=true;
				}
			}else if(RunDistance>2500f && RunDistance <=2500f+speed*Time.deltaTime){
				if(!isHint){
					ShowDisHint(2500f);
					isHint=true;
				}
			}
			
			// Slow motion ends after slowTime in scaled seconds. At timeScale 0.15, the 10 set by
			// ASlow2 or AMSlow2 lasts about 67 real seconds unless StopSlow changes it. The player
			// and camera are re-parented to this object so they move with it again, and the camera
			// tweens back to its normal local pose.
			if (isSlow) {
				slowTime -= Time.deltaTime;
				if (slowTime < 0f) {
					_daxiaT.parent = transform;
					cameraM.transform.parent = transform;
					Time.timeScale = 1f;
					speed = 14f;
					knifeGO.SendMessage ("StopSlow");
					cameraM.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
					_daxiaT.localEulerAngles = new Vector3 (0f, 0f, 0f);
				
					iTween.MoveTo (GameObject.Find ("GameCamera"), iTween.Hash ("x", 0, "y", 8.64515f, "z", -12.47436f, "time", 0.25f, "islocal", true));
					iTween.RotateTo (GameObject.Find ("GameCamera"), iTween.Hash ("x", 24.5f, "y", 0, "z", 0, "time", 0.25f, "islocal", true));
				
					Invoke ("SlowFalse", 0.26f);
				}
			}
		
			// Cooldowns in scaled seconds. They keep falling below zero, and AddGuai treats any
			// negative value as ready.
			daojuCD -= Time.deltaTime;
			feiCD -= Time.deltaTime;
			daguaiCD -= Time.deltaTime;
			feiBiaoCD -= Time.deltaTime;
			zhongguaiCD -= Time.deltaTime;
		
			changexCD-=Time.deltaTime;
		
			transform.Translate (0f, 0f, speed * Time.deltaTime);
		
			// Switch trigger: the threshold is a new random integer from 1000 to 1299 each frame,
			// so a switch starts somewhere in that band after the last one.
			if (!isBoss) {
				if(!isFirst){
					disAfterSwitch += speed * Time.deltaTime;
				}
				
			
			
				if (disAfterSwitch > Random.Range (1000, 1300)) {
					SceneCount++;
					isSwitch = true;
					disAfterSwitch = 0f;
					switchCount = 7;
				
					// switchCount counts segments until the scene changes at 3: from 7 that is the
					// fourth new segment, from 6 the third. In a boss cycle, 6 is used when
					// bossRoadCount is odd, so either way the change lands on an even count: odd b
					// changes at b + 3, even b at b + 4.
					if (SceneCount % 5 == 0 && bossRoadCount % 2 == 1) {
						switchCount = 6;
					}
					// Blocks sideways road shifts for six seconds around the gate.
					changexCD=6f;
				}
			}
		
		
			// After a boss kill, the exit switch waits for an even bossRoadCount, matching the
			// even counts on which boss pieces are placed.
			if (isBossKilled && bossRoadCount % 2 == 0) {
				isSwitch = true;
				disAfterSwitch = 0f;
				switchCount = 7;
				changexCD=6f;
				isBossKilled = false;
				SceneCount++;
			}
		
		
			// Segment boundary test. With roadLength 16 and curPo 1, the left side first reaches 2
			// at local z 16; curPo becomes 2 and the new piece goes at colNum 5, z 80, just past
			// the five pieces RoadIni laid at 0 to 64.
			if ((int)((transform.localPosition.z + roadLength) / roadLength) > curPo) {
				isAdd = true;
				curPo++;
				bossRoadCount++;
			}
		
			if (isAdd) {
			
				// New pieces always go four segments beyond the controller's current one.
				int colNum = curPo + 3;
			
				// -1 means no switch is pending, so the countdown stops there.
				if (switchCount > -1) {
					switchCount--;
				}
			
				// At 3 the new scene type is chosen, and the men gate prefab is placed half a
				// segment plus 1 before the new piece, 1.5 below the road line. The background
				// changes only later, when EnterMen runs.
				if (switchCount == 3) {
				
					if (SceneCount % 5 == 0) {
						curCType = 4;
						SetScene (curCType);
					} else {
						SwitchScene ();
					}
				
				
					Instantiate (menOb, new Vector3 (cur_x, cur_y - 1.5f, colNum * roadLength - roadLength / 2 - 1f), Quaternion.identity);
				
				} else if (switchCount == 0) {
					// At 0 normal piece selection and AddGuai resume.
					isSwitch = false;
				}
			
				// Bridge in progress: the random choice below places piece 1, and the next two
				// segments place pieces 2 and 3 here. Only the tian and bin sets start or continue
				// bridges. isPo stays true throughout, so AddGuai adds nothing on them and the
				// piece after the bridge is ordinary.
				if (isQiao) {
					if (isTian) {
						switch (qiaoNum) {
						case 2:
							Instantiate (qiao2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
							qiaoNum = 3;
							break;
						case 3:
							Instantiate (qiao3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
							qiaoNum = 0;
							isQiao = false;
							break;
						}
					} else if (isBin) {
						switch (qiaoNum) {
						case 2:
							Instantiate (binQiao2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
							qiaoNum = 3;
							break;
						case 3:
							Instantiate (binQiao3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
							qiaoNum = 0;
							isQiao = false;
							break;
						}
					}
				
					isPo = true;
				} else {
					// drr1 picks special pieces from its low values: 5 of 38 for tian and sui, 4
					// of 38 for dixia and bin. Forcing 8 gives an ordinary piece after a special
					// one, in the tutorial and during a switch.
					drr1 = Random.Range (0, 38);
					if (isPo || isFirst || isSwitch) {
						drr1 = 8;
					}
				
				
				
					if (isTian) {
						if (drr1 < 5) {
							switch (drr1) {
							case 0:
								Instantiate (tian_proad4Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 1:
								Instantiate (tian_proad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 2:
								// Bridges start only once curPo passes 8; before that this value
								// gives tian_proad3.
								if(curPo>8){
									isQiao = true;
									qiaoNum = 2;
									Instantiate (qiao1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								}else{
									Instantiate (tian_proad3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								}
								break;
							case 3:
								Instantiate (tian_proad3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 4:
								Instantiate (tian_proad4Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							}
							// isPo marks that the piece just placed is special. AddGuai places no
							// hazards or enemies on it, and the next choice is forced ordinary,
							// which clears the flag.
							isPo = true;
						} else {
							Instantiate (tian_road1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
					
							if (isPo) {
								isPo = false;
							}
						}
					
					} else if (isDi) {
					
						if (drr1 < 4) {
							switch (drr1) {
							case 0:
								Instantiate (dixia_proad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 1:
								Instantiate (dixia_proad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 2:
								Instantiate (dixia_proad4Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 3:
								Instantiate (dixia_proad4Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							}
							isPo = true;
						} else {
							// Ordinary dixia pieces are drawn evenly from six prefabs.
							int drr = Random.Range (0, 6);
						
							switch (drr) {
							case 0:
								Instantiate (dixia_road1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 1:
								Instantiate (dixia_road2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 2:
								Instantiate (dixia_road3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 3:
								Instantiate (dixia_road4Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 4:
								Instantiate (dixia_road5Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 5:
								Instantiate (dixia_road6Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							}
						
					
					
							if (isPo) {
								isPo = false;
							}
						}
					
					} else if (isSui) {
					
						if (drr1 < 5) {
							switch (drr1) {
							case 0:
								Instantiate (suiPRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 1:
								Instantiate (suiPRoad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 2:
								Instantiate (suiPRoad3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 3:
								Instantiate (suiPRoad4Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 4:
								Instantiate (suiPRoad7Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							}
							isPo = true;
						} else {
							// During a switch the sui set always uses suiRoad2, so no sideways
							// shift happens near the gate.
							int drr = Random.Range (0, 8);
							if (isSwitch) {
								drr = 0;
							}
							switch (drr) {
							case 0:
								Instantiate (suiRoad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 1:
								// Sideways shift when changexCD has run out. The piece goes 1.5
								// units right, and cur_x follows so every later piece and spawn
								// uses the new line. Another shift is then blocked for 5 s, and
								// the player object gets ChangeXY with the z where the previous
								// segment starts.
								if(changexCD<0f){
									Instantiate (suiRoad2Ob, new Vector3 (cur_x+1.5f, cur_y, colNum * roadLength), Quaternion.identity);
									cur_x+=1.5f;
									changexCD=5f;
									daxiaM.SendMessage("ChangeXY",(colNum * roadLength-roadLength));
								}else{
									Instantiate (suiRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								}
								break;
							case 2:
								// Mirror case: shifts 1.5 units left, using suiRoad1.
								if(changexCD<0f){
									Instantiate (suiRoad1Ob, new Vector3 (cur_x-1.5f, cur_y, colNum * roadLength), Quaternion.identity);
									cur_x-=1.5f;
									changexCD=5f;
									daxiaM.SendMessage("ChangeXY",(colNum * roadLength-roadLength));
								}else{
									Instantiate (suiRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								}
								break;
							
							case 3:
								Instantiate (suiPRoad5Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 4:
								Instantiate (suiPRoad6Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 5:
								Instantiate (suiRoad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 6:
								Instantiate (suiRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 7:
								Instantiate (suiRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							
							
							}
							if (isPo) {
								isPo = false;
							}
						
						}
					
					} else if (isBin) {
					
						// In the bin set the lowest value starts a bin bridge with no curPo limit;
						// the bridge continues through the isQiao branch above.
						if (drr1 < 4) {
							switch (drr1) {
							case 0:
								isQiao=true;
								qiaoNum=2;
								Instantiate (binQiao1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 1:
								Instantiate (binPRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 2:
								Instantiate (binPRoad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 3:
								Instantiate (binPRoad3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							}
							isPo = true;
						} else {
							int drr = Random.Range (0, 5);
							if (isSwitch) {
								drr = 0;
							}
							switch (drr) {
							case 0:
								Instantiate (binRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 1:
								// The bin set only shifts right, by 2 units, and ChangeXY gets a z
								// 7.5 before the new piece position.
								if(changexCD<0f){
									Instantiate (binRoad2Ob, new Vector3 (cur_x+2f, cur_y, colNum * roadLength), Quaternion.identity);
									cur_x+=2f;
									changexCD=5f;
									daxiaM.SendMessage("ChangeXY",(colNum * roadLength-7.5f));
								}else{
									Instantiate (binRoad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								}
								break;
							case 2:
								if(changexCD<0f){
									Instantiate (binRoad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								}else{
									Instantiate (binRoad2Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								}
								break;
							
							
							case 3:
								Instantiate (binRoad3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 4:
								Instantiate (binRoad3Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							case 5:
								Instantiate (binRoad1Ob, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
								break;
							
							
							}
							if (isPo) {
								isPo = false;
							}
						
						}
					
					} else if (isBoss) {
					
						// Boss pieces go only on even bossRoadCount values, matching the 32-unit
						// spacing RoadIni uses for the boss set. Every third one is bossRoad2:
						// counts 0, 6 and 12 give bossRoad2, while 2, 4, 8 and 10 give bossRoad1.
						if (bossRoadCount / 2 % 3 == 0) {
							if (bossRoadCount % 2 == 0) {
							
								Instantiate (bossRoad2, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
							
							}
						} else {
						
							if (bossRoadCount % 2 == 0) {
							
								Instantiate (bossRoad1, new Vector3 (cur_x, cur_y, colNum * roadLength), Quaternion.identity);
							}
						}
					}
				
				}
			
				// Objects for the new segment. Tutorial stages place practice objects once their
				// tip has been seen, and normal play calls AddGuai. During a switch only feiBiaoCD
				// is reset to 5, and while leaving a boss scene, before the type changes, each
				// piece gets a baohe.
				if(isFirst){
					if(isTip1S){
						AddTip1();
					}else if(isTip2S){
						AddTip2();
					}else if(isTip3S){
						AddTip3();
					}else if(isTip4S){
						AddTip4();
					}else if(isTip5S){
						AddTip5();
					}
				}else if (!isSwitch) {
					AddGuai ();
				} else {
					feiBiaoCD = 5f;
					if (isBoss) {
						if (switchCount > 3) {
							Instantiate (baoheOb, new Vector3 (cur_x, cur_y + 0.7f, colNum * roadLength + 1f), Quaternion.identity);
						}
					}
				}
			
				// Cleared so one boundary crossing places exactly one segment.
				isAdd = false;
			}

		}
	}

	
	/// <summary>
	/// Two-stage start. The first call shows the eye and plays its sound; 0.3 s later
	/// EyeOpenComplete slides the logo backdrop, group and mopian away, and BackMoveComplete starts
	/// the game 0.3 s after that. Once the eye is open, later calls go straight to StartGame.
	/// </summary>
	private void OpenEye ()
	{
		if (!isEyeOpen) {
			NGUITools.SetActive (xEye, true);
			isEyeOpen = true;
			
			if (isYinxiaoOn) {
				GameObject.Find ("eyeopens").GetComponent<AudioSource> ().Play ();
			}
			Invoke ("EyeOpenComplete", 0.3f);
		} else {
			StartGame ();
		}
	}
	
	private void EyeOpenComplete(){
		
		LBackG.GetComponent<TweenPosition>().Play(true);
		xxxG.GetComponent<TweenPosition>().Play(true);
		mopian.GetComponent<TweenPosition>().Play(true);
		
		Invoke("BackMoveComplete",0.3f);
		
		
	}
	
	private void BackMoveComplete(){
		StartGame ();
	}

	/// <summary>
	/// Begins a run: removes the logo on first use, sets the starting distance from the skip
	/// skills, resets speed and road state, broadcasts StartG to child objects, and recomputes the
	/// level label and xxx_att from stored experience.
	/// </summary>
	private void StartGame ()
	{
		if (Logo != null) {
			Destroy (Logo);
			Logo = null;
		}
		RunDistance = 0f;
		SceneCount = 1;
		// Only the largest owned skip applies: 10000 m starts at SceneCount 11, 3000 m at 4, 1000
		// m at 2, and otherwise the run starts at 0 m and 1. GameEnd repeats the same choice.
		if (PlayerPrefs.GetInt ("jn_10000s") == 1) {
			RunDistance = 10000f;
			SceneCount = 11;
		} else if (PlayerPrefs.GetInt ("jn_3000s") == 1) {
			RunDistance = 3000f;
			SceneCount = 4;
		} else if (PlayerPrefs.GetInt ("jn_1000s") == 1) {
			RunDistance = 1000f;
			SceneCount = 2;
		}
		disAfterSwitch = 0f;
		Time.timeScale = 1f;
		isGameSus = false;
	
		speed = ini_speed;
		isSwitch = false;
		isSlow = false;
		switchCount = -1;
		
		cur_x = 0f;
		cur_y = 0f;
		curPo = 1;
	
		BroadcastMessage ("StartG");
	
		NGUITools.SetActive (playB, false);
		NGUITools.SetActive (MenuB, false);
		NGUITools.SetActive (ZhandouUI, true);
	
		// isDie is still set after a death menu or ToMenu, so the player object gets ResetG before
		// the new run.
		if (isDie) {
			GameObject.Find ("daxia_main").SendMessage ("ResetG");
			isDie = false;
		}
	
		// Tutorial runs start without bgm1; EnterMen starts it after the tutorial's closing gate.
		if (!isFirst) {
			GameObject.Find ("bgm1").GetComponent<AudioSource> ().Play ();
		}
	
		if (GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled) {
			GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled = false;
		}
	
		int t = _mc.GetLv (PlayerPrefs.GetInt ("exp"));
		GameObject.Find ("LvL").GetComponent<UILabel> ().text = "Lv" + t;
	
		xxx_att = _mc.GetAtt1 (t) + _mc.GetAtt2 ();
	}

	/// <summary>
	/// Slides the pause panel away and starts the three-second countdown Update uses to unfreeze.
	/// timeScale is saved into temp_times and set to 1 so the countdown is not slowed, then
	/// restored by Update.
	/// </summary>
	private void ResumeGame ()
	{
		iTween.MoveTo (ResumeB, iTween.Hash ("x", 0, "y", 960, "z", 0, "time", 0.25f, "islocal", true));
		Invoke ("DisableReM", 0.3f);
	
		temp_times = Time.timeScale;
		Time.timeScale = 1f;
	
		isResume = true;
		resumeTime = 3f;
		NGUITools.SetActive (resumeTL, true);
	
		if (!isFirst) {
			if (isBoss) {
				GameObject.Find ("bgm2").GetComponent<AudioSource> ().Play ();
			} else {
				GameObject.Find ("bgm1").GetComponent<AudioSource> ().Play ();
			}
		}
	
		if (GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled) {
			GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled = false;
		}
	
		NGUITools.SetActive (ZhandouUI, true);
			
		AdMobAndroid.hideBanner (true);
	}

	private void DisableReM ()
	{
		NGUITools.SetActive (ResumeB, false);
	}

	/// <summary>
	/// Rebirth takes useHsCount from the stored reborn count, and the price rises by one after each
	/// use in the same run. With 2 stored, the first rebirth costs 1 and leaves 1; the second costs
	/// 2 and fails, opening the confirm dialog through Mc.
	/// </summary>
	private void ReBorn ()
	{
		int t = PlayerPrefs.GetInt ("reborn");
		isReborn = true;
	
		if (t >= useHsCount) {
		
			Time.timeScale = 1f;
		
			// Items can drop sooner after a rebirth: 40 s instead of the 100 s at run start.
			daojuCD = 40f;
		
			isGameSus = false;
		
			speed = ini_speed;
			BroadcastMessage ("ResumeG");
		
			NGUITools.SetActive (resM, false);
			NGUITools.SetActive (ZhandouUI, true);
			GameObject.Find ("daxia_main").SendMessage ("ReBorn");
			isDie = false;
			isShowRe = false;
			// isBu is set for 3 s after coming back.
			isBu = true;
			buTime = 3f;
		
		
			if (!isFirst) {
				if (isBoss) {
					GameObject.Find ("bgm2").GetComponent<AudioSource> ().Play ();
				} else {
					GameObject.Find ("bgm1").GetComponent<AudioSource> ().Play ();
				}
			}
			if (_ge.enabled) {
				_ge.enabled = false;
			}
		
			t -= useHsCount;
		
			PlayerPrefs.SetInt ("reborn", t);
		
			useHsCount++;
		
		} else {
		
			// Not enough stored: the countdown stops and the menu hides while the dialog is open.
			// CancelSave or StoreBack brings it back.
			Mc.SendMessage ("ShowConfirm2");
		
			isShowRe = false;
			NGUITools.SetActive (resM, false);
		}
	}

	private void GoToStore ()
	{
		Mc.SendMessage ("CloseConfirm2");
		Mc.SendMessage ("GetGolds2");
	}

	/// <summary>
	/// Returning from the store gives a fresh three-second rebirth countdown.
	/// </summary>
	public void StoreBack ()
	{
		Mc.SendMessage ("CloseStore");
		NGUITools.SetActive (resM, true);
		ResTime = 3f;
		isShowRe = true;
	}

	/// <summary>
	/// Reopens the rebirth menu without resetting ResTime, so the countdown continues from where
	/// ReBorn stopped it.
	/// </summary>
	private void CancelSave ()
	{
		Mc.SendMessage ("CloseConfirm2");
		NGUITools.SetActive (resM, true);
		isShowRe = true;
	}

	/// <summary>
	/// Returns the course to its starting state: moves the controller to the origin, destroys
	/// objects tagged road, rebuilds the tian start and resets counters and flags. It leaves
	/// isGameSus as it is; StartGame or ResetGame starts the next run.
	/// </summary>
	private void GameEnd ()
	{
		NGUITools.SetActive (BossInfo, false);
		isGameEnd = true;
	
		transform.position = new Vector3 (0f, 0f, 0f);
	
		var objs = GameObject.FindGameObjectsWithTag ("road");
		foreach (var obj in objs) {
			Destroy (obj);
		}
	
		curCType = 3;
		SetScene (curCType);
		SetBack (curCType);
		RoadIni (curCType);
	
		curPo = 1;
	
		disAfterSwitch = 0f;
		RunDistance = 0f;
	
		SceneCount = 1;
	
	
		switchCount = -1;
		isSlow = false;
		isSwitch = false;
		isQiao = false;
		isReborn = false;
		qiaoNum = 0;
	
		// Same skip-skill starting distance as StartGame, so ResetGame can start the next run
		// without recomputing it.
		if (PlayerPrefs.GetInt ("jn_10000s") == 1) {
			RunDistance = 10000f;
			SceneCount = 11;
		} else if (PlayerPrefs.GetInt ("jn_3000s") == 1) {
			RunDistance = 3000f;
			SceneCount = 4;
		} else if (PlayerPrefs.GetInt ("jn_1000s") == 1) {
			RunDistance = 1000f;
			SceneCount = 2;
		}
	
		// Rebirth price goes back to 1 for the next run.
		useHsCount = 1;
	}

	/// <summary>
	/// Lays the starting pieces for a scene type at z 0 to 64, 16 apart, so the road ahead exists
	/// before Update adds the first piece at z 80. The boss set uses three pieces 32 apart. Start
	/// and GameEnd use only type 3.
	/// </summary>
	private void RoadIni (int rt)
	{
		switch (rt) {
		case 0:
			Instantiate (binRoad1Ob, new Vector3 (0f, 0f, 0), Quaternion.identity);
			Instantiate (binRoad1Ob, new Vector3 (0f, 0f, 16), Quaternion.identity);
			Instantiate (binRoad1Ob, new Vector3 (0f, 0f, 32), Quaternion.identity);
			Instantiate (binRoad1Ob, new Vector3 (0f, 0f, 48), Quaternion.identity);
			Instantiate (binRoad1Ob, new Vector3 (0f, 0f, 64), Quaternion.identity);
		
			break;
		case 1:
			Instantiate (dixia_road1Ob, new Vector3 (0f, 0f, 0), Quaternion.identity);
			Instantiate (dixia_road2Ob, new Vector3 (0f, 0f, 16), Quaternion.identity);
			Instantiate (dixia_road3Ob, new Vector3 (0f, 0f, 32), Quaternion.identity);
			Instantiate (dixia_road3Ob, new Vector3 (0f, 0f, 48), Quaternion.identity);
			Instantiate (dixia_road3Ob, new Vector3 (0f, 0f, 64), Quaternion.identity);
			break;
		
		case 2:
		
			Instantiate (suiRoad2Ob, new Vector3 (0f, 0f, 0), Quaternion.identity);
			Instantiate (suiRoad2Ob, new Vector3 (0f, 0f, 16), Quaternion.identity);
			Instantiate (suiRoad2Ob, new Vector3 (0f, 0f, 32), Quaternion.identity);
			Instantiate (suiRoad2Ob, new Vector3 (0f, 0f, 48), Quaternion.identity);
			Instantiate (suiRoad2Ob, new Vector3 (0f, 0f, 64), Quaternion.identity);
			break;
		case 3:
			Instantiate (tian_road2Ob, new Vector3 (0f, 0f, 0), Quaternion.identity);
			Instantiate (tian_road2Ob, new Vector3 (0f, 0f, 16), Quaternion.identity);
			Instantiate (tian_road2Ob, new Vector3 (0f, 0f, 32), Quaternion.identity);
			Instantiate (tian_road2Ob, new Vector3 (0f, 0f, 48), Quaternion.identity);
			Instantiate (tian_road2Ob, new Vector3 (0f, 0f, 64), Quaternion.identity);
			break;
		case 4:
			Instantiate (bossRoad1, new Vector3 (0f, 0f, 0), Quaternion.identity);
			Instantiate (bossRoad1, new Vector3 (0f, 0f, 32), Quaternion.identity);
			Instantiate (bossRoad1, new Vector3 (0f, 0f, 64), Quaternion.identity);
		
			break;
		}
	}

	/// <summary>
	/// Starts a new run from the end menu after GameEnd has rebuilt the course. It restores speed
	/// and the road line, resets the player and children, slides the end panel away and recomputes
	/// the level label and xxx_att. Distance and SceneCount come from GameEnd.
	/// </summary>
	private void ResetGame ()
	{
		Time.timeScale = 1f;
	
		isReborn = false;
	
		daojuCD = 100f;
		isGameEnd = false;
		isGameSus = false;
	
		speed = ini_speed;
		cur_x = 0f;
		cur_y = 0f;
	
		GameObject.Find ("daxia_main").SendMessage ("ResetG");
		BroadcastMessage ("StartG");
	
		iTween.MoveTo (endM, iTween.Hash ("x", 0, "y", 960, "z", 0, "time", 0.25f, "islocal", true));
		Invoke ("DisableEndM", 0.3f);
		NGUITools.SetActive (ZhandouUI, true);
	
		isDie = false;
		if (!isFirst) {
			GameObject.Find ("bgm1").GetComponent<AudioSource> ().Play ();
		}
	
		if (GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled) {
			GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled = false;
		}
	
		int t = _mc.GetLv (PlayerPrefs.GetInt ("exp"));
		GameObject.Find ("LvL").GetComponent<UILabel> ().text = "Lv" + t;
	
		xxx_att = _mc.GetAtt1 (t) + _mc.GetAtt2 ();
	
		if (_ge.enabled) {
			_ge.enabled = false;
		}
	
		AdMobAndroid.hideBanner (true);
	}
	
	private void DisableEndM(){
		NGUITools.SetActive(endM,false);
	}
	/// <summary>
	/// Restart from the pause panel. GameEnd must run first because ResetGame relies on the course
	/// it rebuilds.
	/// </summary>
	private void ReStartGame ()
	{
		GameEnd ();
		ResetGame ();
		iTween.MoveTo (ResumeB, iTween.Hash ("x", 0, "y", 960, "z", 0, "time", 0.25f, "islocal", true));
		Invoke ("DisableReM", 0.3f);
		
		AdMobAndroid.hideBanner (true);
		
	}
	
	/// <summary>
	/// Back to the main menu from pause. It clears the course and sets isDie with dieT -2, so the
	/// death block stays quiet and the next StartGame sends ResetG. If the tutorial was running, it
	/// rewinds to tip 1.
	/// </summary>
	private void ToMenu ()
	{
		GameEnd ();
	
		isDie = true;
		dieT = -2f;
	
		iTween.MoveTo (ResumeB, iTween.Hash ("x", 0, "y", 960, "z", 0, "time", 0.25f, "islocal", true));
		Invoke ("DisableReM", 0.3f);
	
		Mc.SendMessage ("CloseConfirm1");
		Mc.SendMessage ("OpenMainMenu2");
	
		if (isFirst) {
			isTip1 = true;
			isTip2 = false;
			isTip3 = false;
			isTip4 = false;
			isTip5 = false;
			isTip6 = false;
			isTip1S = false;
			isTip2S = false;
			isTip3S = false;
			isTip4S = false;
			isTip5S = false;
			isTip6S = false;
		
			NGUITools.SetActive (tipGO1, false);
			NGUITools.SetActive (tipGO2, false);
			NGUITools.SetActive (tipGO3, false);
			NGUITools.SetActive (tipGO4, false);
			NGUITools.SetActive (tipGO5, false);
			NGUITools.SetActive (tipGO6, false);
			NGUITools.SetActive (tipGO7, false);
		
			tipTime = 1.5f;
		}
		
	}
	
	
	private void ToMenuConfirm(){
		Mc.SendMessage ("ShowConfirm1");
	}

	/// <summary>
	/// From the end menu: the same cleanup without the tutorial rewind. isDie is set so the next
	/// StartGame resets the player.
	/// </summary>
	private void ToMenu2 ()
	{
		GameEnd ();
	
		isDie = true;
	
		iTween.MoveTo (endM, iTween.Hash ("x", 0, "y", 960, "z", 0, "time", 0.25f, "islocal", true));
		Invoke ("DisableEndM", 0.3f);
	
		Mc.SendMessage ("OpenMainMenu2");
		
	}

	private void PauseGame ()
	{
	
	
		// Ignored during the resume countdown and after death, so the pause panel cannot open over
		// those states; otherwise it pauses the track that is playing and blurs the camera.
		if (!isResume && !isDie) {
		
			NGUITools.SetActive (ResumeB, true);
			ResumeB.GetComponent<TweenTransform> ().Reset ();
			ResumeB.GetComponent<TweenTransform> ().Play (true);
			
			NGUITools.SetActive (ZhandouUI, false);
			BroadcastMessage ("PauseG");
			isGameSus = true;
		
			if (!isFirst) {
				if (isBoss) {
					GameObject.Find ("bgm2").GetComponent<AudioSource> ().Pause ();
				} else {
					GameObject.Find ("bgm1").GetComponent<AudioSource> ().Pause ();
				}
			}
		
		
			if (!GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled) {
				GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled = true;
			}
			AdMobAndroid.hideBanner (false);
		}
	}
	
	private void ShowAd(){
		
		AdMobAndroid.hideBanner (false);
	}

	/// <summary>
	/// Starts the death sequence in Update: dieT 1 gives one second of slowing down before the
	/// rebirth menu.
	/// </summary>
	private void Die ()
	{
		if (isBoss) {
			GameObject.Find ("bgm2").GetComponent<AudioSource> ().Stop ();
		} else if (!isFirst) {
			GameObject.Find ("bgm1").GetComponent<AudioSource> ().Stop ();
		}
		isDie = true;
		dieT = 1f;
	}
	
	/// <summary>
	/// Shows the end-of-run stats, adds this run's experience, gold, play count and distance to
	/// PlayerPrefs, and schedules the banners and buttons.
	/// </summary>
	private void ShowDieMenu ()
	{
		
		AdMobAndroid.hideBanner (false);
		isGameSus = true;
		NGUITools.SetActive (endM, true);
	
		ClearUnlock ();
		
		endM.GetComponent<TweenTransform> ().Reset ();
		endM.GetComponent<TweenTransform> ().Play (true);
		GameObject.Find ("Cameras").transform.localPosition = new Vector3 (0f, 0f, 0f);
		GameObject.Find ("DisL_E").GetComponent<UILabel> ().text = ((int)RunDistance).ToString ();
		GameObject.Find ("ScoreL_E").GetComponent<UILabel> ().text = ((int)_dx.score).ToString ();
		GameObject.Find ("GoldsL_E").GetComponent<UILabel> ().text = ((int)_dx.golds).ToString ();
		GameObject.Find ("KillCountL_E").GetComponent<UILabel> ().text = _dx.KillCount.ToString ();

		ExpGained = _dx.exp;
		GameObject.Find ("ExpL_E").GetComponent<UILabel> ().text = _dx.exp.ToString ();
	
		// curLv and curExp come from experience before this run's is added, so the bar starts
		// where the last run ended and Update counts up from there. If curLv is 2, the level spans
		// 250 to 1000, so a stored 900 gives curExp 650 and a bar of 650 / 750.
		int tt = PlayerPrefs.GetInt ("exp");
	
		curLv = _mc.GetLv (tt);
		GameObject.Find ("GELvL").GetComponent<UILabel> ().text = "Lv" + curLv;
	
		curExp = tt - LvExp (curLv);
	
		GameObject.Find ("ExpBar").GetComponent<Bar> ().SetLength (curExp / (LvExp (curLv + 1) - LvExp (curLv)));
	
		NGUITools.SetActive (ZhandouUI, false);
		BroadcastMessage ("PauseG");
	
		// Saved before GetUnlock, which reads the new total for level unlocks; highDis is also
		// updated first, so this run's distance counts.
		tt += (int)_dx.exp;
		PlayerPrefs.SetInt ("exp", tt);
		_dx.exp = 0;
	
		int gg = PlayerPrefs.GetInt ("golds");
		gg += (int)_dx.golds;
		PlayerPrefs.SetInt ("golds", gg);
		_dx.golds = 0f;
	
		int ss = PlayerPrefs.GetInt ("totalTimes");
		PlayerPrefs.SetInt ("totalTimes", (ss + 1));
	
		int dd = PlayerPrefs.GetInt ("totalDis");
		PlayerPrefs.SetInt ("totalDis", (dd + (int)RunDistance));
	
		if (RunDistance > PlayerPrefs.GetInt ("highDis")) {
			PlayerPrefs.SetInt ("highDis", (int)RunDistance);
		}
	
	
		if(_dx.score>1000000f){
			ShareBanding.PlScore100 ();
		}
	
		
		if (GameObject.Find ("GameCamera").GetComponent<GrayscaleEffect> ().enabled) {
			GameObject.Find ("GameCamera").GetComponent<GrayscaleEffect> ().enabled = false;
		}
	
		if (!GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled) {
			GameObject.Find ("GameCamera").GetComponent<BlurEffect> ().enabled = true;
		}
	
	
	
		// Reveal timing with experience gained: the new high score shows at 1.8 s, unlock icons at
		// 2.5 s after it or 1.8 s without it, and end buttons one second after the icons, or with
		// no unlocks at the time icons would have shown. With no experience, GetUnlock is skipped
		// and the high score shows at 0.6 s and the buttons at 1.2 s, or at 0.6 s with no new high
		// score.
		if (ExpGained > 0f) {
			isExp = true;
			exDelay = 0.4f;
			exAve = ExpGained / 1.5f;
		
			GetUnlock ();
		
			if (_dx.score > PlayerPrefs.GetInt ("highScore")) {
				PlayerPrefs.SetInt ("highScore", (int)_dx.score);
			
				Invoke ("ShowNewHS", 1.8f);
			
				if (CurUnlockList.size > 0) {
					Invoke ("ShowUnlock", 2.5f);
				
					Invoke ("ShowEndButton", 3.5f);
				} else {
				
					Invoke ("ShowEndButton", 2.5f);
				}
			} else {
			
				if (CurUnlockList.size > 0) {
					Invoke ("ShowUnlock", 1.8f);
				
				
					Invoke ("ShowEndButton", 2.8f);
				
				} else {
				
					Invoke ("ShowEndButton", 1.8f);
				}
			}
		
		} else {
			if (_dx.score > PlayerPrefs.GetInt ("highScore")) {
				PlayerPrefs.SetInt ("highScore", (int)_dx.score);
				Invoke ("ShowNewHS", 0.6f);
				Invoke ("ShowEndButton", 1.2f);
			
			} else {
				Invoke ("ShowEndButton", 0.6f);
			}
		}
		
		
	
	}
	
	private void ShowEndButton(){
		NGUITools.SetActive(GameEndB,true);
	}

	private void ShowNewHS ()
	{
	
		NGUITools.SetActive (newHighscore, true);
	
		newHighscore.GetComponent<TweenPosition> ().Reset ();
		newHighscore.GetComponent<TweenScale> ().Reset ();
	
		newHighscore.GetComponent<TweenPosition> ().Play (true);
		newHighscore.GetComponent<TweenScale> ().Play (true);
	}

	/// <summary>
	/// Fills the icon slots in unlock order, using the JnTubiaoList sprite for each unlocked index;
	/// only the first eight unlocks get a slot.
	/// </summary>
	private void ShowUnlock ()
	{
		NGUITools.SetActive (newUnlockL, true);
	
		for (int i=0; i < CurUnlockList.size; i++) {
		
			if (i == 0) {
				UnLock1.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock1.GetComponent<TweenPosition> ().Reset ();
				UnLock1.GetComponent<TweenScale> ().Reset ();
			
				UnLock1.GetComponent<TweenPosition> ().Play (true);
				UnLock1.GetComponent<TweenScale> ().Play (true);
			} else if (i == 1) {
				UnLock2.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock2.GetComponent<TweenPosition> ().Reset ();
				UnLock2.GetComponent<TweenScale> ().Reset ();
			
				UnLock2.GetComponent<TweenPosition> ().Play (true);
				UnLock2.GetComponent<TweenScale> ().Play (true);
			
			} else if (i == 2) {
				UnLock3.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock3.GetComponent<TweenPosition> ().Reset ();
				UnLock3.GetComponent<TweenScale> ().Reset ();
			
				UnLock3.GetComponent<TweenPosition> ().Play (true);
				UnLock3.GetComponent<TweenScale> ().Play (true);
			
			} else if (i == 3) {
				UnLock4.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock4.GetComponent<TweenPosition> ().Reset ();
				UnLock4.GetComponent<TweenScale> ().Reset ();
			
				UnLock4.GetComponent<TweenPosition> ().Play (true);
				UnLock4.GetComponent<TweenScale> ().Play (true);
			
			} else if (i == 4) {
				UnLock5.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock5.GetComponent<TweenPosition> ().Reset ();
				UnLock5.GetComponent<TweenScale> ().Reset ();
			
				UnLock5.GetComponent<TweenPosition> ().Play (true);
				UnLock5.GetComponent<TweenScale> ().Play (true);
			
			} else if (i == 5) {
				UnLock6.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock6.GetComponent<TweenPosition> ().Reset ();
				UnLock6.GetComponent<TweenScale> ().Reset ();
			
				UnLock6.GetComponent<TweenPosition> ().Play (true);
				UnLock6.GetComponent<TweenScale> ().Play (true);
			} else if (i == 6) {
				UnLock7.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock7.GetComponent<TweenPosition> ().Reset ();
				UnLock7.GetComponent<TweenScale> ().Reset ();
			
				UnLock7.GetComponent<TweenPosition> ().Play (true);
				UnLock7.GetComponent<TweenScale> ().Play (true);
			} else if (i == 7) {
				UnLock8.GetComponent<UISprite> ().spriteName = JnTubiaoList [CurUnlockList [i]];
				UnLock8.GetComponent<TweenPosition> ().Reset ();
				UnLock8.GetComponent<TweenScale> ().Reset ();
			
				UnLock8.GetComponent<TweenPosition> ().Play (true);
				UnLock8.GetComponent<TweenScale> ().Play (true);
			}
		}
	}

	/// <summary>
	/// Places hazards, gold and enemies on the newest segment. drr out of 30 picks the group: 0 to
	/// 7 a hazard (8 in 30), 15 a gold group, 16 to 29 an enemy (14 in 30), and the rest nothing.
	/// In the bin set drr starts at 8, so there are no hazards. After a special piece drr is forced
	/// to 8 and nothing is placed. Item drops follow in both branches.
	/// </summary>
	private void AddGuai ()
	{
		int colNum = curPo + 3;
		if (!isBoss) {
		
			int drr = Random.Range (0, 30);
			if (isBin) {
				drr = Random.Range (8, 30);
			}
		
		
			if (isPo) {
				drr = 8;
			}
		
			if (drr < 8) {
			
				// jgCount steps by 1 to 3 modulo 4, or by 1 to 5 modulo 6 from 1000 m, so outside
				// the sui set two hazards in a row never repeat a type. For example, from 0,
				// adding 3 gives 3, then adding 2 gives 1. Types 4 and 5 only appear from 1000 m.
				if (RunDistance < 1000f) {
					jgCount += Random.Range (1, 4);
					jgCount = jgCount % 4;
				} else {
					jgCount += Random.Range (1, 6);
					jgCount = jgCount % 6;
				}
			
				if (isSui) {
					jgCount = 3;
				}
			
				switch (jgCount) {
				case 0:
					Instantiate (zhuangai1Ob, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
				
					if (Random.Range (0, 5) == 2) {
						Instantiate (goldsOb, new Vector3 (cur_x, cur_y + 3.5f, colNum * roadLength + 1f), Quaternion.identity);
					
					}
				
					break;
				case 1:
					Instantiate (cilun3Ob, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
				
					if (Random.Range (0, 5) == 2) {
						Instantiate (goldsOb, new Vector3 (cur_x, cur_y + 3.5f, colNum * roadLength + 1f), Quaternion.identity);
					
					}
				
					break;
				case 2:
					int dr1r = Random.Range (0, 4);
					if (isDi) {
						switch (dr1r) {
						case 0:
							Instantiate (cilunOb, new Vector3 (cur_x + 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
					
						case 1:
							Instantiate (cilunOb, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
					
						case 2:
							Instantiate (cilunOb, new Vector3 (cur_x - 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
					
						case 3:
							Instantiate (cilunOb, new Vector3 (cur_x - 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							Instantiate (cilunOb, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							Instantiate (cilunOb, new Vector3 (cur_x + 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
						}
					} else {
						switch (dr1r) {
						case 0:
							Instantiate (cilun2Ob, new Vector3 (cur_x + 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
					
						case 1:
							Instantiate (cilun2Ob, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
					
						case 2:
							Instantiate (cilun2Ob, new Vector3 (cur_x - 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
					
						case 3:
							Instantiate (cilun2Ob, new Vector3 (cur_x - 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							Instantiate (cilun2Ob, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							Instantiate (cilun2Ob, new Vector3 (cur_x + 1f, cur_y + 0.5f, colNum * roadLength + 9f), Quaternion.identity);
							break;
						}
					}
				
				
				
					break;
				
				
				case 3:
				
				
					// Penhuo sits 3.5 units to the left, or with equal chance to the right turned
					// 180 degrees.
					float sst = -3.5f;
					Quaternion qqq = Quaternion.identity;
				
					if (Random.Range (0, 2) == 0) {
						sst = 3.5f;
						qqq.eulerAngles = new Vector3 (0f, 180f, 0f);
					}
				
					Instantiate (penhuoOb, new Vector3 (cur_x + sst, cur_y + 1f, colNum * roadLength + 1f), qqq);
				
					break;
				case 4:
					Instantiate (cizhuOb, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
				
					break;
				case 5:
				
					Instantiate (diciOb, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength - 4f), Quaternion.identity);
				
				
					if (Random.Range (0, 5) == 2) {
						Instantiate (goldsOb, new Vector3 (cur_x, cur_y + 3.5f, colNum * roadLength + 1f), Quaternion.identity);
					}
				
				
					break;
				
				}
			
			
			
			} else if (drr == 15) {
			
			
				switch (Random.Range (0, 3)) {
				case 0:
					Instantiate (goldG1Ob, new Vector3 (cur_x, cur_y + 1.2f, colNum * roadLength - 6f), Quaternion.identity);
					break;
				case 1:
					Instantiate (goldG2Ob, new Vector3 (cur_x, cur_y + 1.2f, colNum * roadLength - 6f), Quaternion.identity);
					break;
				case 2:
					Instantiate (goldG3Ob, new Vector3 (cur_x, cur_y + 1.2f, colNum * roadLength - 6f), Quaternion.identity);
					break;
				
				}
			
			} else if (drr > 15) {
				int dfx = 0;
			
				// The enemy type range widens with distance: types 0 and 1 below 1000 m, type 2
				// from 1000 m, type 3 from 2000 m.
				if (RunDistance < 1000f) {
					dfx = Random.Range (0, 2);
				} else if (RunDistance < 2000f) {
					dfx = Random.Range (0, 3);
				} else if (RunDistance < 3000f) {
					dfx = Random.Range (0, 4);
				} else {
					dfx = Random.Range (0, 4);
				}
			
			
			
				switch (dfx) {
				case 0:
				
					int t = Random.Range (0, 2);
				
					switch (t) {
					case 0:
						Instantiate (guai1Ob, new Vector3 (cur_x - 1f + Random.Range (0, 2), cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
						break;
					case 1:
						Instantiate (xguai1Ob, new Vector3 (cur_x - 1f + Random.Range (0, 2), cur_y + 0.55f, colNum * roadLength + 1f), Quaternion.identity);
						break;
					}
					break;
					
					
				case 1:
				
				
					// These enemies share feiBiaoCD: after one is placed the next must wait 6 s,
					// and in the meantime a guai1 takes its place.
					if (feiBiaoCD < 0f) {
						
						int bn = Random.Range(0,4);
						
						switch (bn)
						{
						case 0:
							Instantiate (guai2Ob, new Vector3 (cur_x - 1f + Random.Range (0, 2), cur_y + 0.6f, colNum * roadLength + 1f), Quaternion.identity);
							break;
							
						case 1:
							Instantiate (guai2Ob, new Vector3 (cur_x - 1f , cur_y + 0.6f, colNum * roadLength + 4f), Quaternion.identity);
														
							Instantiate (guai2Ob, new Vector3 (cur_x + 1f , cur_y + 0.6f, colNum * roadLength - 2f), Quaternion.identity);
							break;
							
						case 2:
							Instantiate (xguai1GOb, new Vector3 (cur_x - 1f + Random.Range (0, 2), cur_y + 0.55f, colNum * roadLength + 1f), Quaternion.identity);
							break;
							
						case 3:
							Instantiate (xguai2GOb, new Vector3 (cur_x , cur_y + 0.55f, colNum * roadLength + 1f), Quaternion.identity);
							break;
						}
						feiBiaoCD = 6f;
					} else {
						Instantiate (guai1Ob, new Vector3 (cur_x - 1f + Random.Range (0, 20) / 10, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
					}
				
					break;
				case 2:
					// zhongguai at most once per 24 s; while it cools down this slot places
					// nothing.
					if (zhongguaiCD < 0) {
						Instantiate (zhongguaiOb, new Vector3 (cur_x - 1f + Random.Range (0, 2), cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
						zhongguaiCD = 24f;
					}
					break;
				case 3:
					// daguai at most once per 36 s. Otherwise this slot falls back to guai2 under
					// feiBiaoCD, then to guai1.
					if (daguaiCD < 0f) {
					
						if (drr != 0) {
						
							int ty = Random.Range (0, 2);
						
							switch (ty) {
							case 0:
								Instantiate (daguaiOb, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
								break;
							case 1:
								Instantiate (daguai2Ob, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
								break;
							}
						
							daguaiCD = 36f;
						}
					} else if (feiBiaoCD < 0f) {
						Instantiate (guai2Ob, new Vector3 (cur_x - 1f + Random.Range (0, 2), cur_y + 0.6f, colNum * roadLength + 1f), Quaternion.identity);
						feiBiaoCD = 6f;
					} else {
						Instantiate (guai1Ob, new Vector3 (cur_x - 1f + Random.Range (0, 20) / 10, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
					}
				
					break;
				
				}
			
			}
		
			// Once daojuCD has run out, each segment has a 4 in 20 chance of an item, plus 1 in 80
			// for hunshi (1 in 20 times 1 in 4). Any drop sets the cooldown to 50 s; other rolls
			// leave it ready for the next segment.
			if (daojuCD < 0f) {
				int td = Random.Range (0, 20);
			
				switch (td) {
				case 0 :
					Instantiate (chongciOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength + 6f), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 1 :
					Instantiate (fullmanaOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength + 6f), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 2 :
					Instantiate (addBloodOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength + 6f), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 3 :
					Instantiate (addManaOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength + 6f), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 4 :
					if (Random.Range (0, 4) == 2) {
						Instantiate (hunshiOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength + 6f), Quaternion.identity);
						daojuCD = 50f;
					}
					break;
				}
			
			
			}
		
		} else {
		
			// Boss scenes get no hazards or enemies here, only items at the segment's own z. After
			// SceneCount 6 there is also a 1 in 10 chance of a cilun, since 18 is one of the ten
			// values from 15 to 24.
			if (daojuCD < 0f) {
				int td = Random.Range (0, 20);
			
				switch (td) {
				case 0 :
					Instantiate (chongciOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 1 :
					Instantiate (fullmanaOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 2 :
					Instantiate (addBloodOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 3 :
					Instantiate (addManaOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength), Quaternion.identity);
					daojuCD = 50f;
					break;
				
				case 4 :
					if (Random.Range (0, 4) == 2) {
						Instantiate (hunshiOb, new Vector3 (cur_x, cur_y + 3.6f, colNum * roadLength), Quaternion.identity);
						daojuCD = 50f;
					}
					break;
				}
			}
		
			if (SceneCount > 6 && Random.Range (15, 25) == 18) {
			
				int td2 = Random.Range (0, 2);
			
				switch (td2) {
				case 0:
					Instantiate (cilun4Ob, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
					break;
				case 1:
				
					int td3 = Random.Range (0, 2);
				
					switch (td3) {
					case 0:
						Instantiate (cilun2Ob, new Vector3 (cur_x + 1.3f, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
						break;
					case 1:
						Instantiate (cilun2Ob, new Vector3 (cur_x - 1.3f, cur_y + 0.5f, colNum * roadLength + 1f), Quaternion.identity);
						break;
					}
				
					break;
				}
			}
		
		
		}
	
	
	}
	
	
	/// <summary>
	/// Tutorial gold groups two segments behind the newest piece, alternating right and left of the
	/// road line by addTipCount parity.
	/// </summary>
	private void AddTip1 ()
	{
		int colNum = curPo + 3;
	
		if (addTipCount % 2 == 0) {
			Instantiate (goldG1Ob, new Vector3 (cur_x+1f , cur_y + 1.6f, colNum * roadLength -32f), Quaternion.identity);
			addTipCount++;
		}else{
			Instantiate (goldG1Ob, new Vector3 (cur_x - 1f , cur_y + 1.6f, colNum * roadLength -32f), Quaternion.identity);
			addTipCount++;
		}
	}
	
	/// <summary>
	/// Alternates guai1 on the left and xguai1 on the right, 26 units behind the newest piece.
	/// </summary>
	private void AddTip4(){
		int colNum = curPo + 3;
		
		if (addTipCount % 2 == 0) {
			Instantiate (guai1Ob, new Vector3 (cur_x - 1f , cur_y + 0.5f, colNum * roadLength -26f), Quaternion.identity);
			addTipCount++;
		}else{
			Instantiate (xguai1Ob, new Vector3 (cur_x + 1f , cur_y + 0.5f, colNum * roadLength -26f), Quaternion.identity);
			addTipCount++;
		}
		
		
	}
	
	/// <summary>
	/// Alternates the zhuangai and cilun3 obstacles on the centre line, 26 units behind the newest
	/// piece.
	/// </summary>
	private void AddTip2(){
		int colNum = curPo + 3;
		
		if (addTipCount % 2 == 0) {
			Instantiate (zhuangai1Ob, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength -26f), Quaternion.identity);
			addTipCount++;
		}else{
			Instantiate (cilun3Ob, new Vector3 (cur_x , cur_y + 0.5f, colNum * roadLength -26f), Quaternion.identity);
			addTipCount++;
		}
		
	}
	
	
	/// <summary>
	/// One penhuo per segment on a random side, placed as in AddGuai's type 3 but 26 units behind
	/// the newest piece.
	/// </summary>
	private void AddTip3 ()
	{
		int colNum = curPo + 3;
		float sst = -3.5f;
		Quaternion qqq = Quaternion.identity;
				
		if (Random.Range (0, 2) == 0) {
			sst = 3.5f;
			qqq.eulerAngles = new Vector3 (0f, 180f, 0f);
		}
				
		Instantiate (penhuoOb, new Vector3 (cur_x + sst, cur_y + 1f, colNum * roadLength -26f), qqq);
	}
	
	
	
	/// <summary>
	/// zhongguai on every fourth segment. FinishTip4 sets addTipCount to 3, so the first call
	/// places nothing, the second (count 4) places one, and then counts 8, 12 and so on.
	/// </summary>
	private void AddTip5 ()
	{
		int colNum = curPo + 3;
		
		
		if (addTipCount % 4 == 0) {
			Instantiate (zhongguaiOb, new Vector3 (cur_x, cur_y + 0.5f, colNum * roadLength -8f), Quaternion.identity);
			
		}
		addTipCount++;
		
	}
	
	
	/// <summary>
	/// Closes the open tip, marks that stage as seen and resumes, which lets Update place the
	/// stage's practice objects. Tip 5 has two pages: the first call swaps panel 5 for panel 6 and
	/// stays paused; the second sets isTip5S and resumes.
	/// </summary>
	private void TipBack(){
		
		if(isTip1){
			
			isTip1S=true;
			
			isGameSus = false;
			BroadcastMessage ("ResumeG");
			
			NGUITools.SetActive (ZhandouUI, true);
			NGUITools.SetActive (tipGO1, false);
		}else if(isTip2){
			isTip2S=true;
			isGameSus = false;
			BroadcastMessage ("ResumeG");
			
			NGUITools.SetActive (ZhandouUI, true);
			NGUITools.SetActive (tipGO2, false);
		}else if(isTip3){
			
			isTip3S=true;
			isGameSus = false;
			BroadcastMessage ("ResumeG");
			
			NGUITools.SetActive (ZhandouUI, true);
			NGUITools.SetActive (tipGO3, false);
		
		}else if(isTip4){
			isTip4S=true;
			
			isGameSus = false;
			BroadcastMessage ("ResumeG");
			
			NGUITools.SetActive (ZhandouUI, true);
			NGUITools.SetActive (tipGO4, false);
		
		}else if(isTip5){
			isTip5=false;
			isTip6=true;
			
			
			NGUITools.SetActive (tipGO5, false);
			NGUITools.SetActive (tipGO6, true);
		}else if(isTip6){
			isTip5S=true;
			
			isGameSus = false;
			BroadcastMessage ("ResumeG");
			
			NGUITools.SetActive (ZhandouUI, true);
			NGUITools.SetActive (tipGO6, false);
		
		}
	}
	
	
	
	/// <summary>
	/// Moves the tutorial to the next stage; the guard lets only the active stage react. The next
	/// tip opens after 3 s of running.
	/// </summary>
	public void FinishTip1(){
		if(isTip1){
			
			isTip1=false;
			isTip1S=false;
			
			isTip2=true;
			tipTime=3f;
		}
	}
	
	public void FinishTip2(){
		if(isTip2){
			
			isTip2=false;
			isTip2S=false;
			
			isTip3=true;
			tipTime=3f;
		}
	}
	
	
	public void FinishTip3(){
		if(isTip3){
			
			isTip3=false;
			isTip3S=false;
			
			isTip4=true;
			tipTime=3f;
		}
	}
	
	
	/// <summary>
	/// Also sets addTipCount to 3 so AddTip5's every-fourth rhythm starts one segment late.
	/// </summary>
	public void FinishTip4(){
		if(isTip4){
			
			isTip4=false;
			isTip4S=false;
			
			isTip5=true;
			tipTime=3f;
			addTipCount=3;
		}
	}
	
	
	/// <summary>
	/// Ends the tutorial; it needs stage 6. It clears every stage flag, stores isFirstRun = 1 and
	/// starts a switch at 5, so the gate comes on the second new segment. SwitchScene keeps the
	/// tian set, and EnterMen then hides tipGO7 and clears isFirst.
	/// </summary>
	public void FinishTip5(){
		if(isTip6){
			
			isTip6=false;
			isTip6S=false;
			
			isTip1=false;
			isTip2=false;
			isTip3=false;
			isTip4=false;
			isTip5=false;
			isTip6=false;
			isTip1S=false;
			isTip2S=false;
			isTip3S=false;
			isTip4S=false;
			isTip5S=false;
			isTip6S=false;
			isSwitch=true;
			disAfterSwitch=0f;
			switchCount=5;
			
			PlayerPrefs.SetInt ("isFirstRun", 1);
			
			NGUITools.SetActive(tipGO7,true);
			
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Saves the speed for StopChongCi and holds isBu with a 1000 s timer until StopChongCi ends
	/// it. SlowMotion and AMSlow2 also write temp_speed, so the value restored is the last one
	/// saved.
	/// </summary>
	private void ChongCi ()
	{
		temp_speed = speed;
		isBu = true;
		buTime = 1000f;
	}

	private void StopChongCi ()
	{
		speed = temp_speed;
		isBu = false;
		buTime = -1f;
	}
	
	/// <summary>
	/// Dash at dgT: forward motion stops, and the player and camera rig are detached so they can
	/// tween freely. The player goes to 2.6 units short of the target in 0.5 s, then ASlow moves
	/// the camera after 0.12 s, and ASlow2 starts the slow phase when the player arrives.
	/// </summary>
	private void SlowMotion (Transform dgT)
	{
		temp_speed = speed;
		speed = 0f;
		Debug.Log ("daguaiT.z=" + dgT.position.z);
		
		_daxiaT.parent = null;
		cameraM.transform.parent = null;
	
		_tw.Emit = true;
	
		daguaiT = dgT.position;
	
		daxiaM.SendMessage ("SetWudiOn");
	
		iTween.MoveTo (daxiaM, iTween.Hash ("x", daguaiT.x, "y", daguaiT.y, "z", (daguaiT.z - 2.6f), "time", 0.5f, "oncomplete", "ASlow2"));
		// This zero-distance MoveBy only serves as a 0.12 s timer for ASlow.
		iTween.MoveBy (gameObject, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.12f, "oncomplete", "ASlow"));
		knifeGO.SendMessage ("Chong");
	}

	private void ASlow ()
	{
	
		iTween.MoveTo (cameraM, iTween.Hash ("x", daguaiT.x, "y", daguaiT.y, "z", daguaiT.z - 2.6f, "time", 0.38f, "oncomplete", "ACaMove"));
		iTween.MoveTo (GameObject.Find ("GameCamera"), iTween.Hash ("x", 0, "y", 7.685f, "z", -3.62f, "time", 0.2f, "islocal", true));
		iTween.RotateTo (GameObject.Find ("GameCamera"), iTween.Hash ("x", 50, "y", 0, "z", 0, "time", 0.2f, "islocal", true));
	}

	/// <summary>
	/// On arrival: 10 scaled seconds at timeScale 0.15. The controller moves to the new z with x 0
	/// so boundary checks continue from there, and the player is snapped to the exact stop point.
	/// </summary>
	private void ASlow2 ()
	{
		daxiaM.SendMessage ("SetWudiOff");
	
		isSlow = true;
		slowTime = 10;
	
		knifeGO.SendMessage ("StartSlow");
		knifeGO.SendMessage ("ChongZhan");
	
	
		Time.timeScale = 0.15f;
	
		Vector3 tp = daguaiT;
	
		transform.position = new Vector3 (0f, 0f, tp.z - 2.6f);
		_daxiaT.position = new Vector3 (tp.x, tp.y, tp.z - 2.6f);
		_tw.Emit = false;
	}

	/// <summary>
	/// Snaps the camera rig onto the player after its tween and adds a short shake.
	/// </summary>
	private void ACaMove ()
	{
		cameraM.transform.position = _daxiaT.position;
	
		iTween.ShakePosition (cameraM, new Vector3 (0.05f, 0.05f, 0f), 0.06f);
	
	}








	/// <summary>
	/// Dash toward gT along the player's facing: the player turns to gT and moves forward by the
	/// distance minus 1.5. Unlike SlowMotion, speed is only zeroed on arrival in AMSlow2, which
	/// saves it to temp_speed at that point.
	/// </summary>
	private void MSlow (Transform gT)
	{
		_daxiaT.parent = null;
		cameraM.transform.parent = null;
		_tw.Emit = true;
		daguaiT = gT.position;
		slowDis = Vector3.Distance (gT.position, _daxiaT.position) - 1.5f;
		_daxiaT.LookAt (gT);
		cameraM.transform.LookAt (gT);
	
		daxiaM.SendMessage ("SetWudiOn");
	
		iTween.MoveBy (daxiaM, iTween.Hash ("x", 0, "y", 0, "z", slowDis, "time", 0.5f, "oncomplete", "AMSlow2"));
		iTween.MoveBy (gameObject, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.12f, "oncomplete", "AMSlow"));
		knifeGO.SendMessage ("Chong");
	}

	private void AMSlow ()
	{
		iTween.MoveBy (cameraM, iTween.Hash ("x", 0, "y", 0, "z", slowDis, "time", 0.38f, "oncomplete", "ACaMove"));
		iTween.MoveTo (GameObject.Find ("GameCamera"), iTween.Hash ("x", 0, "y", 5.295f, "z", -5.29f, "time", 0.2f, "islocal", true));
		iTween.RotateTo (GameObject.Find ("GameCamera"), iTween.Hash ("x", 35, "y", 0, "z", 0, "time", 0.2f, "islocal", true));
	}

	private void AMSlow2 ()
	{
	
		daxiaM.SendMessage ("SetWudiOff");
	
		temp_speed = speed;
		speed = 0f;
		isSlow = true;
		slowTime = 10f;
	
		knifeGO.SendMessage ("StartSlow");
		knifeGO.SendMessage ("ChongZhan");
	
		Time.timeScale = 0.15f;
		// The controller takes the player's z with x 0, so segment placement continues from the
		// player's new position.
		transform.position = new Vector3 (0f, 0f, _daxiaT.position.z);
		_tw.Emit = false;
	}

	/// <summary>
	/// Forces the slowed state with a new remaining time t in scaled seconds, so the end of slow
	/// motion in Update comes sooner or later.
	/// </summary>
	private void StopSlow (float t)
	{
		isSlow = true;
		speed = 0f;
		Time.timeScale = 0.15f;
		slowTime = t;
	}
	
	
	/// <summary>
	/// Update consumes isBossKilled and starts the exit switch on the next even bossRoadCount.
	/// </summary>
	private void BossKilled(){
		NGUITools.SetActive(BossInfo,false);
		isBossKilled = true;
		GameObject.Find ("bgm2").GetComponent<AudioSource> ().Stop ();
	
	}
	
	private void ShowDisHint(float d){
		disHintL.GetComponent<UILabel>().text=((int)d).ToString()+"m";
		disHintL.GetComponent<TweenScale>().Play(true);
	}
	
	/// <summary>
	/// Keeps the milestone label up for one more second. DHEnd then clears isHint so the next
	/// milestone can show.
	/// </summary>
	private void DisHintEnd(){
		Invoke("DHEnd",1f);
	}
	private void DHEnd(){
		disHintL.GetComponent<TweenScale>().Play(false);
		isHint = false;
	}

	/// <summary>
	/// Total experience at the start of level l, 1000 * (l - 1)^2 / 4 in integer arithmetic: level
	/// 1 starts at 0, level 2 at 250, level 3 at 1000 and level 4 at 2250. Update and ShowDieMenu
	/// use LvExp(l + 1) - LvExp(l) as the span of level l.
	/// </summary>
	private int LvExp (int l)
	{
		int i = 1000 * (l - 1) * (l - 1) / 4;
		return i;
	}

	private void SwitchScene ()
	{
		// Adds 1 to 3 modulo 4, so the new type always differs from a current type 0 to 3; for
		// example, type 2 plus 3 gives 1. Coming from the boss type 4 the result is 1, 2 or 3.
		curCType = (curCType + Random.Range (1, 4)) % 4;
		
		if(isFirst){
			curCType = 3;
		}
		SetScene (curCType);
	}
	
	/// <summary>
	/// Sets exactly one of the five scene flags for types 0 to 4. Update tests them in the order
	/// tian, di, sui, bin, boss.
	/// </summary>
	private void SetScene (int ct)
	{
		switch (ct) {
			case 0:
			isTian = false;
			isSui = false;
			isDi = false;
			isBin = true;
			isBoss = false;
		
			break;
		case 1:
			isTian = false;
			isSui = false;
			isDi = true;
			isBin = false;
			isBoss = false;
		
			break;
		case 2:
			isTian = false;
			isSui = true;
			isDi = false;
			isBin = false;
			isBoss = false;
			break;
		case 3:
			isTian = true;
			isSui = false;
			isDi = false;
			isBin = false;
			isBoss = false;
			break;
		case 4:
		
			isTian = false;
			isSui = false;
			isDi = false;
			isBin = false;
			isBoss = true;
		
			break;
		}
	}
	
	/// <summary>
	/// One background renderer is shown per type; the boss type reuses SuiBack.
	/// </summary>
	private void SetBack (int bt)
	{
		switch (bt) {
		case 0:
			SuiBack.renderer.enabled = false;
			BinBack.renderer.enabled = true;
			DiBack.renderer.enabled = false;
			TianBack.renderer.enabled = false;
		
			break;
		
			case 1:
			SuiBack.renderer.enabled = false;
			BinBack.renderer.enabled = false;
			DiBack.renderer.enabled = true;
			TianBack.renderer.enabled = false;
		
			break;
		
		case 2:
			SuiBack.renderer.enabled = true;
			BinBack.renderer.enabled = false;
			DiBack.renderer.enabled = false;
			TianBack.renderer.enabled = false;
			break;
			
			
		case 3:
			SuiBack.renderer.enabled = false;
			BinBack.renderer.enabled = false;
			DiBack.renderer.enabled = false;
			TianBack.renderer.enabled = true;
			break;
		case 4:
			SuiBack.renderer.enabled = true;
			BinBack.renderer.enabled = false;
			DiBack.renderer.enabled = false;
			TianBack.renderer.enabled = false;
		
			break;
		}
		
	}

	/// <summary>
	/// Applies the scene change at the gate: the background for the curCType chosen at switchCount
	/// 3, a one-second glow pulse and a sound. For a boss it stops bgm1 and starts the intro chain,
	/// LoadBossIntro after 1.5 s, UnLoadBossIntro 3 s later and LoadBoss 1.2 s after that, about
	/// 5.7 s in total.
	/// </summary>
	private void EnterMen ()
	{
	
	
		SetBack (curCType);
	
		isBloom = true;
		_glow.enabled = true;
		_glow.glowIntensity = 0f;
		bloomTime = 0f;
		if (isYinxiaoOn) {
			GameObject.Find ("switch_cjs").GetComponent<AudioSource> ().Play ();
		}
		if (isBoss) {
			Invoke ("LoadBossIntro", 1.5f);
			daxiaM.SendMessage ("ChongOn");
			GameObject.Find ("bgm1").GetComponent<AudioSource> ().Stop ();
		
		
		} else {
		
			if (!GameObject.Find ("bgm1").GetComponent<AudioSource> ().isPlaying) {
				GameObject.Find ("bgm1").GetComponent<AudioSource> ().Play ();
			}
		}
		
		
		
		
		// The first gate after the tutorial resets the player and leaves tutorial mode, so
		// distance and AddGuai start from here.
		if(isFirst){
			NGUITools.SetActive(tipGO7,false);
			
			GameObject.Find ("daxia_main").SendMessage ("ResetG");
			isFirst=false;
		}
		
		
		
	
	}

	private void LoadBossIntro ()
	{
	
		if (isYinxiaoOn) {
			GameObject.Find ("bossMenus1").GetComponent<AudioSource> ().Play ();
		}
	
		LongL.GetComponent<TweenPosition> ().Play (true);
		LongR.GetComponent<TweenPosition> ().Play (true);
	
		Invoke ("BossMenuSound2", 0.5f);
		Invoke ("UnLoadBossIntro", 3f);
	}

	private void BossMenuSound2 ()
	{
		if (isYinxiaoOn) {
			GameObject.Find ("bossMenus2").GetComponent<AudioSource> ().Play ();
		}
	}

	private void UnLoadBossIntro ()
	{
		LongL.GetComponent<TweenPosition> ().Play (false);
		LongR.GetComponent<TweenPosition> ().Play (false);
	
		NGUITools.SetActive (BossInfo, true);
	
		Invoke ("LoadBoss", 1.2f);
	}

	private void LoadBoss ()
	{
		// The boss spawns 14 units ahead at the player's dx_x offset. It is parented to the
		// controller so it keeps pace with the forward motion.
		GameObject bo = (GameObject)Instantiate (bossOb, transform.position + new Vector3 (_dx.dx_x, 0, 14f), Quaternion.identity);
		bo.transform.parent = transform;
		daxiaM.SendMessage ("ChongOff");
		GameObject.Find ("bgm2").GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Checks every entry whose flag is still 0. When its condition holds, it sets the flag to 1
	/// and adds the index to CurUnlockList for ShowUnlock. Indexes 0 to 9 compare the level from
	/// the updated experience; for example, level 10 qualifies for 0 to 3, which need 5, 5, 10 and
	/// 10. The others compare highDis or stored counters, and index 10 has no condition here but
	/// starts at 1 from Awake.
	/// </summary>
	private void GetUnlock ()
	{
		int lv = _mc.GetLv (PlayerPrefs.GetInt ("exp"));
	
		CurUnlockList.Clear ();
	
		for (int i=0; i<JnNameList.size; i++) {
		
			if (PlayerPrefs.GetInt (JnNameList [i]) == 0) {
			
				if (i < 10) {
					// lv > needed - 1 is the integer form of lv >= needed.
					if (lv > (JnUnlockLevel [i] - 1)) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 11) {
					if (PlayerPrefs.GetInt ("highDis") > 2999) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
	
				} else if (i == 12) {
					if (PlayerPrefs.GetInt ("xg1") > 99) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 13) {
					if (PlayerPrefs.GetInt ("xg2") > 99) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 14) {
					if (PlayerPrefs.GetInt ("xg3") > 99) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 15) {
					if (PlayerPrefs.GetInt ("zg1") > 49) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 16) {
					if (PlayerPrefs.GetInt ("boss1") > 0) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 17) {
					if (PlayerPrefs.GetInt ("dg1") > 49) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 18) {
					if (PlayerPrefs.GetInt ("highDis") > 19999) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				} else if (i == 19) {
					if (PlayerPrefs.GetInt ("dg2") > 99) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				}else if (i==20){
					if (PlayerPrefs.GetInt ("highDis") > 39999) {
						CurUnlockList.Add (i);
						PlayerPrefs.SetInt (JnNameList [i], 1);
					}
				}
			
			}
		}
	}

	private void UnlockSound ()
	{
		if (isYinxiaoOn) {
			GameObject.Find ("bossMenus1").GetComponent<AudioSource> ().Play ();
		}
	}
}
