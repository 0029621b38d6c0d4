// Stand-in for the ad and Alipay bridge: there is no ad network and no payment
// service here. Each call prints one line; nothing is ever paid.
using UnityEngine;

public class AdTopUpManage {
	public static bool isAdShown = false;//the banner

	public static void HideAdView(){
		isAdShown = false;
		Debug.Log("ad: banner hidden");
	}
	public static void ShowAdView(){
		isAdShown = true;
		Debug.Log("ad: banner shown");
	}
	// no ad wall here: it closes at once, and its return asks for the codes
	public static void OpenAdWall(){
		Debug.Log("ad: no ad wall here, closed");
		WelcomeManage.isCheckAdCode = true;
	}
	public static void GetCode(){
		Debug.Log("ad: no codes earned");
	}
	public static void CustomerPay(int yuan){
		Debug.Log("pay: " + yuan + " yuan, no payment service here: unpaid");
	}
}
