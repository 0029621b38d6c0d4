/*
 * Static helpers shared across scenes: text re-encoding, SQL quoting, press and release detection
 * on named colliders, swipe direction reading, frame-by-frame movement, recursive show and hide,
 * page counting, tk2d frame setting and platform-specific paths. IsDownBtn stores the world hit
 * point in downVector and IsUpBtn compares the release point against it, so IsDownBtn must run on
 * the press frame. TouchMoveDirection and MoveGameObject keep their progress in private statics
 * between calls, so each one serves a single gesture or a single moving object at a time.
 */
using UnityEngine;
using System;
using System.IO;

public class UseMethod{

	
	/// <summary>
	/// 从UIInput获得数据进行转码，支持在Andriod上的中文显示
	/// </summary>
	/// <returns>
	/// 转码后的字符
	/// </returns>
	/// <param name="str">
	/// 没转码的字符
	/// </param>
	public static string EncodingUTF8(string str)
    {
		// Re-reads the bytes of str in the default encoding as UTF-8; when the default encoding
		// already is UTF-8, the text comes back unchanged.
		return System.Text.Encoding.GetEncoding("UTF-8").GetString(System.Text.Encoding.Default.GetBytes(str));
    }
	/// <summary>
	/// GBKs the string.
	/// </summary>
	/// <returns>
	/// The string.
	/// </returns>
	/// <param name='str'>
	/// 没转码的字符
	/// </param>
	public static string EncodingGBK(string str)
    {
		// Same round trip as EncodingUTF8, but decoding as GBK; GetEncoding throws if the runtime
		// has no GBK encoding.
		return System.Text.Encoding.GetEncoding("GBK").GetString(System.Text.Encoding.Default.GetBytes(str));
    }
	/// <summary>
	/// 在头尾添加引号，用于插入数据库的格式转换，一定要先用EncodingGBK（）方法转了在调用
	/// </summary>
	/// <returns>
	/// The date handle.
	/// </returns>
	/// <param name='str'>
	/// 要转换的字符
	/// </param>
	public static string DBDateHandle(string str){
		// Doubling each single quote keeps the value inside one SQL string literal, so it's
		// becomes 'it''s'.
		return "'"+(str == null ? str : str.Replace("'","''"))+"'";
	}
	
	
	/// <summary>
	/// World point of the last accepted press, written by IsDownBtn and read by IsUpBtn; it keeps
	/// its value until the next accepted press.
	/// </summary>
	public static Vector3 downVector;
	/// <summary>
	/// 判断物体是否被按下
	/// </summary>
	/// <returns>
	/// 0 = 没有松开 1 = 没有在物体上松开 2 = 在物体上松开
	/// </returns>
	/// <param name='obj'>
	/// 要判断的物体
	/// </param>
	public static int IsUpBtn(GameObject obj){

		// Touch is checked first and returns on a single-finger release; otherwise the mouse
		// branch is checked.
		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray2 = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
				
				// RaycastAll reports every collider within 30 units along the ray, in no
				// guaranteed order, so both passes scan the whole array and match by name rather
				// than by reference.
				RaycastHit[] hits2 = Physics.RaycastAll(ray2,30);
				bool isFinger = false;
				if(hits2.Length!=0){
		
					for(int i = 0;i<hits2.Length;i++){

						// Any FingerL or FingerR collider on the ray disables the second pass, so
						// a finger object overrides anything else along the same ray.
						if(hits2[i].collider.name .Equals("FingerL") || hits2[i].collider.name .Equals("FingerR")){
							isFinger = true;
						}
						if(hits2[i].collider.name == obj.name){
							if(ClickNoMove (downVector ,hits2[i].point) && (hits2[i].collider.name .Equals("FingerL") || hits2[i].collider.name .Equals("FingerR"))){
								return 2;
							}
						}
					}

					// Example: pressed at (1,1) and released at (1.05,0.95) on obj with no finger
					// collider hit gives 2; a release at (1.2,1) gives 1.
					for(int i = 0;i<hits2.Length;i++){

						if(ClickNoMove (downVector ,hits2[i].point) && !isFinger && hits2[i].collider.name==obj.name){
							return 2;
						}
					}
				}
				return 1;			
			}
		}

		if(Input.GetMouseButtonUp (0)){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray,30);
			bool isFinger = false;
			if(hits.Length!=0){
				for(int i = 0;i<hits.Length;i++){
						
					if(hits[i].collider.name .Equals("FingerL") || hits[i].collider.name .Equals("FingerR")){
						isFinger = true;
					}
						
						
					if(hits[i].collider.name == obj.name){
						if(ClickNoMove (downVector ,hits[i].point) && (hits[i].collider.name .Equals("FingerL") || hits[i].collider.name .Equals("FingerR"))){
							return 2;
						}
					}
				}
				
				for(int i = 0;i<hits.Length;i++){

					if(ClickNoMove (downVector ,hits[i].point) && !isFinger&& hits[i].collider.name==obj.name){
						return 2;
					}
				}
			}
			return 1;
		}
		
		
		return 0;
	}
	
	
	
	/// <summary>
	/// 判断两个点中的位置是否移动。
	/// </summary>
	/// <returns>
	/// 在误差允许的范围内返回true.
	/// </returns>
	/// <param name='downV'>
	/// Down v.
	/// </param>
	/// <param name='upV'>
	/// Up v.
	/// </param>
	private static bool ClickNoMove(Vector3 downV,Vector3 upV){
		// Tolerance is 0.1 world units on x and y only; z is ignored and the bounds are exclusive.
		if(downV.x+0.1f > upV.x && downV.x-0.1f < upV.x && downV.y+0.1f > upV.y && downV.y-0.1f < upV.y ){
			return true;
		}else{
			return false;
		}
	}
	/// <summary>
	///  判断是否真的按下物体
	/// </summary>
	/// <returns>
	/// 按下物体返回true，否则返回false
	/// </returns>
	/// <param name='obj'>
	/// 要判断的物体
	/// </param>
	public static bool IsDownBtn(GameObject obj){

		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray2 = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
				
				RaycastHit[] hits2 = Physics.RaycastAll(ray2,30);
				bool isFinger  = false;
				
				if(hits2.Length!=0){
					for(int i = 0;i<hits2.Length;i++){

						if(hits2[i].collider.name .Equals("FingerL") || hits2[i].collider.name .Equals("FingerR") ){
							isFinger = true;
						}
						// If obj is itself a finger object it is accepted at once; otherwise the
						// second pass accepts obj only when no finger collider lay on the ray.
						if(hits2[i].collider.name == obj.name){
							if(hits2[i].collider.name .Equals("FingerL") || hits2[i].collider.name .Equals("FingerR") ){
								downVector = hits2[i].point;
								return true;
							}
						}
					}
					for(int i = 0;i<hits2.Length;i++){
					if(!isFinger && hits2[i].collider.name==obj.name){
						downVector = hits2[i].point;
						return true;
					}
				}
			}
				// A single touch that began this frame but hit nothing matching returns false
				// without checking the mouse, and downVector stays as it was.
				return false;
			}
		}
		
		if(Input.GetMouseButtonDown (0)){
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			bool isFinger = false;
			RaycastHit[] hits = Physics.RaycastAll(ray,30);
			if(hits.Length!=0){
				for(int i = 0;i<hits.Length;i++){

					if(hits[i].collider.name .Equals("FingerL") || hits[i].collider.name .Equals("FingerR") ){
						isFinger = true;
					}
					if(hits[i].collider.name == obj.name){
						if(hits[i].collider.name .Equals("FingerL") || hits[i].collider.name .Equals("FingerR") ){
						downVector = hits[i].point;
						return true;
						}
					}
				}
				
				for(int i = 0;i<hits.Length;i++){
					if(!isFinger && hits[i].collider.name==obj.name){
						downVector = hits[i].point;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// 设置物体不可见(包含对所有子物体，以及自己）
	/// </summary>
	/// <param name="obj">要设置的物体</param>
	
	public static void HideGameObject(GameObject obj){
		// Recurses depth-first through every descendant; objects without a renderer are skipped,
		// but their children are still visited.
		if(obj.transform.renderer!=null){
			obj.transform .renderer .enabled = false;
		}
		
		for(int i = 0 ;i<obj.transform .GetChildCount ();i++){
			HideGameObject (obj.transform .GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	///  设置物体可见(包含所有子物体，以及自己）
	/// </summary>
	/// <param name="obj">要设置的物体</param>
	public static void AppearGameObject(GameObject obj){
		
		if(obj.transform .renderer!=null){
			obj.transform .renderer .enabled = true;
		}
		
		for(int i = 0 ;i<obj.transform .GetChildCount ();i++){
			AppearGameObject (obj.transform .GetChild(i).gameObject);
		}
	}
	/// <summary>
	///  设置列表中的所有物体为不可见(包含所有子物体，以及自己）
	/// </summary>
	/// <param name="list">要设置的物体列表</param>
	
	public static void HideArrayGameobject(System.Collections.Generic.List<GameObject> list){
		for(int i = 0;i<list.Count ;i++){
			HideGameObject (list[i]);
		}
	}
	/// <summary>
	/// 设置列表中的所有物体可见
	/// </summary>
	/// <param name="list">要设置的物体列表</param>
	public static void AppearArrayGameobject(System.Collections.Generic.List<GameObject> list){
		for(int i = 0;i<list.Count ;i++){
			AppearGameObject (list[i]);
		}
	}
	
	/// <summary>
	/// 判断文件夹是否存在
	/// </summary>
	/// <param name="path">文件夹路径</param>
	/// <returns>存在返回true</returns>
	
	public static bool IsDirectoryExist(string path){

		return Directory.Exists (path);
	}
	
	private static int direction = 0;//移动方向
	private static Vector2 touchBegin = new Vector2(0,0);//开始
	private static Vector2 touchEnd= new Vector2(0,0);//结束
	/// <summary>
	/// Counts Moved events since the last report; a swipe is only evaluated once three have
	/// arrived.
	/// </summary>
	private static int moveCount = 0;//随便取的数，用于只有一个触屏音可以操作
	/// <summary>
	/// 触屏方向处理,1为向右，2向上，-1向左，-2向下，0不处理。
	/// </summary>
	/// <returns>方向</returns>
	public static int TouchMoveDirection()
	{
		// The right mouse button stands in for a right swipe (1) and the middle button for a left
		// swipe (-1), checked before any touch.
		if(Input.GetMouseButtonDown (1)){
			return 1;
		}
		
		if(Input.GetMouseButtonDown (2)){
			return -1;
		}
		if(Input.touchCount >= 1)
		{
			direction = 0;
			switch(Input.GetTouch(0).phase)
			{
			case TouchPhase.Began:
				direction= 0;
				
				touchBegin = Input.GetTouch(0).position;
				
				break;
				
			case TouchPhase.Moved:
				
				moveCount ++;
				
				if(moveCount < 3){
				
					return 0;
				}
				
				touchEnd= Input.GetTouch(0).position;
				
				// The horizontal and vertical tests run in sequence, so a diagonal that meets both
				// gets the vertical value. Example: begin (100,100), end (180,160): x moved 80 >
				// 50 with y inside ±200 gives 1, then y moved 60 > 50 with x inside ±200 overrides
				// it to 2.
				if(touchEnd.x > touchBegin.x + 50 && touchEnd.y >touchBegin .y -200 && touchEnd .y < touchBegin.y + 200){
					direction = 1;
				}else if (touchEnd.x < touchBegin.x - 50 && touchEnd.y >touchBegin .y -200 && touchEnd .y < touchBegin.y + 200){
					direction = -1;
				}
				if(touchEnd.y > touchBegin.y + 50 && touchEnd.x >touchBegin .x -200 && touchEnd .x < touchBegin.x + 200){
					direction = 2;
				}else if (touchEnd.y < touchBegin.y - 50 && touchEnd.x >touchBegin .x -200 && touchEnd .x < touchBegin.x + 200){
					direction = -2;
				}
				
				moveCount = 0;
				// The next report is measured from this point, so one long drag can report several
				// times.
				touchBegin = touchEnd;
				touchEnd= new Vector2(0,0);
				return direction;
				
				
			case TouchPhase.Ended:
				
				// At release, fewer than two Moved events since the last report give 0; otherwise
				// the same tests run with a wider ±300 window.
				if(moveCount < 2){
				
					return 0;
				}
				
				touchEnd= Input.GetTouch(0).position;

				if(touchEnd.x > touchBegin.x + 50 && touchEnd.y >touchBegin .y -300 && touchEnd .y < touchBegin.y + 300){
					direction = 1;
				}else if (touchEnd.x < touchBegin.x - 50 && touchEnd.y >touchBegin .y - 300 && touchEnd .y < touchBegin.y + 300){
					direction = -1;
				}
				if(touchEnd.y > touchBegin.y + 50 && touchEnd.x >touchBegin .x -300 && touchEnd .x < touchBegin.x + 300){
					direction = 2;
				}else if (touchEnd.y < touchBegin.y - 50 && touchEnd.x >touchBegin .x -300 && touchEnd .x < touchBegin.x + 300){
					direction = -2;
				}
				
				
				moveCount = 0;
				touchBegin = new Vector2(0,0);
				touchEnd= new Vector2(0,0);
				// Ended falls through to return the computed direction; Stationary and Canceled
				// leave it at 0.
				break;
			}
		}else{
			direction = 0;
		}
		
		return direction;
	}
	private static float moveDis = 0;//距离
	private static Vector3 ordVector;//记录物体开始位置

	/// <summary>
	/// 往什么方向移动物体多远
	/// </summary>
	/// <param name="obj">要移动的物体</param>
	/// <param name="direction">已经定好的方向 1 2 -1 -2 </param>
	/// <param name="distance">移动距离</param>
	/// <param name="speed">移动速度</param>
	/// <returns>移动完成返回true</returns>
	public static bool MoveGameObject (GameObject obj,int direction,float distance,float speed){

		// A zero moveDis marks a new move, so the start position is captured only on the first
		// call.
		if(moveDis == 0){
			ordVector = obj.transform.position;
		}

		switch (direction) {
			case 0:
				break;
			case 1:
				// Example: distance 2 and speed 4 at 0.1 s per frame add 0.4 per call. After about
				// five calls moveDis reaches 2, and the next call snaps obj to exactly start+2 and
				// returns true, removing any overshoot from the per-frame steps.
				if(moveDis < distance){
					moveDis += Time.deltaTime * speed;
					obj.transform.Translate(Vector3.right * Time.deltaTime * speed,Space.World);
				}else{
					obj.transform .position  = new Vector3 (ordVector.x+distance,ordVector.y,ordVector.z);
					moveDis = 0;
					return true;
				}
				break;
				
			case 2:
				if(moveDis < distance){
					moveDis += Time.deltaTime * speed;
					obj.transform.Translate(Vector3.up * Time.deltaTime * speed,Space.World);
				}else{
					obj.transform .position =  new Vector3 (ordVector.x,ordVector.y+distance,ordVector.z);
					moveDis = 0;
					return true;
				}
				break;
				
			case -1:
				if(moveDis < distance){
					moveDis += Time.deltaTime * speed;
					obj.transform.Translate(-Vector3.right * Time.deltaTime * speed,Space.World);
				}else{
					obj.transform .position  = new Vector3 (ordVector.x-distance,ordVector.y,ordVector.z);
					moveDis = 0;
					return true;
				}
				break;
				
			case -2:
				if(moveDis < distance){
					moveDis += Time.deltaTime * speed;
					obj.transform.Translate(-Vector3.up * Time.deltaTime * speed,Space.World);
				}else{
					obj.transform .position = new Vector3 (ordVector.x,ordVector.y-distance,ordVector.z);
					moveDis = 0;
					return true;
				}
				break;
				
		}
	return false;
	}
	
	
	/// <summary>
	/// 判断物体是否被按下,替换掉某个对象
	/// </summary>
	/// <returns>
	/// 0 = 没有松开 1 = 没有在物体上松开 2 = 在物体上松开
	/// </returns>
	/// <param name='obj'>
	/// 要判断的物体
	/// </param>
	public static int IsUpBtn2(GameObject obj,GameObject objBj){
		

		// Unlike IsUpBtn, a release restores obj and hides objBj even when it misses, and any hit
		// named like obj counts, with no finger priority or movement check.
		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				obj .renderer.enabled = true;
				objBj.renderer.enabled = false;
				
				Ray ray2 = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
				
				RaycastHit[] hits2 = Physics.RaycastAll(ray2,30);
				if(hits2.Length!=0){
					for(int i = 0;i<hits2.Length;i++){
						
						if(hits2[i].collider.name==obj.name){
							return 2;
						}
					}
				}
				return 1;			
			}
		}
		
		if(Input.GetMouseButtonUp (0)){
			obj .renderer.enabled = true;
			objBj.renderer.enabled = false;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray,30);
			if(hits.Length!=0){
				for(int i = 0;i<hits.Length;i++){
					if(hits[i].collider.name==obj.name){
						return 2;
					}
				}
			}
			return 1;
		}
		
		
		return 0;
	}
	
	/// <summary>
	///  判断是否真的按下物体,替换掉某个对象
	/// </summary>
	/// <returns>
	/// 按下物体返回true，否则返回false
	/// </returns>
	/// <param name='obj'>
	/// 要判断的物体
	/// </param>
	public static bool IsDownBtn2(GameObject obj,GameObject objBj){
		
		// A press that hits obj hides obj and shows objBj until IsUpBtn2 swaps them back on
		// release; downVector is not touched.
		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray2 = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
				
				RaycastHit[] hits2 = Physics.RaycastAll(ray2,30);
				if(hits2.Length!=0){
					for(int i = 0;i<hits2.Length;i++){
						if(hits2[i].collider.name==obj.name){
							obj .renderer.enabled = false;
						objBj.renderer.enabled = true;
							return true;
						}
					}
				}
				return false;
			}
		}
		
		if(Input.GetMouseButtonDown (0)){
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			RaycastHit[] hits = Physics.RaycastAll(ray,30);
			if(hits.Length!=0){
				for(int i = 0;i<hits.Length;i++){
					if(hits[i].collider.name==obj.name){
						obj .renderer.enabled = false;
						objBj.renderer.enabled = true;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 生成一个新的guid
	/// </summary>
	/// <returns>新的guid</returns>
	public static string NewUserGUID(){
		// Guid text in its default form has four hyphens, so removing them leaves 32 hex
		// characters.
		string id = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
		Debug.Log (id);
		return id;
	}
	
	/// <summary>
	/// 根据每页个数以及总数计算有多少页
	/// </summary>
	/// <param name="count">总数</param>
	/// <param name="onePageNum">每页个数</param>
	/// <returns>页数</returns>
	public static int ReturnPage(int count,int onePageNum){
		// Ceiling division: 25 items at 10 per page give 3 pages, 20 give 2 and 0 give 0; an
		// onePageNum of 0 throws DivideByZeroException.
		return count%onePageNum==0?count/onePageNum:count/onePageNum+1;
	}
	
	
	/// <summary>
	/// anim使用的时候主要用tk2d提提供的方法
	/// </summary>
	
	/// <summary>
	/// 设置anim的帧ID
	/// </summary>
	/// <param name="anim">Anim.</param>
	/// <param name="id">Identifier.</param>
	public static void SetAnimFrame(tk2dAnimatedSprite anim,int id){
		// Play then Pause leaves the sprite stopped, so SetFrame shows a fixed frame.
		anim.Play();
		anim.Pause();
		
		anim.SetFrame(id);
	}
	
	/// <summary>
	/// 判断文件是否存在
	/// </summary>
	/// <returns><c>true</c>存在<c>false</c>不存在.</returns>
	/// <param name="path">路径.</param>
	public static bool IsFileExist(string path){
		// path is appended without a separator, so it must start with one; iOS and Android look
		// under persistentDataPath, other platforms under dataPath.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			return System.IO.File.Exists( Application.persistentDataPath+path);
		}else if (Application.platform == RuntimePlatform.Android){
			return System.IO.File.Exists( Application.persistentDataPath+path);
		}else{
			return System.IO.File.Exists(Application.dataPath + path);
		}
	}
	
	/// <summary>
	/// 返回平台适应的DateBase
	/// </summary>
	/// <returns>The date base.</returns>
	/// <param name="dataName">数据库名字</param>
	public static DateBase GetDateBase(string dataName){

		// Android and iOS keep the .db file under persistentDataPath with different
		// connection-string prefixes; other platforms use dataPath.
		if(Application.platform == RuntimePlatform.Android){
			return new DateBase("URI=file:" + Application.persistentDataPath + "/"+dataName+".db");
		}else if (Application.platform == RuntimePlatform.IPhonePlayer){
			return new DateBase("Data Source=" + Application.persistentDataPath + "/"+dataName+".db");
		}else{
			return new DateBase ("data source=" + Application.dataPath + "/" + dataName + ".db");
		}
	}
	
	/// <summary>
	/// tk2dTextMeshe 写数字必用
	/// </summary>
	/// <param name="anim">绑定的anim数组顺序为从低位到高位</param>
	/// <param name="digit">anims的长度</param>
	/// <param name="number">要显示的暑。</param>
	public static void AppearAnimNumber(tk2dAnimatedSprite[] anim,int digit,int number){
		for(int i = 0 ; i < digit ; i++){
			// Picks digit i as number % 10^(i+1) / 10^i. Example: 407 with digit 3 sets anim[0..2]
			// to frames 7, 0 and 4; higher digits are dropped, so 1234 shows 234.
			SetFrame(anim[i],number%(int)Mathf.Pow(10,i+1)/(int)Mathf.Pow(10,i));
		}
	}
	

	/// <summary>
	/// 设置anim的帧ID
	/// </summary>
	/// <param name="anim">Anim.</param>
	/// <param name="id">Identifier.</param>
	private static void SetFrame(tk2dAnimatedSprite anim,int id){
		anim.Play();
		anim.Pause();
		anim.SetFrame(id);
	}
}
