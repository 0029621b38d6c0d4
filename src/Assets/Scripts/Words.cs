/*
 * Holds the Chinese text the game shows, as static strings: units of money and score, the pass
 * result for each star count, and the prompts for unlocking a theme.
 */
using UnityEngine;

/// <summary>
/// 游戏中显示的文字
/// </summary>
public class Words {

	public static string yuan = "元";
	public static string jifen = "积分";

	public static string nextLevel = "下一关";
	public static string nextLevel10 = "下一关 20";//没有星星过关，下一关要花20金币
	public static string passNo = "过关了，但没有获得星星";
	public static string pass1 = "过关，获得一颗星";
	public static string pass2 = "过关，获得两颗星";
	public static string pass3 = "过关，获得三颗星";

	public static string goldCode = "使用1000金币或激活码开启此主题";
	public static string code = "使用1000激活码开启此主题";
	public static string openCondition = "请先开启上一关";
}
