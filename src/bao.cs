/*
 * Loot burst: on Start it loads five prefabs and spawns a mix chosen by baoType and daxia's blood,
 * all as children of this object. The object then slides forward for 0.15 and stops, carrying them
 * along. Each Add method spawns n items in a ring.
 */
using UnityEngine;

public class bao : MonoBehaviour {

	/// <summary>
	/// Selects the loot table, 0 to 6; any other value spawns nothing.
	/// </summary>
	public int baoType;
	
	private Object jinbiOb;
	private Object yuanbaoOb;
	private Object lanhunOb;
	private Object lvhunOb;
	private Object hsOb;
	
	private Quaternion q;
	/// <summary>
	/// Shared by all Add calls and never reset, so later items keep turning: four jinbi from qy 0
	/// face 0, 90, 180 and 270 degrees, and the next item starts at qy 4, turning 45 degrees per
	/// step.
	/// </summary>
	private int qy = 0;
	
	private daxia _dx;
	private bool isLvhun;
	private float baoTime = 0.15f;
	
	void Start () {
		jinbiOb = Resources.Load("jinbi");
		yuanbaoOb = Resources.Load("yuanbao");
		lanhunOb = Resources.Load("lanhun");
		lvhunOb = Resources.Load("lvhun");
		hsOb = Resources.Load("hs");
		
		
		_dx = GameObject.Find("daxia_main").GetComponent<daxia>();
		
		// Integer Random.Range excludes the maximum, so (0,4) yields 0 to 3; this gives a 1 in 4
		// chance of lvhun, and only while blood is below 30% of bloodLimit.
		if(_dx.blood < 0.3f*_dx.bloodLimit && Random.Range(0,4) == 0)
		{
			isLvhun = true;
		}
		
		switch(baoType)
		{
		case 0:	
			AddJinbi(Random.Range(4,8));
			break;	
		case 1:
			if(isLvhun)
				AddLvhun(1);
			AddLanhun(Random.Range(0,3));
			AddJinbi(Random.Range(6,12));
			break;
		case 2:
			if(isLvhun)
				AddLvhun(1);
			AddLanhun(Random.Range(0,3));
			AddJinbi(Random.Range(5,10));
			AddYuanbao(Random.Range(0,2));
			break;
		case 3:
			if(isLvhun)
				AddLvhun(Random.Range(1,3));
			AddLanhun(Random.Range(1,4));
			AddJinbi(Random.Range(4,7));
			AddYuanbao(Random.Range(1,3));
			break;
		case 4:
			if(isLvhun)
				AddLvhun(Random.Range(2,4));
			AddLanhun(Random.Range(1,5));
			AddJinbi(Random.Range(4,8));
			AddYuanbao(Random.Range(2,5));
			break;
		case 5:
			// (11,17) yields 11 to 16, so hs has a 1 in 6 chance; (2,3) below always gives 2.
			if(Random.Range(11,17) == 11)
				AddHS(1);
			AddJinbi(Random.Range(2,4));
			AddYuanbao(Random.Range(2,3));
			break;
		case 6:
			if(Random.Range(11,17) == 11)
				AddHS(1);
			// Type 6 ignores isLvhun and adds lvhun whenever blood is under 80% of the limit.
			if(_dx.blood < 0.8f*_dx.bloodLimit)
				AddLvhun(Random.Range(1,4));
			AddYuanbao(Random.Range(4,6));
			AddLanhun(Random.Range(3,5));
			break;

		}
		

	}
	
	void Update()
	{
		if(baoTime > 0)
		{
			// Moves 30 units per second along local z, about 4.5 units over 0.15, carrying the
			// parented loot with it.
			transform.Translate(0,0,30*Time.deltaTime);
		}
		baoTime -= Time.deltaTime;
	}
	void AddJinbi(int n)
	{
		for(int i = 0;i<n;i++)
		{
			q.eulerAngles = new Vector3(0,qy*90,0);
			GameObject ob = (GameObject)Instantiate(jinbiOb,new Vector3(0,0.5f,0)+transform.position,q);
			ob.transform.parent = transform;
			qy += 1;
		}

	}
	
	void AddYuanbao(int n)
	{
		for(int i = 0;i<n;i++)
		{
			q.eulerAngles = new Vector3(0,qy*45,0);
			GameObject ob = (GameObject)Instantiate(yuanbaoOb,new Vector3(0,1,0)+transform.position,q);
			ob.transform.parent = transform;
			qy += 1;
		}
	}
	
	void AddLanhun(int n)
	{
		for(int i = 0;i<n;i++)
		{
			q.eulerAngles = new Vector3(0,qy*45,0);
			GameObject ob = (GameObject)Instantiate(lanhunOb,new Vector3(0,1,0)+transform.position,q);
			ob.transform.parent = transform;
			qy += 1;
		}
	}
	
	void AddLvhun(int n)
	{
		for(int i = 0;i<n;i++)
		{
			q.eulerAngles = new Vector3(0,qy*45,0);
			GameObject ob =(GameObject)Instantiate(lvhunOb,new Vector3(0,1,0)+transform.position,q);
			ob.transform.parent = transform;
			qy += 1;
		}
	}
	
	void AddHS(int n)
	{
		for(int i = 0;i<n;i++)
		{
			q.eulerAngles = new Vector3(0,qy*45,0);
			GameObject ob =(GameObject)Instantiate(hsOb,new Vector3(0,1,0)+transform.position,q);
			ob.transform.parent = transform;
			qy += 1;
		}
	}
}
