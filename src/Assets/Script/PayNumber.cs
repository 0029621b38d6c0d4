/*
 * Handles the pay dialog's buttons through the static CheckMsgBack.payNumber. AddNum and DeleNum
 * keep the value within 1..20 and refresh the dialog's count and title labels. BuySure passes the
 * value to AdTopUpManage.CustomerPay, clears dialogState and destroys this object.
 */
using UnityEngine;

public class PayNumber : MonoBehaviour
{
    void AddNum()
    {
        if (CheckMsgBack.payNumber < 20)
        {
            CheckMsgBack.payNumber++;
        }
        GameObject.Find("PayNumber").transform.FindChild("Number").transform.FindChild("Label").GetComponent<UILabel>().text = CheckMsgBack.payNumber.ToString();
        // The points shown are n*1000 plus 100 for each unit past the first; for 5 that gives
        // 5400.
        GameObject.Find("PayNumber").transform.FindChild("Title").transform.FindChild("Label").GetComponent<UILabel>().text = CheckMsgBack.payNumber.ToString() +Words.yuan +"=" + (CheckMsgBack.payNumber*1000+ (CheckMsgBack.payNumber-1)*100).ToString()+Words.jifen;
    }
    void DeleNum()
    {
        if (CheckMsgBack.payNumber > 1)
        {
            CheckMsgBack.payNumber--;
        }
        GameObject.Find("PayNumber").transform.FindChild("Number").transform.FindChild("Label").GetComponent<UILabel>().text = CheckMsgBack.payNumber.ToString();
        GameObject.Find("PayNumber").transform.FindChild("Title").transform.FindChild("Label").GetComponent<UILabel>().text = CheckMsgBack.payNumber.ToString() + Words.yuan +"=" + (CheckMsgBack.payNumber * 1000 + (CheckMsgBack.payNumber - 1) * 100).ToString()+Words.jifen;
    }
    void BuySure()
    {
        AdTopUpManage.CustomerPay(CheckMsgBack.payNumber);
        WelcomeManage.dialogState = 0;
        Destroy(gameObject);
    }
}
