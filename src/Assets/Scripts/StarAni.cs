/*
 * Reveals a star rating one star at a time. Each instance acts according to whether its object is
 * CD_star_1, CD_star_2 or CD_star_3. It shows its star once number is high enough, plays its sound
 * and pops the star to double size for 0.4 s. The static nTime is shared by every instance, so
 * each star's delay counts from the moment the previous star appeared. A star above oldNumber also
 * shows its CD_star_Nadd object, which drifts and is then destroyed.
 */
using UnityEngine;

public class StarAni : MonoBehaviour {
	
	private static float nTime;//开始时间
	public  static int  number;//星级
	public static bool isHorizontal = true;//是否横屏
	public static int oldNumber;
	
	private GameObject CD_star_1add;
	private GameObject CD_star_2add;
	private GameObject CD_star_3add;
	
	private float biggerSize = 2;//放大尺寸
	private float interval = 0.6f;//变大间隔时间
	private float biggerTime = 0.4f;//变大持续时间

	void Start () {
		nTime = Time.time;
		// Stars start hidden; an enabled renderer later marks the star as already revealed.
		renderer.enabled = false;
		
		CD_star_1add = GameObject .Find ("CD_star_1add");
		CD_star_2add = GameObject .Find ("CD_star_2add");
		CD_star_3add = GameObject.Find("CD_star_3add");
		
		CD_star_1add.transform.renderer.enabled = false;
		CD_star_2add.transform.renderer.enabled = false;
		CD_star_3add.transform.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject .name .Equals ("CD_star_1")){
			if(number >0){
				if(!transform .renderer .enabled){
					
					gameObject.audio.Play();
					
					transform.renderer.enabled = true;
					if(oldNumber < 1){
						CD_star_1add .transform .renderer .enabled = true;
					}
					transform .localScale = new Vector3 (biggerSize,biggerSize,1);
					nTime = Time.time;
				}else if (Time.time > nTime + biggerTime){
					transform .localScale = new Vector3 (1f,1,1);
				}
			}
		}else if(gameObject .name .Equals ("CD_star_2")){
			if(number >1){
				// Example: star 1 appears at t=5 and sets nTime to 5, so star 2 appears after
				// t=5+0.6*2=6.2. The renderer test keeps its shrink branch reachable once nTime
				// has moved on.
				if(Time.time > nTime + interval*2 || transform .renderer .enabled){
					if(!transform .renderer .enabled){
						gameObject.audio.Play();
					
						transform.renderer.enabled = true;
						if(oldNumber < 2){
							CD_star_2add .transform .renderer .enabled = true;
						}
						transform .localScale = new Vector3 (biggerSize,biggerSize,1);
						nTime = Time.time;
					}else if (Time.time > nTime + biggerTime){
						transform .localScale = new Vector3 (1f,1f,1f);
					}
				}
			}
		}else if(gameObject .name .Equals ("CD_star_3")){
			if(number >2){
				if(Time.time > nTime + interval*3 || transform .renderer .enabled){
					if(!transform .renderer .enabled){
					
						gameObject.audio.Play();
					
						transform.renderer.enabled = true;
						if(oldNumber < 3){
							CD_star_3add .transform .renderer .enabled = true;
						}
						transform .localScale = new Vector3 (biggerSize,biggerSize,1);
						nTime = Time.time;
					}else if (Time.time > nTime + biggerTime){
						transform .localScale = new Vector3 (1f,1f,1f);
					}
				}
			}
		}
		
		// Every StarAni instance runs this block, so each one adds its own 0.1 units per second of
		// drift to each visible add object.
		if( CD_star_1add!= null && CD_star_1add .transform.renderer .enabled){
			if(isHorizontal){
				CD_star_1add.transform.Translate (Vector3.left *Time.deltaTime *0.1f);
			}else{
				CD_star_1add.transform.Translate (Vector3.up *Time.deltaTime *0.1f);
			}
			
			// Timed from the latest reveal: star 1 at t=5 loses its add object after t=5.6, before
			// star 2 can appear at 6.2.
			if(Time.time > nTime + biggerTime + 0.2f ){
				Destroy (CD_star_1add);
			}
			
		}
		if(CD_star_2add!= null && CD_star_2add .transform.renderer .enabled){
			if(isHorizontal){
				CD_star_2add.transform.Translate (Vector3.left *Time.deltaTime *0.1f);
			}else{
				CD_star_2add.transform.Translate (Vector3.up *Time.deltaTime *0.1f);
			}
			if(Time.time > nTime + biggerTime + 0.2f ){
				Destroy (CD_star_2add);
			}
			
		}
		if(CD_star_3add != null && CD_star_3add .transform.renderer .enabled){
			if(isHorizontal){
				CD_star_3add.transform.Translate (Vector3.left *Time.deltaTime *0.1f);
			}else{
				CD_star_3add.transform.Translate (Vector3.up *Time.deltaTime *0.1f);
			}
			if(Time.time > nTime + biggerTime + 0.2f ){
				Destroy (CD_star_3add);
			}
			
		}
		
	}
}
