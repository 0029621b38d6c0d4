/*
 * Global counters for activation codes, coins, top-up amount and levels played, plus a 9-row by
 * 4-column table of theme level codes. Other scripts read and change these statics directly.
 */
using UnityEngine;

public class StaticValue {

	public static int codeNumber = 20;//激活码数量，初始送
	public static int goldNumber = 10;//领取金币数量,暂定
	public static int openLevelUse = 20;//开启主题类别所需的激活码数量
	public static int playerTopUp = 0;//记录认为付费的金额
	
	public static int WAPCode = 0;//记录通过waw获得的激活码数量
	public static int UsedCode = 0;//记录激活码使用的数量
	
	public static int playTimes = 0;//记录玩过的关卡数量

	public static string[,] ClassLevel = new string[,]{
	
		{"carzzzz_hc","carzzzz_mt","",""},
		{"scenery_zr","scenery_ms","",""},
		{"gamezzz_g1","","",""},
		{"cartoon_c1","","",""},
		{"starzzz_s1","","",""},
		{"animalz_a1","","",""},
		{"girlzzz_qx","girlzzz_ml","girlzzz_yh","girlzzz_yq"},
		{"lifezzz","","",""},
		{"otherzz","","",""},
	};

}
