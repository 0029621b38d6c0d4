/*
 * Builds the chapter-and-level selection screen from the level-name table in StaticValue and the
 * lock data read from the SQLite level table, then runs it every frame. Start fills the static
 * listLevel once. Update then polls the back key, chapter and level clicks, and a pending ad-code
 * check. Clicking a shown unlocked level stores its name in LevelDetail and loads scene_level2,
 * while a locked level opens the unlock dialog. The DOL and DTopUp handlers share clickId,
 * clickId2 and WelcomeManage.dialogState to know which level and which popup are in play.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Data.Sqlite;
public class LevelClass : MonoBehaviour 
{
	public GameObject pre_openLevelDialog;//购买关卡窗口
	public GameObject pre_topUpDialog;//充值窗口
	public GameObject pre_payNumberDialog;//选择充值数量界面
	private GameObject openLevelDialog;
	private GameObject topUpDialog;
	private GameObject payNumberDialog;
	public GameObject pre_levelClass;//章节预制体
	public GameObject pre_levelClass2;//关卡预制体
	private GameObject pre_lock;//关卡锁定预制体
	public static List<ClassLevel> listLevel;//本场景中全部的章节
	private DateBase db;
	/// <summary>
	/// Chapter index and level index of the locked level whose unlock dialog is open; DOLOpen reads
	/// them to know which level to unlock.
	/// </summary>
	private int clickId=0;
	private int clickId2=0;

	/// <summary>
	/// Running count across all chapters, handed to each level as its animation id, so the ids are
	/// unique for the whole scene.
	/// </summary>
	private int id=0;

	void Start () 
	{

		pre_lock=Resources.Load("PreAniLevel/Lock_level3")as GameObject;

		// The list is static, so it is rebuilt here on each load of the scene before InitLevel
		// fills it; ManageClick and the DOL handlers index into it.
		listLevel=new List<ClassLevel>();//初始化场景章节列表

		InitLevel();
		AdTopUpManage.HideAdView ();

	}
	void Update () 
	{
		//安卓返回键设置
		if(Input.GetKeyDown(KeyCode.Escape))//按下系统物理返回键
			{
			
			// The state names the popup on top; cases 2 to 5 destroy it by the GameObject name it
			// was given, such as TopUpDialog in DOLGetGold and PayNumber in DTopUpZFB. Only state
			// 0 leaves the scene.
			switch(WelcomeManage.dialogState)
			{
			case 0://进入本场景
				Application.LoadLevelAsync("scene_welcome");
				break;
			case 1://显示进入关卡1的弹窗
				
				break;
			case 2://显示屏蔽广告的弹窗
				Destroy(GameObject.Find("DeleAdDialog"));
				break;
			case 3://屏蔽广告成功后的弹窗
				Destroy(GameObject.Find("DeleAdSuccessDialg"));
				break;
			case 4://显示充值的弹框
				Destroy(GameObject.Find("TopUpDialog"));
				break;
			case 5:
				Destroy(GameObject.Find("PayNumber"));
				break;
			case 6:
				break;
			}
			// Reset for every state, so one press closes at most one popup, and the next press
			// from state 0 goes back to the welcome scene.
			WelcomeManage.dialogState=0;
			}


		ManageClick();
		// One-shot flag: the code check runs on the first frame it is set and is then cleared.
		if(WelcomeManage.isCheckAdCode)
		{
			AdTopUpManage.GetCode();
			WelcomeManage.isCheckAdCode=false;
		}
	}
	/// <summary>
	/// 管理用户点击的事件
	/// 用户点击某章节的时候，隐藏其他章节的下级目录
	/// 并且显示点击后的章节的关卡（按下时放大章节图标）
	///用户点击某关卡的时候，如果关卡为锁定，则显示开启关卡的弹窗
	///如果关卡为非锁定状态的关卡就切换场景
	/// </summary>
	private void ManageClick()
	{
		// While the unlock dialog or any other popup is up, chapter and level clicks are ignored;
		// after Destroy, openLevelDialog compares equal to null, which reopens input.
		if(openLevelDialog!=null||WelcomeManage.dialogState!=0)
			return;
		for(int i=0;i<listLevel.Count;i++)
		{
			// Pressing scales the chapter icon to 1.1. A release result of 2 restores the scale,
			// hides the levels of every chapter and shows only this chapter's levels. A result of
			// 1 only restores the scale.
			if(UseMethod.IsDownBtn(listLevel[i].GetLevelImage()))
			{
				listLevel[i].GetLevelImage().transform.localScale=new Vector3(1.1f,1.1f,1.0f);
			}
			else if(UseMethod.IsUpBtn(listLevel[i].GetLevelImage())==2)//好，鼠标抬起了
			{
				listLevel[i].GetLevelImage().transform.localScale=new Vector3(1.0f,1.0f,1.0f);
				ClearAllLevel2Show();
				for(int j=0;j<(listLevel[i].GetListLevel()).Count;j++)
				{
					(listLevel[i].GetListLevel())[j].SetIsShow(true);
				}
			}
			else if(UseMethod.IsUpBtn(listLevel[i].GetLevelImage())==1)
			{
				listLevel[i].GetLevelImage().transform.localScale=new Vector3(1.0f,1.0f,1.0f);
			}
			for(int j=0;j<listLevel[i].GetListLevel().Count;j++)
			{
				// Only visible levels react, so levels of collapsed chapters cannot be clicked.
				if(listLevel[i].GetListLevel()[j].GetIsShow()&&listLevel[i].GetListLevel()[j].GetIsClick())//当该关卡可见并且点击任意关卡
				{
					if(listLevel[i].GetListLevel()[j].GetIsClick()&&listLevel[i].GetListLevel()[j].GetIsLock())//如果点击了锁定的关卡
					{
						openLevelDialog=Instantiate(pre_openLevelDialog)as GameObject;
						openLevelDialog.transform.FindChild("Btn_cancel").FindChild("Button").GetComponent<UIButtonMessage>().target=GameObject.Find ("Main Camera");
						openLevelDialog.transform.FindChild("Btn_GetGold").FindChild("Button").GetComponent<UIButtonMessage>().target=GameObject.Find ("Main Camera");
						openLevelDialog.transform.FindChild("Btn_open").FindChild("Button").GetComponent<UIButtonMessage>().target=GameObject.Find ("Main Camera");
						// The title follows the level's open style: 0 shows Words.goldCode, any
						// other value shows Words.code.
						openLevelDialog.transform.FindChild("Title").FindChild("Label").GetComponent<UILabel>().text=listLevel[i].GetListLevel()[j].GetOpenStyle()==0?Words.goldCode:Words.code;
						openLevelDialog.transform.position=new Vector3(0,0,-1);
						clickId=i;
						clickId2=j;
					}
					else
					{
						// The chosen level's name reaches the next scene through the static
						// LevelDetail.levelName.
						LevelDetail.levelName=listLevel[i].GetListLevel()[j].GetName();
						Debug.Log("click level name :"+LevelDetail.levelName);
						Application.LoadLevel("scene_level2");
					}
				}
			}
		}
	}
	/// <summary>
	/// 隐藏所有章节下的关卡
	/// </summary>
	private void ClearAllLevel2Show()
	{
		for(int i=0;i<listLevel.Count;i++)
		{
			for(int j=0;j<(listLevel[i].GetListLevel()).Count;j++)
			{
				(listLevel[i].GetListLevel())[j].SetIsShow(false);
			}
		}
	}
	/// <summary>
	/// 初始化场景
	/// </summary>
	private void InitLevel()
	{
		db=UseMethod.GetDateBase(DateBaseManage.dataBaseName);
		// Each row of StaticValue.ClassLevel is a chapter and each column a level name; the first
		// empty name ends that row, so rows can hold different numbers of levels.
		for(int i=0;i<StaticValue.ClassLevel.GetLength(0);i++)
		{
			ClassLevel temp=new ClassLevel();//实例化ClassLevel类，赋值为temp
			temp.SetIsOpen(true);// 当前是打开状态
			temp.SetLocation(i);//设置位置
			GameObject obj=Instantiate(pre_levelClass)as GameObject; //实例化新的prefab_levelClass预设件 为 obj
			obj.transform.name="ClassLevel_"+i;//改变名字根据i
			temp.SetLevelImage(obj);//赋值
			temp.InitLevel();//初始入关卡
			for(int j=0;j<StaticValue.ClassLevel.GetLength(1);j++)//遍历该章节的关卡
			{
				if(StaticValue.ClassLevel[i,j]==string.Empty)
				{
					break;
				}
				


				Level2 level=new Level2();
				level.SetLockImage(Instantiate(pre_lock)as GameObject);
				// Looks up the level's row by name; if several rows match, the last one's values
				// win, and if none match these setters are not called.
				SqliteDataReader reader=db.SelectWhere(DateBaseManage.tabLevelInfoName,DateBaseManage.tabLevelInfo,new string[]{"name"},new string[]{"="},new string[]{StaticValue.ClassLevel[i,j]});
				while(reader.Read())
				{
					// An isOpen of 0 means locked; the columns are read as strings and parsed, so
					// a non-numeric value throws here.
					level.SetIsLock((int.Parse(reader.GetString(reader.GetOrdinal("isOpen")))==0)?true:false);
					level.SetOpenStyle(int.Parse(reader.GetString(reader.GetOrdinal("openStyle"))));
					level.SetUnLockUse(int.Parse(reader.GetString(reader.GetOrdinal("useCount"))));
				}
				level.SetName(StaticValue.ClassLevel[i,j]);
				level.SetLocation(j);
				// With two chapters of three levels each, the first chapter gets ids 0 to 2 and
				// the second gets 3 to 5.
				level.SetAniId(id);
				GameObject obj2=Instantiate(pre_levelClass2)as GameObject;
				obj2.transform.name=level.GetName();
				level.SetImage(obj2);
				level.InitLevel();
				// Every level starts hidden until its chapter is clicked.
				level.SetIsShow(false);
				temp.SetListLevel(level);
				id++;
			}
			listLevel.Add(temp);
		}
		// Closed once after all chapters, so the whole build uses one connection.
		db.CloseSqlConnection();
	}
	/// <summary>
	/// 关卡锁定开启窗口点击
	/// 点击取消按钮
	/// </summary>
	private void DOLCancel()
	{
		Destroy(openLevelDialog);
	}
	/// <summary>
	/// 关卡锁定开启窗口点击
	/// 点击打开关卡按钮
	/// </summary>
	private void DOLOpen()
	{
		// The price is fixed at 1000. For style 0 either 1000 gold or 1000 code points pass;
		// payment takes gold when there is enough, otherwise code points. Example: gold 500 and
		// code 1200 on a style 0 level pass the check and leave code at 200. On failure nothing
		// changes and the dialog stays open.
		if(OpenSituationDone(listLevel[clickId].GetListLevel()[clickId2].GetOpenStyle(),1000,1000))
		{
			if(StaticValue.goldNumber>=1000&&listLevel[clickId].GetListLevel()[clickId2].GetOpenStyle()==0)
			{
				StaticValue.goldNumber-=1000;
			}
			else
			{
				StaticValue.codeNumber-=1000;
			}
			Destroy(openLevelDialog);
			// Unlocks in memory at once, then writes the purchase, the level's _0 entry and the
			// user totals to the database.
			listLevel[clickId].GetListLevel()[clickId2].SetIsLock(false);
			//数据库更新数据
			DateBaseManage.UpdateDataBaseBuyName(DateBaseManage.tabLevelInfoName,listLevel[clickId].GetListLevel()[clickId2].GetName());
			DateBaseManage.UpdateDataBaseOpenLev(listLevel[clickId].GetListLevel()[clickId2].GetName(),listLevel[clickId].GetListLevel()[clickId2].GetName()+"_0",0);
			DateBaseManage.UpdateUserData();
		}
	}
	/// <summary>
	/// 当点击获取货币的时候
	/// </summary>
	private void DOLGetGold()
	{
		topUpDialog=Instantiate(pre_topUpDialog)as GameObject;
		topUpDialog.name="TopUpDialog";
		// State 4 lets the back key in Update destroy this dialog by the name set above.
		WelcomeManage.dialogState=4;//表示显示充值弹窗
		topUpDialog.transform.FindChild("Btn_getFree").FindChild("Button").GetComponent<UIButtonMessage>().target=GameObject.Find ("Main Camera");
		topUpDialog.transform.FindChild("Btn_getZFB").FindChild("Button").GetComponent<UIButtonMessage>().target=GameObject.Find ("Main Camera");
		topUpDialog.transform.position=new Vector3(0,0,-1);
		// The unlock dialog closes here, so after topping up the player must click the locked
		// level again.
		Destroy(openLevelDialog);
	}

	/// <summary>
	/// 免费下载获取货币
	/// </summary>
	private void DTopUpGetFree()
	{
		AdTopUpManage.OpenAdWall();
		Destroy(topUpDialog);
		// State returns to 0 so clicks and the back key work normally after leaving for the ad
		// wall.
		WelcomeManage.dialogState=0;
	}
	/// <summary>
	/// 支付宝支付获取货币
	/// </summary>
	private void DTopUpZFB()
	{
		payNumberDialog=Instantiate(pre_payNumberDialog)as GameObject;
		payNumberDialog.name="PayNumber";
		WelcomeManage.dialogState=5;
		// These buttons target the pay-number dialog itself rather than the Main Camera, so their
		// messages go to components on that dialog.
		payNumberDialog.transform.FindChild("AddNum").FindChild("Button").GetComponent<UIButtonMessage>().target=payNumberDialog;
		payNumberDialog.transform.FindChild("DeleNum").FindChild("Button").GetComponent<UIButtonMessage>().target=payNumberDialog;
		payNumberDialog.transform.FindChild("BuySure").FindChild("Button").GetComponent<UIButtonMessage>().target=payNumberDialog;
		Destroy(topUpDialog);
	}
	/// <summary>
	/// 解锁关卡方式所需货币的判断（够了就返回值为true）
	/// </summary>
	/// <returns><c>true</c>, if the currency is enough, <c>false</c> otherwise.</returns>
	/// <param name="style">Style.</param>
	/// <param name="goldCount">Gold count.</param>
	/// <param name="codeCount">Code count.</param>
	private bool OpenSituationDone(int style,int goldCount,int codeCount)
	{
		// Style 0 is met when either currency reaches goldCount; any other style needs codeCount
		// code points. Equal amounts count as enough.
		if(style==0)
		{
			//金币足够
			if(StaticValue.goldNumber>=goldCount||StaticValue.codeNumber>=goldCount)
			{
				
				return true;
				
			}
			//金币不足
			else
			{
				
				return false;
			}
		}
		else
		{
			//代码点足够
			if(StaticValue.codeNumber>=codeCount)
			{
				return true;
			}
			//代码点不足
			else
			{
				
				return false;
			}
		}
	}
}
