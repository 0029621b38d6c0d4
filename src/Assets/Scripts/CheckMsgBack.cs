/*
 * Holds the shared top-up amount in a static field that starts at 1.
 */
using UnityEngine;

public class CheckMsgBack {

	public static int payNumber = 1;//充值金额（元），1-20
}
