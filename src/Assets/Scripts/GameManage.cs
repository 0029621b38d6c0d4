/*
 * Runs one swap puzzle. Init loads a level prefab chosen by levelName, cuts its atlas into 24
 * cells, clones 24 pieces onto a 4-by-6 grid and shuffles them. ManageClick swaps two tapped
 * pieces and keeps judgeRight (slot to piece) in step with the moved transforms, and JudgeRight
 * tests for the solved order. ManageComplete turns steps plus seconds into stars and gold and
 * writes the results through DateBaseManage. DCReplay and DCNextLevel tear the pieces down and
 * call Init again, while WelcomeManage.dialogState gates input and tells EscapeBtn which dialog to
 * close.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;


public class GameManage : MonoBehaviour {

	/// <summary>
	/// Grid origin and step: column i%4 moves right by disLR and row i/4 moves down by disUD, so
	/// piece 5 starts at (-0.583+0.3945, 1.16015-0.46565).
	/// </summary>
	float first_x = -0.583f;
	float first_y = 1.16015f;
	float disUD = -0.46565002f;
	float disLR = 0.39450002f;

	public GameObject preCompleteDialog;
	public GameObject preTopUpDialog;
	public GameObject preChooseRotate;

	public GameObject pre_payNumberDialog;
	GameObject payNumberDialog;

	public static string levelName;
	/// <summary>
	/// Parity of the level number, set in Init; selects which half of the sprite sheet the atlas
	/// cells come from.
	/// </summary>
	int OddEven ;

	//加载关卡 pic
	GameObject pre_image;
	GameObject pre_yanHua_01;
	GameObject pre_yanHua_02;
	GameObject pre_boLang;

	GameObject pre_choose;

	GameObject completeDialog ;
	GameObject topUpDialog;


	GameObject chooseRotate ;

	GameObject[] imagePic ;
	Vector3 tempVector;
	/// <summary>
	/// judgeRight[slot] is the piece index shown at that slot; the puzzle is solved when every slot
	/// holds its own index.
	/// </summary>
	int[] judgeRight ;
	bool isChangeLocation = false;
	/// <summary>
	/// Home position of each slot, recorded before shuffling.
	/// </summary>
	Vector3[] locationVector ;

	/// <summary>
	/// Between the first and second tap, clickId is the first piece and clickJudgeId its slot;
	/// clickId is then reused as a swap temporary.
	/// </summary>
	int clickId;
	int clickJudgeId;

	bool canTouch = true;

	/// <summary>
	/// Holds the Time.time of Init until ManageComplete turns it into elapsed seconds.
	/// </summary>
	float useTime;
	int useStep;

	/// <summary>
	/// Best star count stored for this level, or -1 when the table has no row for it.
	/// </summary>
	int oldScore;

	void Start () {
		// The selection highlight is created once and reused across replays; Init rebuilds only
		// the pieces.
		chooseRotate = (GameObject)Instantiate (preChooseRotate);
		chooseRotate.renderer.enabled = false;
		Init();
	}

	void Update () {
		ManageClick();
		EscapeBtn();
	}

	void Init(){
		// The level number is the text from index 11 on; ads show past level 3 unless ads were
		// removed.
		if(!WelcomeManage.isAdDeled && int.Parse(levelName.Substring(11,levelName.Length - 11))>3){
			AdTopUpManage.ShowAdView();
		}else{
			AdTopUpManage.HideAdView();
		}
		useTime = Time.time;
		useStep = 0;
		// Fresh arrays on every run, so judgeRight starts all zero, which RandomPicture relies on.
		locationVector = new Vector3[24];
		imagePic = new GameObject[24];
		judgeRight = new int[24];

		//className/themeName/levelName
		string className = levelName.Substring(0,7);
		// Characters 0-6 and 8-9 pick the resource folders, characters 0-9 name the database
		// table, and the rest is the level number.
		string themeName = levelName.Substring(8,2);
		OddEven = int.Parse(levelName.Substring(11,levelName.Length - 11)) % 2;

		oldScore = ReadDateBase(levelName.Substring(0,10),levelName.Substring(11,levelName.Length- 11));

		Debug.Log("path-------= PreAniLevel/GameLevel/"+className+"/"+themeName+"/"+levelName);

		pre_image = (GameObject)Resources.Load("PreAniLevel/GameLevel/"+className+"/"+themeName+"/"+levelName);

		// Shuffle first; UpsetPic places the pieces once they exist.
		RandomPicture(24);
		UIAtlas uia = pre_image.transform.GetChild(0).GetComponent<UIAtlas>();
		uia.spriteList.Clear();
		for(int i = 0; i < 24; i ++){
			uia.spriteList.Add(new UIAtlas.Sprite());
			// The sheet holds two 4-by-6 blocks of 126x149 cells, and odd levels shift right by
			// 504 (4*126). For i=5 with OddEven 1 the cell starts at (630, 277).
			uia.spriteList[i].outer = new Rect(504*OddEven + i%4*126,128 + i/4*149,126,149);
			string name = string.Empty;
			// Two-digit suffix, so the names run _00 to _23.
			if(i < 10){
				name = levelName + "_0" + i;
			}else{
				name = levelName + "_" + i;
			}
			uia.spriteList[i].name = name;
		}

		for(int i = 0; i < 24; i ++){
			// Each piece is a full clone of the level prefab whose child sprite shows one atlas
			// cell; the child name makes it unique.
			imagePic[i] = (GameObject)Instantiate (pre_image);
			imagePic[i].name = "pic_" + i;
			imagePic[i].transform.position = new Vector3(first_x + disLR * (i%4),first_y + disUD * (i/4), 0);
			locationVector[i] = imagePic[i].transform.position;
			imagePic[i].transform.GetChild(0).name = levelName + "_c" + i;
			string name = string.Empty;
			if(i < 10){
				name = levelName + "_0" + i;
			}else{
				name = levelName + "_" + i;
			}
			UISprite uis = imagePic[i].transform.GetChild(0).GetComponent<UISprite>();
			uis.spriteName = name;
		}
		// Moves piece judgeRight[i] onto slot i's home position.
		UpsetPic();
	}

	void ManageClick(){
		// No swaps while the complete dialog is open, while another dialog is active, or after
		// Escape has closed the complete dialog.
		if(completeDialog != null || WelcomeManage.dialogState != 0 || !canTouch){
			return;
		}
		for(int i = 0; i < imagePic.Length; i ++){
			if(UseMethod.IsDownBtn(imagePic[i].transform.GetChild(0).gameObject)){
				// First tap selects the piece and shows the highlight just in front of it.
				if(!isChangeLocation){
					isChangeLocation = true;
					clickId = i;
					clickJudgeId = GetJudgeRightLocation(i);
					tempVector = imagePic[i].transform.position;
					chooseRotate.renderer.enabled = true;
					chooseRotate.transform.position = new Vector3(tempVector.x,tempVector.y,tempVector.z - 0.1f);
				}else{
					chooseRotate.renderer.enabled = false;
					isChangeLocation = false;
					// Second tap swaps the two transforms, then swaps the same two judgeRight
					// entries: x is piece i's slot and clickJudgeId is the first piece's slot.
					// Tapping one piece twice swaps it with itself but still counts a step.
					imagePic[clickId].transform.position = imagePic[i].transform.position;
					imagePic[i].transform.position = tempVector;
					int x = GetJudgeRightLocation(i);
					clickId = judgeRight[GetJudgeRightLocation(i)];
					judgeRight[x] = judgeRight[clickJudgeId];
					judgeRight[clickJudgeId] = clickId;
					
					useStep ++;
					if(JudgeRight()){
						ManageComplete();
					}
				}
			}
		}
	}
	
	void ManageComplete(){
		StarAni.oldNumber = oldScore;
		Debug.Log("oldScore " + oldScore);
		completeDialog = (GameObject)Instantiate (preCompleteDialog);
		if(!levelName.Substring(0,10).Equals ("girlzzz_yq")){
			completeDialog.transform.Rotate(new Vector3(0,0,90), Space.World);
			StarAni.isHorizontal = false;
		}

		completeDialog.transform.FindChild("Btn_nextLevel").FindChild("Button").transform.GetComponent<UIButtonMessage>().target = GameObject.FindWithTag("MainCamera");
		completeDialog.transform.FindChild("Btn_replay").FindChild("Button").transform.GetComponent<UIButtonMessage>().target = GameObject.FindWithTag("MainCamera");

		int score = 0;
		// useAll adds steps and whole seconds; for example, 20 swaps in 45.7 s gives 65, which
		// earns two stars.
		useTime = Time.time - useTime;
		int useAll = useStep + (int)(useTime);
		int level = int.Parse(levelName.Substring(11,levelName.Length - 11));
		// The one-star limit is 110+(11-level)*15, so it is 230 at level 3 and 110 at level 11.
		if(useAll <= 60){
			score = 30;
		}else if(useAll <= 70){
			score = 20;
		}else if(useAll <= 110 + (11-level)*15 ){
			score = 10;
		}else{
			score = 1;
		}

		// Stars are score/10 (3, 2, 1 or 0); score is then reused as the gold award.
		StarAni.number = score/10;
		Debug.Log("congratulation you are complete : " + useAll + " " + score);

		completeDialog.transform.FindChild("Btn_nextLevel").FindChild("Button").FindChild("GoldScore").renderer.enabled = false;
		completeDialog.transform.FindChild("Btn_nextLevel").FindChild("Button").FindChild("Label").transform.GetComponent<UILabel>().text = Words.nextLevel;


		// Gold is cut by what an earlier best already paid: three stars after a best of 1 pay 20,
		// after 2 pay 10, and after 3 or more pay 1.
		switch(score)
		{
		case 1:
			completeDialog.transform.FindChild("Title").FindChild("Label").transform.GetComponent<UILabel>().text = Words.passNo;
			
			// With no star now and none stored, the next button shows its gold-cost text.
			if(oldScore < 1){
				completeDialog.transform.FindChild("Btn_nextLevel").FindChild("Button").FindChild("Label").transform.GetComponent<UILabel>().text = Words.nextLevel10;
				completeDialog.transform.FindChild("Btn_nextLevel").FindChild("Button").FindChild("GoldScore").renderer.enabled = true;
			}
			
			break;
		case 10:
			completeDialog.transform.FindChild("Title").FindChild("Label").transform.GetComponent<UILabel>().text = Words.pass1;
			
			if(oldScore >= 1){
				score = 1;
			}
			
			break;
		case 20:
			completeDialog.transform.FindChild("Title").FindChild("Label").transform.GetComponent<UILabel>().text = Words.pass2;
			
			if(oldScore >= 2){
				score = 1;
			}else if(oldScore == 1){
				score = 10;
			}
			
			break;
		case 30:
			completeDialog.transform.FindChild("Title").FindChild("Label").transform.GetComponent<UILabel>().text = Words.pass3;
			
			if(oldScore >= 3){
				score = 1;
			}else if(oldScore == 2){
				score = 10;
			}else if(oldScore == 1){
				score = 20;
			}
			
			break;
		}

		StaticValue.goldNumber += score; 


		// Only a better star count overwrites the stored result.
		if(oldScore < StarAni.number){
			DateBaseManage.UpdateDataBaseOpenLev(levelName.Substring(0,10),levelName,StarAni.number);
		}
		PlayerPrefs.SetInt("goldnumber",StaticValue.goldNumber);
		int currentLevel = int.Parse(levelName.Substring(11,levelName.Length - 11)) + 1;
		string nextLevelName = levelName.Substring(0,11) + currentLevel;

		// Uses the adjusted gold, so the next level opens only when at least 10 gold were paid
		// this time and its number is at most 11.
		if(currentLevel < 12 &&  (score >= 10)){
			DateBaseManage.UpdateDataBaseOpenLev(levelName.Substring(0,10),nextLevelName,0);
		}
		DateBaseManage.UpdateUserData();
	}

	/// <summary>
	/// Rebuilds the same level: Init reshuffles, restarts the timer and rereads the stored best.
	/// </summary>
	void DCReplay(){
		Destroy(completeDialog);
		Debug.Log("replay level---- " + levelName);
		for(int i = 0; i < 24; i ++){
			Destroy(imagePic[i]);
		}
		clickId = 0;
		clickJudgeId = 0;
		Init();
	}

	void DCNextLevel(){

		int currentLevel = int.Parse(levelName.Substring(11,levelName.Length - 11)) + 1;
		// Level 11 is the last; nothing happens beyond it.
		if(currentLevel > 11 ){
			return;
		}

		// A level finished without a star, with none stored, costs openLevelUse gold or 100 code
		// to leave; if neither suffices, the top-up dialog opens and the level stays.
		if((StarAni.number < 1 && oldScore < 1) && (StaticValue.goldNumber < StaticValue.openLevelUse && StaticValue.codeNumber < 100)){
			topUpDialog = (GameObject)Instantiate (preTopUpDialog);
			topUpDialog.name = "TopUpDialog";
			WelcomeManage.dialogState = 4;
			
			if(!levelName.Substring(0,10).Equals ("girlzzz_yq")){
				topUpDialog.transform.Rotate(new Vector3(0,0,90), Space.World);
			}
			Destroy(completeDialog);
			return;
		}else if((StarAni.number < 1 && oldScore < 1) && (StaticValue.goldNumber >= StaticValue.openLevelUse || StaticValue.codeNumber >= 100)){
			if(StaticValue.goldNumber >= StaticValue.openLevelUse){
				StaticValue.goldNumber -= StaticValue.openLevelUse;
			}else{
				StaticValue.codeNumber -= 100;
			}
		}
		
		Destroy(completeDialog);

		OddEven = (OddEven == 0)?1:0;
		levelName = levelName.Substring(0,11) + currentLevel;
		// Marks the new level open with score 0 before Init reads it back.
		DateBaseManage.UpdateDataBaseOpenLev(levelName.Substring(0,10),levelName,0);

		Debug.Log("next level---- " + levelName);
		for(int i = 0; i < 24; i ++){
			Destroy(imagePic[i]);
		}
		clickId = 0;
		clickJudgeId = 0;
		Init();
		DateBaseManage.UpdateUserData();
	}

	/// <summary>
	/// Returns the slot holding piece m; because judgeRight is a permutation of 0..23, any piece
	/// index is found.
	/// </summary>
	int GetJudgeRightLocation(int m){
		for(int i = 0 ; i < 24;  i++){
			if(judgeRight[i] == m){
				return i;
			}
		}
		return 0;
	}


	bool JudgeRight(){
		for(int i = 0;  i < 24; i ++){
			if(judgeRight[i] != i){
				return false;
			}
		}
		return true;
	}

	void UpsetPic(){
		for(int i = 0; i < 24; i ++){
			imagePic[judgeRight[i]].transform.position = locationVector[i];
		}
	}

	/// <summary>
	/// Builds a random permutation of 0..m-1 by rejection. Draws run 1..m so they never equal the
	/// zero held by empty entries, a draw is appended only when no entry matches it, and once all m
	/// entries are filled each one is lowered by one. Needs judgeRight all zero and of length m.
	/// </summary>
	void RandomPicture(int m){
		int p;
		int j = 0;
		
		while(true){
			p = Random.Range(0,m) + 1;
			for(int k = 0; k < m; k ++){
				if(judgeRight[k] == p){
					break;
					
				}else{
					if(k == m - 1){
						judgeRight[j ++ ] = p;
						if(j == m){
							for(int z = 0; z < m; z ++){
								judgeRight[z] = judgeRight[z] - 1;
							}
							return;
							
						}
					}
				}
			}
		}		
	}

	/// <summary>
	/// Returns the code column of the row whose id matches, parsed as an int; the last row read
	/// wins and -1 means no row. The connection is closed before returning.
	/// </summary>
	int ReadDateBase(string tabName, string id){
		int result = -1;
		DateBase dateBase = UseMethod.GetDateBase (DateBaseManage.dataBaseName);
		SqliteDataReader reader = dateBase.SelectWhere(tabName,DateBaseManage.tabInfo , new string[] {"id"} ,new string[] {"="},new string[] {id});
		while(reader.Read()){
			result = int.Parse(reader.GetString(reader.GetOrdinal("code")));
		}
		dateBase.CloseSqlConnection();
		return result;
	}



	//点击topUp 界面的按钮
	void DTopUpGetFree()
	{
		// Opens the ad wall, closes the top-up dialog and returns input to the board.
		AdTopUpManage.OpenAdWall ();
		Destroy(topUpDialog);
		WelcomeManage.dialogState = 0;
	}

	void DTopUpZFB()
	{
		// Replaces the top-up dialog with the pay-count dialog, whose three buttons send their
		// messages to the dialog itself; dialogState 5 lets Escape find it by the name PayNumber.
		payNumberDialog = (GameObject)Instantiate (pre_payNumberDialog);
		payNumberDialog.name = "PayNumber";
		WelcomeManage.dialogState = 5;
		
		payNumberDialog.transform.FindChild("AddNum").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
		payNumberDialog.transform.FindChild("DeleNum").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
		payNumberDialog.transform.FindChild("BuySure").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
		
		Destroy (topUpDialog);
	}

	void EscapeBtn(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Each state destroys the dialog found by its name (TopUpDialog and PayNumber match
			// the names set here), and every Escape then resets dialogState to 0.
			switch(WelcomeManage.dialogState){
			case 0:
				// In the plain state, Escape first closes the complete dialog and locks the board;
				// otherwise it saves lastLevel and loads scene_level2.
				if (completeDialog != null) {
					canTouch = false;
					Destroy(completeDialog);
				}else{

					PlayerPrefs.SetString("lastLevel",levelName);
					
					LevelDetail.levelName = levelName.Substring(0,10);
					Application.LoadLevel ("scene_level2");
				}
				break;
			case 1:
				break;
			case 2:
				Destroy(GameObject.Find("DeleAdDialog"));
				break;
			case 3:
				Destroy(GameObject.Find("DeleAdSuccessDialg"));
				break;
			case 4:
				Destroy(GameObject.Find("TopUpDialog"));
				break;
			case 5:
				Destroy(GameObject.Find("PayNumber"));
				
				break;
			case 6:
				break;
			}
			WelcomeManage.dialogState = 0;
		}
	}
}
