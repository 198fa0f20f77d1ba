/*
 * Builds a road section that assembles itself. After a 2-second wait, eight planks rise one by one
 * into a lane chosen at random, with a gold pickup placed before them. Start fills the slot lists
 * and loads prefabs, which Update then consumes in order through AddBan and AddShi, indexed by
 * curP. If the shared feiBiaoCD in SceneControl is below zero, a 1-in-6 roll adds falling pieces
 * and two guai2 spawns. A successful roll sets that cooldown to 16 so later sections skip the roll
 * until it is below zero again.
 */
using UnityEngine;

public class suiPRoad1 : MonoBehaviour {
	private Object ban1Ob;
	private Object ban2Ob;
	private Object ban3Ob;
	private Object ban4Ob;
	private Object ban5Ob;
	private Object suipian1Ob;
	private Object suipian2Ob;
	private Object suipian3Ob;
	private Object tiao1Ob;
	private Object tiao2Ob;
	private Object shiOb;
	/// <summary>
	/// Local target slots for the planks, filled in Start; their count sets how many planks Update
	/// places.
	/// </summary>
	private BetterList<Vector3> pList = new BetterList<Vector3>();
	private BetterList<Vector3> shiList = new BetterList<Vector3>();
	private BetterList<Vector3> tiaoList = new BetterList<Vector3>();
	/// <summary>
	/// Countdown to the next plank: 2 seconds before the first, then reset to 0.15 after each.
	/// </summary>
	private float cd = 2f;
	private bool isAdd;
	private bool isSuipian;
	private bool isTiao;
	private bool isShi;
	private SceneControl _sc;
	/// <summary>
	/// Index of the next slot in pList; it also indexes shiList for the first four planks.
	/// </summary>
	private int curP;
	private bool isOver;
	private float rtime;
	private bool isAddGuai;
	private Transform xxx;
	private float dis;
	
	// Use this for initialization
	void Start () {
		_sc = GameObject.Find("main").GetComponent<SceneControl>();
		xxx = GameObject.Find("main").transform;
		// Random.Range with int bounds excludes the upper bound, so this yields 0 or 1, choosing
		// the x = 1 or the x = -1 lane.
		switch (Random.Range(0,2))
		{
			case 0:
				pList.Add(new Vector3(1,0,-6));
				pList.Add(new Vector3(1,0,-4));
				pList.Add(new Vector3(1,0,-2));
				pList.Add(new Vector3(1,0,0));
				pList.Add(new Vector3(1,0,2));
				pList.Add(new Vector3(1,0,4));
				pList.Add(new Vector3(1,0,6));
				pList.Add(new Vector3(1,0,8));
				// The gold sits 0.4 further out than the lane and one unit before the first slot
				// at z -6.
				Instantiate(Resources.Load("goldG1"), new Vector3(1.4f, 1.6f, -7) + transform.position, Quaternion.identity);
				break;
			case 1:
				pList.Add(new Vector3(-1,0,-6));
				pList.Add(new Vector3(-1,0,-4));
				pList.Add(new Vector3(-1,0,-2));
				pList.Add(new Vector3(-1,0,0));
				pList.Add(new Vector3(-1,0,2));
				pList.Add(new Vector3(-1,0,4));
				pList.Add(new Vector3(-1,0,6));
				pList.Add(new Vector3(-1,0,8));
				Instantiate(Resources.Load("goldG1"), new Vector3(-1.4f, 1.6f, -7) + transform.position, Quaternion.identity);
				break;
			default:
				pList.Add(new Vector3(1,0,-6));
				pList.Add(new Vector3(1,0,-4));
				pList.Add(new Vector3(1,0,-2));
				pList.Add(new Vector3(1,0,0));
				pList.Add(new Vector3(1,0,2));
				pList.Add(new Vector3(1,0,4));
				pList.Add(new Vector3(1,0,6));
				pList.Add(new Vector3(1,0,8));
				break;
		}
		// The roll happens only while the shared cooldown is below zero; on success, the cooldown
		// is set to 16 so this section claims the event.
		if (_sc.feiBiaoCD < 0 && Random.Range(0,6) == 0) {
			isShi = true;
			shiList.Add(new Vector3(3,0,9));
			shiList.Add(new Vector3(-4,0,7));
			shiList.Add(new Vector3(4,0,11));
			shiList.Add(new Vector3(-3,0,12));
			shiOb = Resources.Load("sui_road/cj1/s2_cj1");
			_sc.feiBiaoCD = 16f;
		}
		ban1Ob = Resources.Load("sui_road/cj1/z1_cj1");
		ban2Ob = Resources.Load("sui_road/cj1/z2_cj1");
		ban3Ob = Resources.Load("sui_road/cj1/z3_cj1");
		ban4Ob = Resources.Load("sui_road/cj1/z4_cj1");
		ban5Ob = Resources.Load("sui_road/cj1/z6_cj1");
		suipian1Ob = Resources.Load("sui_road/cj1/x1_cj1");
		suipian2Ob = Resources.Load("sui_road/cj1/x2_cj1");
		suipian3Ob = Resources.Load("sui_road/cj1/x3_cj1");
		tiao1Ob = Resources.Load("sui_road/cj1/t1_cj1");
		tiao2Ob = Resources.Load("sui_road/cj1/t2_cj1");
	}
	
	void Update () {
		dis = transform.position.z - xxx.position.z;
		if (dis < -18f) {
			Destroy(gameObject);
		}
		if (_sc.isGameSus == false) {
			rtime += Time.deltaTime;
			// Two guai2 spawn once, after 2.5 seconds of unpaused time, 1.5 above the first and
			// last falling-piece slots.
			if (isShi) {
				if (isAddGuai == false) {
					if(rtime > 2.5f){
						Instantiate(Resources.Load("guai2"), shiList[0] + transform.position + new Vector3(0,1.5f,0), Quaternion.identity);
						Instantiate(Resources.Load("guai2"), shiList[3] + transform.position + new Vector3(0,1.5f,0), Quaternion.identity);
						isAddGuai = true;
					}
				}
			}
			if (isOver == false) {
				cd -= Time.deltaTime;
				// Example: cd starts at 2, so the first plank comes after 2 seconds; later ones
				// follow every 0.15 seconds, putting the eighth at about 3.05 seconds.
				if (cd < 0) {
					isAdd = true;
				}
				if (isAdd) {
					AddBan (pList [curP]);
					isAdd = false;
					cd = 0.15f;
					// Only the first four planks get a falling piece, one per entry of shiList.
					if (curP < 4) {
						if (isShi) {
							AddShi (shiList [curP]);
						}
						if (isTiao) {
							AddTiao (tiaoList [curP]);
						}
					}
					curP++;
					// Stopping after the last slot keeps pList[curP] from reading past the end.
					if (curP == pList.size) {
						isOver = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// Spawns one of five plank prefabs at random, 6 units below slot p, and parents it to this
	/// section. It then tweens the plank in local space up to p over 0.4 seconds; parenting must
	/// come first because the tween target is local to this section.
	/// </summary>
	void AddBan(Vector3 p){
		int journeys = Random.Range(0,5);
		GameObject r= null;
		Quaternion rt = Quaternion.identity;
		if (p.x == 1) {
			switch (journeys) {
			case 0:
				r = (GameObject)Instantiate (ban1Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 1:
				r = (GameObject)Instantiate (ban2Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 2:
				r = (GameObject)Instantiate (ban3Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 3:
				r = (GameObject)Instantiate (ban4Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 4:
				r = (GameObject)Instantiate (ban5Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			}
		}
		else{
			switch (journeys) {
			case 0:
				r = (GameObject)Instantiate (ban1Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 1:
				r = (GameObject)Instantiate (ban2Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 2:
				r = (GameObject)Instantiate (ban3Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 3:
				r = (GameObject)Instantiate (ban4Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			case 4:
				r = (GameObject)Instantiate (ban5Ob, new Vector3 (transform.position.x + p.x, transform.position.y - 6, transform.position.z + p.z), rt);
				break;
			}
		}
		r.transform.parent = transform;
		iTween.MoveTo(r, iTween.Hash("x",p.x, "y",p.y, "z",p.z, "time",0.4f,"islocal",true));
	}
	/// <summary>
	/// Drops a falling piece from 9.2 above its slot down to local sp, taking 0.2 seconds after a
	/// 0.2-second delay.
	/// </summary>
	void AddShi(Vector3 sp){
		GameObject o = null;
		o = (GameObject)Instantiate(shiOb, new Vector3(transform.position.x + sp.x, transform.position.y + 9.2f, transform.position.z + sp.z), Quaternion.identity);
		o.transform.parent = transform;
		iTween.MoveTo(o, iTween.Hash("x",sp.x, "y",sp.y, "z",sp.z, "time",0.2f,"islocal",true,"delay",0.2f));
	}
	
	/// <summary>
	/// The same drop for one of two random prefabs, but over 0.5 seconds after a 1.5-second delay.
	/// </summary>
	void AddTiao(Vector3 tp){
		GameObject o = null;
		switch (Random.Range(0,2)) {
		case 0:o = (GameObject)Instantiate(tiao1Ob, new Vector3(transform.position.x + tp.x, transform.position.y + 9.2f, transform.position.z + tp.z), Quaternion.identity);break;
		case 1:o = (GameObject)Instantiate(tiao2Ob, new Vector3(transform.position.x + tp.x, transform.position.y + 9.2f, transform.position.z + tp.z), Quaternion.identity);break;}
		o.transform.parent = transform;
		iTween.MoveTo(o, iTween.Hash("x",tp.x, "y",tp.y, "z",tp.z, "time",0.5f,"islocal",true,"delay",1.5f));

	}
	/// <summary>
	/// Leaving every camera's view destroys the whole section along with its parented children.
	/// </summary>
	void OnBecameInvisible () {
		Destroy(gameObject);
	}
}
