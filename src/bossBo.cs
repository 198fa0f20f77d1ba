/*
 * Moves an attack object along its local z for lifetime seconds, then holds it until lifetime
 * drops below deTime and destroys it. On its first trigger contact with daxia_main while
 * _dx.isShan is false, it sends Hurt with dam once.
 */
using UnityEngine;

public class bossBo : MonoBehaviour {
    public float lifetime = 1.7f;
    public float boSpeed = 1f;
	
	public float deTime = -0.5f;
	public float dam = 150f;
    bool isHit;
	
	SceneControl _sc;
	daxia _dx;

    // Use this for initialization
    void Start(){
        _sc = GameObject.Find("main").GetComponent<SceneControl>();
		_dx = GameObject.Find("daxia_main").GetComponent<daxia>();
		// SceneCount 5 gives 150*(1 + 1*0.5) = 225.
		dam = dam*(1f + (_sc.SceneCount/5)*0.5f);
    }
    
    // Update is called once per frame
    void Update(){
		if(!_sc.isGameSus){
	        lifetime -= Time.deltaTime;
	        if(lifetime > 0){
	            transform.Translate(0, 0, boSpeed*Time.deltaTime);
	        }
	        if(lifetime < deTime){
	            Destroy( gameObject );
	        }
		}
    }

    void OnTriggerEnter( Collider collision ){
		if(collision.gameObject.name == "daxia_main"&&!_dx.isShan&&!isHit){
			collision.gameObject.SendMessage("Hurt", dam);
            isHit = true;
		}
    }
}
