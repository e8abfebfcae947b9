/*
 * One purchase tile in the shop grid. SetShopItem fills the labels, remembers the price and shows
 * the icon for its slot; the buy button then starts payment. For ChannelID 1 the price becomes a
 * product number passed to UnityIOSBridge.RequestBuy. Otherwise a GET to PayToGold.aspx returns
 * order fields, which HttpFinish hands to Wechat.Pay.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ShopItem : MonoBehaviour
{

    public GameObject btn_Buy;
    public UILabel lb_RoomCardCount;//房卡数量
    public UILabel lb_Money;//钱

    public GameObject ShopBG;
    public GameObject[] ui_ShopIcon;

    private int Money=6;

    /// <summary>
    /// Known prices in product order. A price's position here plus one is the product number sent
    /// for ChannelID 1.
    /// </summary>
    private int[] Item={6,12,30,68,128,328};

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_Buy).onClick = BtnBuyOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetShopItem(string money, string RoomCardCount,int i)
    {
        lb_RoomCardCount.text = RoomCardCount+ "颗钻石";
        lb_Money.text = "售：" + money +"元";

        // money has to be an integer string, because int.Parse throws on anything else. i must
        // also be a valid index into ui_ShopIcon.
        Money = int.Parse(money);
        ui_ShopIcon[i].SetActive(true);
    }

    private void BtnBuyOnClick(GameObject btn)
    {
        Debug.LogWarning("Money:" + Money);
        int num = 1;
        // For example, Money 30 sits at index 2, so num becomes 3. A price not found in Item
        // leaves num at 1.
        for (int i = 0; i < Item.Length; i++)
        {
            if (Money == Item[i])
            {
                num += i;
                break;
            }
        }
        Debug.LogWarning("num:100"+num);
        UIManage.Instance.ShowLoading(LoadingType.WAIT_LOADING);
        


        if ( Define.ChannelID == 1)
        {
            UnityIOSBridge.Instance.RequestBuy(num.ToString());
        }
        else
        {
            string url = Define.Web_server + "/webservice/PayToGold.aspx";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("userid", DataManager.Instance.UserData.userID.ToString());
            dic.Add("money", Money.ToString());
            dic.Add("game", "1");
            HttpManage.Instance.Get(url, dic, HttpFinish);
        }
    }

    /// <summary>
    /// A failed request or a non-zero code shows an alert and stops. On success, the first element
    /// of arrays has to carry all six payment fields as strings.
    /// </summary>
    private void HttpFinish(bool success, string content)
    {
        Log.Debug(content);
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "网络错误", true, "确定", null);
            return;
        }
        JsonData jd = JsonMapper.ToObject(content);
        if ((int)jd["code"] != 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"], true, "确定", null);
            return;
        }

        string partnerid = (string)jd["arrays"][0]["partnerid"];
        string prepayid = (string)jd["arrays"][0]["prepayid"];
        string package = (string)jd["arrays"][0]["package"];
        string noncestr = (string)jd["arrays"][0]["noncestr"];
        string timestamp = (string)jd["arrays"][0]["timestamp"];
        string sign = (string)jd["arrays"][0]["sign"];
        Wechat.Pay(partnerid, prepayid, package, noncestr, timestamp, sign);
    }
}
