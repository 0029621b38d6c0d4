/*
 * Button handler that removes ads for 1000 activation codes and records the choice in PlayerPrefs
 * and the database. When the balance is short, it opens the top-up dialog instead and sets
 * dialogState to 4.
 */
using UnityEngine;

public class SureDeleAd : MonoBehaviour {
	public GameObject preTopUpDialog;//充值预设
	
	private void BtnSureDeleAd(){//确认删除广告
		if(!WelcomeManage.isAdDeled){
			if(StaticValue.codeNumber >= 1000){
				StaticValue.codeNumber -= 1000;
			
				//记录删除广告状态
				PlayerPrefs.SetInt("isAdDeled",1);
				WelcomeManage.isAdDeled = true;
				WelcomeManage.dialogState = 0;
				Destroy(this.gameObject);
				
				AdTopUpManage.HideAdView();
				
				//更新数据库
				DateBaseManage.UpdateUserData ();
			}else{//余额不足弹出充值dialog

				//余额不足,生成充值界面
				GameObject dialog1 = (GameObject)Instantiate(this.preTopUpDialog);
				// The Escape handler in WelcomeManage finds this dialog by name and destroys it.
				dialog1.name = "TopUpDialog";
				dialog1.transform.FindChild("Btn_getFree").FindChild("Button").GetComponent<UIButtonMessage>().target = dialog1;
				dialog1.transform.FindChild("Btn_getZFB").FindChild("Button").GetComponent<UIButtonMessage>().target = dialog1;
				
				Destroy(this.gameObject);
				
				WelcomeManage.dialogState = 4;
				
			}
		}
	}
	
	
}
