/*
 * Shows the invite-reward panel. JiangliItem fills the three labels of one reward row, and
 * RecommondPanel wires the share, history and paging buttons, shows a cached QR code image and
 * requests page 1 of the reward list on Start. Each page request goes out over HTTP, and
 * RequestRewardHttpFinish clears the grid, updates the totals and page count and adds up to five
 * rows. Sharing captures the screen area between two marker objects to a PNG and passes the chosen
 * scene number to the share call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
public class JiangliItem : MonoBehaviour
{
    public GameObject ui_Head;
    public UILabel lb_Name;
    public UILabel lb_UserID;
    public UILabel lb_Time;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Copies the three strings into the labels unchanged; no formatting is applied.
    /// </summary>
    public void SetRewardItemInfo(string name, string id, string time)
    {
        lb_Name.text = name;
        lb_UserID.text = id;
        lb_Time.text = time;
    }
}

public class RecommondPanel : MonoBehaviour
{
    public GameObject btn_Share0;
    public GameObject btn_Share1;
    public GameObject SharePanel;
    public GameObject SharePanelBG;
    public GameObject btn_Share00;
    public GameObject btn_Share11;
    public GameObject btn_Exit;
    public GameObject btn_History;
    public GameObject btn_HistoryBack;
    public GameObject HistoryPanel;
    public GameObject DesPanel;
    public GameObject Pos1;
    public GameObject Pos2;
    public GameObject QRCode;
    public GameObject QRCode1;
    public GameObject Grid;
    public UILabel lb_JiangLiCount;
    public UILabel lb_BeiTuiJianCount;
    public UILabel lb_Page;
    public GameObject btn_BeforePage;
    public GameObject btn_AfterPage;

    string DataPath;
    /// <summary>
    /// Set to 0 or 1 by the two confirm buttons and read by ScreenShot after the frame ends.
    /// </summary>
    int m_ShareScene;
   
    /// <summary>
    /// One-based current page; AllPage is recalculated from each reply and bounds the Next button.
    /// </summary>
    int curPage = 1;
    int AllPage = 1;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_Share0).onClick = OnShare0Click;
        UIEventListener.Get(btn_Share1).onClick = OnShare1Click;
        UIEventListener.Get(btn_Share00).onClick = OnShare00Click;
        UIEventListener.Get(btn_Share11).onClick = OnShare11Click;
        UIEventListener.Get(SharePanelBG).onClick = OnSharePanelClick;

        UIEventListener.Get(btn_Exit).onClick = OnExitClick;
        UIEventListener.Get(btn_History).onClick = OnHistoryClick;
        UIEventListener.Get(btn_HistoryBack).onClick = OnHistoryBackClick;

        if (btn_BeforePage!=null)
        {
            UIEventListener.Get(btn_BeforePage).onClick = BtnBeforePageOnClick;
        }
        if (btn_AfterPage!=null)
        {
            UIEventListener.Get(btn_AfterPage).onClick = BtnAfterPageOnClick;
        }

        DataPath = Application.persistentDataPath;
        // The QR code image is shown only if a PNG for this user already exists in persistent
        // data; otherwise both textures are left unchanged.
        if (System.IO.File.Exists(DataPath + "/qrcode" + DataManager.Instance.UserData.userID + ".png"))
        {
            byte[] pngBytes = System.IO.File.ReadAllBytes(DataPath + "/qrcode" + DataManager.Instance.UserData.userID + ".png");
            // A 1x1 texture is enough to start, because LoadImage resizes it to the PNG's
            // dimensions.
            Texture2D texture = new Texture2D(1, 1);
            texture.LoadImage(pngBytes);

            QRCode.GetComponent<UITexture>().mainTexture = texture;
            QRCode1.GetComponent<UITexture>().mainTexture = texture;
        }

        RequstRewardItem(1);
    }

    /// <summary>
    /// Opens the share panel showing only the confirm button for scene 0; OnShare1Click does the
    /// same for scene 1.
    /// </summary>
    void OnShare0Click(GameObject go)
    {
        btn_Share00.SetActive(true);
        btn_Share11.SetActive(false);
        SharePanel.SetActive(true);
    }

    void OnShare1Click(GameObject go)
    {
        btn_Share00.SetActive(false);
        btn_Share11.SetActive(true);
        SharePanel.SetActive(true);
    }

    void OnShare00Click(GameObject go)
    {
        m_ShareScene = 0;
        StartCoroutine(ScreenShot());
    }

    void OnShare11Click(GameObject go)
    {
        m_ShareScene = 1;
        StartCoroutine(ScreenShot());
    }

    void OnSharePanelClick(GameObject go)
    {
        Debug.LogWarning("OnSharePanelClick");
        SharePanel.SetActive(false);
    }

    void OnExitClick(GameObject go)
    {
        UIManage.Instance.HidePrefabs(gameObject);
    }

    void OnHistoryClick(GameObject go)
    {
        HistoryPanel.SetActive(true);
        DesPanel.SetActive(false);
        btn_History.SetActive(false);
        btn_HistoryBack.SetActive(true);
    }

    void OnHistoryBackClick(GameObject go)
    {
        HistoryPanel.SetActive(false);
        DesPanel.SetActive(true);
        btn_History.SetActive(true);
        btn_HistoryBack.SetActive(false);
    }

    IEnumerator ScreenShot()
    {
        // The rect starts at Pos1 and extends by the absolute differences, so it covers the area
        // between the markers only when Pos1 is the lower-left corner on screen. For example, pos1
        // (100,200) and pos2 (500,700) give a 400x500 rect at (100,200).
        Vector3 pos1 = UICamera.currentCamera.WorldToScreenPoint(Pos1.transform.position);
        Vector3 pos2 = UICamera.currentCamera.WorldToScreenPoint(Pos2.transform.position);

        float width = Mathf.Abs(pos1.x - pos2.x);
        float height = Mathf.Abs(pos1.y - pos2.y);
        Rect rect = new Rect(pos1.x, pos1.y, width, height);

        Debug.Log("pos1.x = " + pos1.x + ", pos1.y = " + pos1.y);
        Debug.Log("pos2.x = " + pos2.x + ", pos2.y = " + pos2.y);
        Debug.Log("width = " + width + ", height = " + height);
        Debug.Log("rect.width = " + rect.width + ", rect.height = " + rect.height);
        Debug.Log("(int)rect.width = " + (int)rect.width + ", (int)rect.height = " + (int)rect.height);

        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        // ReadPixels reads the rendered frame, so it has to wait until rendering for this frame is
        // complete.
        yield return new WaitForEndOfFrame();
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        byte[] bytes = screenShot.EncodeToPNG();
        // The same file name is used each time, so every share overwrites the previous image.
        string filename = DataPath + "/recommend.png";
        System.IO.File.WriteAllBytes(filename, bytes);

        Debug.Log("m_ShareScene = " + m_ShareScene);
        Wechat.SharePicture1(m_ShareScene);
    }


    void RequstRewardItem(int page)
    {
        string strPath = Define.Web_server + "/webservice/TuiJianjiangliLogCLub.aspx";
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("type", "1");
        dic.Add("game", "1");
        dic.Add("userid", DataManager.Instance.UserData.userID.ToString());
        dic.Add("page", page.ToString());
        dic.Add("token", DataManager.Instance.UserData.token);
        // The reply goes to RequestRewardHttpFinish; the page number is also tracked separately in
        // curPage.
        HttpManage.Instance.Get(strPath, dic, RequestRewardHttpFinish);
    }

    void RequestRewardHttpFinish(bool success, string content)
    {
        Debug.LogWarning("content:" + content);
        // A failed request leaves the current rows and labels as they are.
        if (!success)
        {
            return;
        }

        // Existing rows are removed before the new page is built.
        while (Grid.transform.childCount > 0)
        {
            NGUITools.Destroy(Grid.transform.GetChild(0));
        }
        JsonData da = JsonMapper.ToObject(content);
        if ((int)da["code"] == 0)
        {
            int allcount = (int)da["allcount"];
            int alljiangli = (int)da["alljiangli"];
            lb_JiangLiCount.text = "累积获得钻石:" + alljiangli;
            lb_BeiTuiJianCount.text = "累积邀请人数:" + allcount;
            // Page count is allcount divided by 5, rounded up: 12 gives 3 pages, 10 gives 2.
            if (allcount % 5 == 0)
            {
                AllPage = allcount / 5;
            }
            else
            {
                AllPage = (allcount / 5) + 1;
            }
           
            int len;

            // The last page holds the remainder and other pages hold 5; with 12 entries, page 3
            // shows 2 rows.
            if (curPage == AllPage)
            {
                len = allcount % 5 == 0 ? 5 : allcount % 5;
            }
            else
            {
                len = 5;
            }
            lb_Page.text = curPage.ToString()+" / "+ AllPage.ToString();
            // With no entries the label shows 1 / 1 and no rows are added.
            if (allcount == 0)
            {
                lb_Page.text = "1 / 1";
                return;
            }
            
            for (int i = 0; i < len; i++)
            {
                GameObject ItemObj = Resources.Load("Prefabs/UI/Main/Recommend/JiangliItem") as GameObject;
                ItemObj = NGUITools.AddChild(Grid, ItemObj);
                // Reads entries 0 to len-1 from "arrays", using the accounts, userid and
                // RegisterDate fields as strings.
                ItemObj.GetComponent<JiangliItem>().SetRewardItemInfo((string)da["arrays"][i]["accounts"], (string)da["arrays"][i]["userid"], (string)da["arrays"][i]["RegisterDate"]);
            }

            // Lays out the newly added rows in the grid.
            Grid.GetComponent<UIGrid>().Reposition();
            Grid.GetComponent<UIGrid>().repositionNow = true;
        }
    }
    void BtnBeforePageOnClick(GameObject btn)
    {
        // Stops at page 1, so no request is sent for page 0.
        if (curPage > 1)
        {
            curPage--;
            RequstRewardItem(curPage);
        }
    }

    void BtnAfterPageOnClick(GameObject btn)
    {
        // Stops at AllPage, as computed by the last successful reply.
        if (curPage < AllPage)
        {
            curPage++;
            RequstRewardItem(curPage);
        }
    }
}
