/*
 * Moves up and forward for lifetime seconds, paused while _sc.isGameSus is set. When lifetime runs
 * out it spawns one bossBo3 at its position and destroys itself.
 */
using UnityEngine;

public class bossHuo : MonoBehaviour {
    public float lifetime = 1.7f;
    public float boSpeedz = 1f;
    public float boSpeedy = 1f;
    
	public float deTime = -0.5f;
    bool isHit;
	
	SceneControl _sc;
	daxia _dx;

    // Use this for initialization
    void Start(){
        _sc = GameObject.Find("main").GetComponent<SceneControl>();
		_dx = GameObject.Find("daxia_main").GetComponent<daxia>();
    }
    
    // Update is called once per frame
    void Update(){
		if(!_sc.isGameSus){
	        lifetime -= Time.deltaTime;
	        if(lifetime > 0){
	            transform.Translate(0, boSpeedy*Time.deltaTime, boSpeedz*Time.deltaTime);
	        }
	        if(lifetime < 0&&!isHit){
				Instantiate(Resources.Load("bossBo3"), transform.position, Quaternion.identity);
				isHit = true;
	            Destroy( gameObject );
	        }
		}
    }
}
