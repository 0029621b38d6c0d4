/*
 * Drives the welcome screen. On start it restores the ad-removed flag from PlayerPrefs, spawns the
 * particle prefab and hides the ad view. The static dialogState records which dialog is open: the
 * button handlers act only while it is 0, and Escape closes the open dialog by name, or quits when
 * none is open. Update also keeps the music button's frame in step with isVoiceOpen and runs a
 * pending ad-code check once.
 */
using UnityEngine;

public class WelcomeManage : MonoBehaviour {
	public GameObject preParticle;
	public GameObject pre_set;//设置预设

	private GameObject btn_voice;
	public GameObject backgroundTexture;
	
	private GameObject dialogSet;

	public static bool isAdDeled = false;//记录广告是否被删除

	public static bool isVoiceOpen = true;
	/// <summary>
	/// Other scripts also set this to 4 for the top-up dialog and 5 for the pay-number dialog;
	/// state 6 closes nothing on Escape.
	/// </summary>
	public static int dialogState = 0;//1 Set 2:DeleAd 3:DeleADSucces
	public static bool isCheckAdCode = false;
	
	void Start () {
		isAdDeled = PlayerPrefs.GetInt("isAdDeled") == 1?true:false;//根据广告删除状态获取真或假
		
		Instantiate (preParticle);//初始化烟花

		AdTopUpManage.HideAdView ();

		Init ();
	}
	

	/// <summary>
	/// 初始化按钮
	/// </summary>
	private void Init(){
		btn_voice = GameObject.Find ("Btn_music");

	}
	
	// Update is called once per frame
	void Update () {
		//回退了
		if(Input.GetKeyDown (KeyCode.Escape)){

			switch(dialogState){
				case 0 :
					Application.Quit();
					break;
				case 1 : 
					Destroy(dialogSet);
					break;
				case 2 :
					Destroy(GameObject.Find ("DeleAdDialog"));
					break;
				case 3 :
					Destroy(GameObject.Find ("DeleAdSuccessDialg"));
					break;
				case 4 :
					Destroy(GameObject.Find ("TopUpDialog"));
					break;
				case 5:
					Destroy(GameObject.Find ("PayNumber"));
					break;
				case 6:
					break;
			}
			// Reset after every Escape, so one press closes at most one dialog.
			dialogState = 0;
		}
		
		//声音状态处理
		if(isVoiceOpen){
			UseMethod .SetAnimFrame (btn_voice.GetComponent<tk2dAnimatedSprite>(),0);
		}else{
			UseMethod .SetAnimFrame (btn_voice.GetComponent<tk2dAnimatedSprite>(),1);
		}
		
		
		// One-shot flag, cleared right after the check so that each request runs it once.
		if(isCheckAdCode){
			AdTopUpManage.GetCode ();
			isCheckAdCode = false;
		}

}
	
	#region 按钮处理
	/// <summary>
	/// 弹出设置dialog
	/// </summary>
	private void ButtonSet(){
		if(!(dialogState == 0)){
			return ;
		}
		dialogSet = (GameObject)Instantiate (pre_set);
		dialogSet.name = "DialogSet";
		dialogState = 1;
	}
	
	/// <summary>
	/// 背景音乐开关
	/// </summary>
	private void ButtonVoice(){
		if(!(dialogState == 0)){
			return ;
		}
		if(isVoiceOpen){
			isVoiceOpen = false;
			UseMethod .SetAnimFrame (btn_voice.GetComponent<tk2dAnimatedSprite>(),1);
		}else{
			isVoiceOpen = true;
			UseMethod .SetAnimFrame (btn_voice.GetComponent<tk2dAnimatedSprite>(),0);
		}
	}
	
	/// <summary>
	/// 继续游戏，将游戏的上一关传到游戏界面，
	/// </summary>
	private void ButtonContinue(){
		if(!(dialogState == 0)){
			return ;
		}
		// Falls back to carzzzz_hc_0 when no last level has been saved.
		GameManage.levelName =  PlayerPrefs .GetString ("lastLevel","carzzzz_hc_0");
		Debug.Log (GameManage .levelName);

		Application.LoadLevel ("scene_game");
	}
	
	/// <summary>
	/// 选择关卡
	/// </summary>
	private void ButtonLevel(){
		if(!(dialogState == 0)){
			return ;
		}

		Application.LoadLevel ("scene_level");
	}
	#endregion
}
