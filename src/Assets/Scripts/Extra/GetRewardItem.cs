/*
 * Lets the player check and claim level-up rewards. A click on btn_Search queries the reward
 * service for the user. Each returned entry pairs a level with a reward count and opens its own
 * confirmation box. Every confirmation sends a claim for the level held in Class. After a
 * successful claim the code reconnects to the login server, requests fresh user info and destroys
 * a message box found by its clone name.
 */
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class GetRewardItem : MonoBehaviour
{
    public GameObject btn_Search;

    /// <summary>
    /// Parallel arrays filled from the same response: entry i holds the reward count and the level
    /// of one claimable tier.
    /// </summary>
    private string[] GetRewardCount;
    private string[] UserLevel;
    /// <summary>
    /// Next level to claim. It is set from the first returned entry and goes up by one after each
    /// claim request is sent.
    /// </summary>
    private int Class;

    // Use this for initialization
    void Start()
    {
        if (btn_Search != null)
        {
            UIEventListener.Get(btn_Search).onClick = SearchRewardEvent;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SearchRewardEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        string url = Define.Web_server + "/webservice/shengjiliangli.aspx";
        Dictionary<string, string> dir = new Dictionary<string, string>();
        dir.Add("userid", DataManager.Instance.UserData.userID.ToString());
        dir.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, dir, SearchRewardHttpFinish);
    }

    void SearchRewardHttpFinish(bool success, string content)
    {
        if (success == false)
        {
            UIManage.Instance.ShowAlert(string.Empty, "领取失败，请稍候再试！", true, "确定");
            return;
        }

        JsonData data = JsonMapper.ToObject(content);
        // A non-zero code means there is nothing to claim, so an alert is shown instead of any
        // boxes.
        if ((int)data["code"] == 0)
        {
            int count = (int)data["count"];
            GetRewardCount = new string[count];
            UserLevel = new string[count];
            for (int i = 0; i < count; i++)
            {
                GetRewardCount[i] = (string)data["arrays"][i]["shengjiJiangli"];
                UserLevel[i] = (string)data["arrays"][i]["class"];
            }
            // Claims start at the first entry's level and count up from there. With levels 3 and 4
            // returned, the first confirmation sends 3 and the next sends 4.
            Class = int.Parse(UserLevel[0]);
            // Opens one message box per entry, and all of them share the same confirm handler.
            for (int j = 0; j < GetRewardCount.Length; j++)
            {
                UIManage.Instance.ShowMessageBox(string.Empty, "你当前等级是" + UserLevel[j] + "级，可领取的奖励数量是：" + GetRewardCount[j], GetRewardCountEvent, null);
            }
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起,你现在还没有奖励可领取", true, "确定");
        }
    }

    void GetRewardCountEvent(GameObject btn)
    {
        string url = Define.Web_server + "/webservice/shengjiliangli.aspx";
        Dictionary<string, string> dir = new Dictionary<string, string>();
        dir.Add("userid", DataManager.Instance.UserData.userID.ToString());
        dir.Add("class", Class.ToString());
        dir.Add("token", DataManager.Instance.UserData.token);
        // The level goes up before the reply arrives, so the next confirmation asks for the next
        // level whatever this request's outcome.
        Class++;
        HttpManage.Instance.Get(url, dir, GetRewardHttpFinish);
    }

    void GetRewardHttpFinish(bool success, string content)
    {
        if (success == false)
        {
            UIManage.Instance.ShowAlert(string.Empty, "领取奖励失败，请稍候再试！", true, "确定");
            return;
        }

        JsonData data = JsonMapper.ToObject(content);
        if ((int)data["code"] == 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");

            SocketManage.Instance.ConnectLoginServer();
            SendUtilsPlatform.SendRequestUserInfo();

            // GameObject.Find returns a single match, so when several boxes are open only one is
            // removed per successful claim.
            NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");

        }
    }
}
