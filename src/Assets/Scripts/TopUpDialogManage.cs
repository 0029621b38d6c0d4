/*
 * Handlers for the top-up dialog's two buttons. One opens the ad wall and returns dialogState to
 * 0; the other replaces the dialog with a pay-number dialog.
 */
using UnityEngine;

public class TopUpDialogManage : MonoBehaviour {
	public GameObject pre_payNumberDialog;
	
	private void DTopUpGetFree(){
		AdTopUpManage.OpenAdWall ();
		
		Destroy(this.gameObject);
		WelcomeManage.dialogState = 0;
	}
	private void DTopUpZFB(){

		GameObject payNumberDialog = (GameObject)Instantiate(this.pre_payNumberDialog);
		// This name and state 5 let the Escape handler find and close the dialog; the lines below
		// send each button's messages to the new dialog.
		payNumberDialog.name = "PayNumber";
		WelcomeManage.dialogState = 5;
		payNumberDialog.transform.FindChild("AddNum").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
		payNumberDialog.transform.FindChild("DeleNum").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
		payNumberDialog.transform.FindChild("BuySure").FindChild("Button").GetComponent<UIButtonMessage>().target = payNumberDialog;
		Destroy(this.gameObject);
	}
}
