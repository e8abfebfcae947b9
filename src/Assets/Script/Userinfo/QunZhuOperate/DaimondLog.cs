/*
 * Shows the diamond transfer log in two paged lists: outgoing records (type 0) in Grid under
 * Outpanel, and incoming records (type 1) in Grid2 under Getpanel. SendReq calls one web service
 * with the type, page, user ID and token, and routes the reply to OutHttpFinish or GetHttpFinish.
 * These work out the page count at ten records per page and rebuild their grid. Each list keeps
 * its own current and total page, both write to the one lb_Page label, and the arrow buttons page
 * whichever list's panel is active.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class DaimondLog : MonoBehaviour {
    public GameObject btn_Cancel;
    public GameObject Grid;
    public GameObject Grid2;
    public GameObject btn_left;
    public GameObject btn_right;
    public GameObject btn_Out;
    public GameObject btn_Get;
    public GameObject Outpanel;
    public GameObject Getpanel;
    public GameObject lb_Page;              
    /// <summary>
    /// curNum and allNum page the outgoing list; curNum2 and allNum2 page the incoming list.
    /// </summary>
    private int curNum = 1; 
    private int allNum = 1;
    private int curNum2 = 1;
    private int allNum2 = 1;
	// Use this for initialization
	void Start () {
        if (btn_Cancel != null)
        {
            UIEventListener.Get(btn_Cancel).onClick = CancelOnClick;
        }
        if (btn_left != null)
        {
            UIEventListener.Get(btn_left).onClick = btn_leftOnClick;
        }

        if (btn_right != null)
        {
            UIEventListener.Get(btn_right).onClick = btn_rightOnClick;
        }
        if (btn_Out != null)
        {
            UIEventListener.Get(btn_Out).onClick = btn_OutOnClick;
        }
        if (btn_Get != null)
        {
            UIEventListener.Get(btn_Get).onClick = btn_GetOnClick;
        }
        // The outgoing list loads when the panel opens; the incoming list waits for its tab.
        SendReq(0, 1);
	}

    private void CancelOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // Hides this panel through UIManage rather than destroying it.
        UIManage.Instance.HidePanel(gameObject);
    }

    private void btn_leftOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // Outpanel's active state decides which list the arrows page, so it must match the tab on
        // show.
        if(Outpanel.activeSelf)
        {
            if (curNum > 1)
            {
                curNum--;
                SendReq(0, curNum);
            }
        }
        else
        {
            if (curNum2 > 1)
            {
                curNum2--;
                SendReq(1, curNum2);
            }
        }
    }

    private void btn_rightOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        if (Outpanel.activeSelf)
        {
            if (curNum < allNum)
            {
                curNum++;
                SendReq(0, curNum);
            }
        }
        else
        {
            if (curNum2 < allNum2)
            {
                curNum2++;
                SendReq(1, curNum2);
            }
        }
          
    }

    private void btn_OutOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        Outpanel.SetActive(true);
        Getpanel.SetActive(false);
        
    }

    private void btn_GetOnClick(GameObject go)
    {
        Debug.Log("转入记录");
        SoundManager.Instance.PlayButtonSound();
        Outpanel.SetActive(false);
        Getpanel.SetActive(true);
        // Incoming records are fetched only while Grid2 is empty, so later visits reuse the rows
        // already built.
        if(Grid2.transform.childCount == 0)
        {
            SendReq(1, 1);
        }
    }

    private void OutHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "网络差请稍候再试！", true, "确定");
            return;
        }
        JsonData jd = JsonMapper.ToObject(content);
        int count = (int)jd["count"];
        // With no records an alert is shown and the label reads 1/1; the grid is not cleared.
        if(count == 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, "没有转出记录", true, "确定");
            lb_Page.GetComponent<UILabel>().text = 1+"/"+1;
            return;
        }
        
        // Ceiling of count/10: 25 records give 3 pages, and 20 give 2 after the correction below.
        allNum = count / 10 + 1;
        if (count % 10 == 0)
        {
            allNum = count / 10;
        }

        Debug.Log("总页数：" + allNum);
        lb_Page.GetComponent<UILabel>().text = curNum+"/"+allNum;
        int num;
        // Only the last page can be short: with 25 records page 3 shows 5 rows.
        if(curNum == allNum)
        {
            num = count % 10 == 0 ? 10 : count % 10;
        }else
        {
            num = 10;
        }
        
        while (Grid.transform.childCount != 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0));
        }
        for (int i = 0; i < num; i++)
        {
            // SetInfo is called on the prefab loaded from Resources, before NGUITools.AddChild
            // adds it under Grid.
            GameObject prefab = Resources.Load("Prefabs/UI/VIP/DaimodLogItem") as GameObject;
            // Each row reads addtime, userid, Diamond and accounts from arrays[i], so arrays must
            // hold at least num entries.
            prefab.GetComponent<DiamondLoadItem>().SetInfo((string)jd["arrays"][i]["addtime"], "账号:" + (string)jd["arrays"][i]["userid"], "转出数量:" + (string)jd["arrays"][i]["Diamond"], "昵称:" + (string)jd["arrays"][i]["accounts"]);
            NGUITools.AddChild(Grid, prefab);

        }
        Grid.GetComponent<UIGrid>().Reposition();
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void GetHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "网络差请稍候再试！", true, "确定");
            return;
        }
        JsonData jd = JsonMapper.ToObject(content);
        int count = (int)jd["count"];
        Debug.Log("转入的数量：" + count);
        if (count == 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, "没有转入记录", true, "确定");
            lb_Page.GetComponent<UILabel>().text = 1 + "/" + 1;
            return;
        }
        // Same paging rule as the outgoing list: 25 records give 3 pages, the last with 5 rows.
        allNum2 = count / 10 + 1;
        if (count % 10 == 0)
        {
            allNum2 = count / 10;
        }
        Debug.Log("总页数：" + allNum2);
        lb_Page.GetComponent<UILabel>().text = curNum2 + "/" + allNum2;
        int num;
        if (curNum2 == allNum2)
        {
            num = count % 10 == 0 ? 10 : count % 10;
        }
        else
        {
            num = 10;
        }

        while (Grid2.transform.childCount != 0)
        {
            NGUITools.Destroy(Grid2.transform.GetChild(0));
        }
        for (int i = 0; i < num;i++)
        {
            GameObject prefab = Resources.Load("Prefabs/UI/VIP/DaimodLogItem") as GameObject;
            // Incoming rows take the sender from adduser and adduserAccounts instead of userid and
            // accounts.
            prefab.GetComponent<DiamondLoadItem>().SetInfo((string)jd["arrays"][i]["addtime"], "来自:" + (string)jd["arrays"][i]["adduser"], "转入数量:" + (string)jd["arrays"][i]["Diamond"], "昵称:" + (string)jd["arrays"][i]["adduserAccounts"]);
            NGUITools.AddChild(Grid2, prefab);
        }
        // Pads the incoming list with blank rows up to 4, so a page with 1 record shows 1 filled
        // row and 3 empty ones.
        if (num < 4)
        {
            int count1 = 4 - num;
            for (int i = 0; i < count1; i++)
            {
                GameObject prefab = Resources.Load("Prefabs/UI/VIP/DaimodLogItem") as GameObject;
                prefab.GetComponent<DiamondLoadItem>().SetInfo("", "", "", "");
                NGUITools.AddChild(Grid2, prefab);

            }
        }
        Grid2.GetComponent<UIGrid>().Reposition();
        Grid2.GetComponent<UIGrid>().repositionNow = true;
    }

    private void SendReq(int type, int page)
    {
        // Both branches call TransferLogHP.aspx; only the type value and the reply handler differ.
        if(type == 0)
        {
            string url = Define.Web_server + "/webservice/TransferLogHP.aspx";
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("userid", DataManager.Instance.UserData.userID.ToString());
            param.Add("pageid", page.ToString());
            param.Add("type", "0");
            param.Add("Token",DataManager.Instance.UserData.token);
            HttpManage.Instance.Get(url, param, OutHttpFinish);
        }else
        {
            string url = Define.Web_server + "/webservice/TransferLogHP.aspx";
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("userid", DataManager.Instance.UserData.userID.ToString());
            param.Add("pageid", page.ToString());
            param.Add("type", "1");
            param.Add("Token", DataManager.Instance.UserData.token);
            HttpManage.Instance.Get(url, param, GetHttpFinish);
        }
    }
}
