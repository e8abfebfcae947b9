/*
 * Builds the shop panel. Start wires the exit, red-packet and activity buttons and requests the
 * price list from cardPriceList.aspx. It also starts two coroutines that download the activity
 * flag and the customer-service text. ShopHttpFinish spawns a RoomCarditem prefab per price under
 * Grid, and each ShopItem fills itself. The activity flag decides whether the red-packet button
 * appears and whether its picture is downloaded, cached in persistentDataPath and shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.IO;

public class ShopPanelManager : MonoBehaviour
{

    public GameObject Grid;

    public GameObject btn_Exit;
    public GameObject btn_Redpag;
    public GameObject tex_Activity;
    public GameObject lb_Kefu;
    /// <summary>
    /// 平台
    /// </summary>
    public string platform="android";
	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(btn_Exit).onClick = OnBtnExitClick;
        UIEventListener.Get(btn_Redpag).onClick = OnBtnRedpagClick;
        UIEventListener.Get(tex_Activity).onClick = OnBtntexActivityClick;

        #region 商品列表
        string url = Define.Web_server + "/webservice/cardPriceList.aspx";
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("system", platform);
        
        HttpManage.Instance.Get(url, dic, ShopHttpFinish);

        #endregion

        #region 是否显示红包

        StartCoroutine(LoadActivityData());
        #endregion

        #region 客服
        StartCoroutine(LoadKefuData());
        #endregion
    }

    private IEnumerator LoadActivityData()
    {
        WWW www = new WWW("http://res.gamehost.example/client/activity.txt");
        yield return www;
        string content = www.text;
        // The downloaded text must parse as an integer. A 0 leaves the red-packet button as it is;
        // any other value shows the button and starts loading the picture.
        if (int.Parse(content) == 0)
        {
            Debug.LogWarning(0);
        }
        else
        {
            btn_Redpag.SetActive(true);
            tex_Activity.GetComponent<UITexture>().mainTexture = null;
            StartCoroutine(LoadActivityTexture());
        }

        #region 审核服和客户端的逻辑控制和手机平台控制
        // This runs after the download finishes. For ChannelID 1 with ServerContral below
        // ClientContral, it hides the button even when the flag just showed it.
        if (Global.ServerContral < Define.ClientContral && Define.ChannelID == 1)
        {
            lb_Kefu.SetActive(false);
            btn_Redpag.SetActive(false);
        }
        #endregion
    }
    private IEnumerator LoadActivityTexture()
    {
        WWW www = new WWW("http://res.gamehost.example/client/activity.png");
        yield return www;
        string path = string.Empty;
        path = Application.persistentDataPath;
        // The image is written to persistentDataPath/activity.png and read back.
        // Texture2D.LoadImage resizes the 1x1 placeholder to the image's real size.
        File.WriteAllBytes(path + "/activity.png", www.bytes);

        byte[] tex = File.ReadAllBytes(path + "/activity.png");
        Texture2D temp = new Texture2D(1, 1);
        temp.LoadImage(tex);
        tex_Activity.GetComponent<UITexture>().mainTexture = temp;
    }

    private IEnumerator LoadKefuData()
    {
        #region 新版SVN存储运营资源
        WWW www = new WWW("http://down.gamehost.example/club/DiamondTip.txt");
        yield return www;
        string Content = Utility.GetPlatfromEncodingString(www.bytes);
        lb_Kefu.GetComponent<UILabel>().text = Content;
        #endregion
    }

    private void ShopHttpFinish(bool success, string content)
    {
        if (!success)
        {
            return;
        }

        JsonData jd = JsonMapper.ToObject(content);
        if ((int)jd["code"] == 0)
        {
            // Exactly six items are created, so the reply's arrays must hold at least six entries,
            // each with RMB and Diamond as strings. The loop index also selects which icon the
            // ShopItem shows.
            for (int i = 0; i < 6; i++)
            {
                GameObject obj = UIManage.Instance.ShowPrefabs("Prefabs/UI/Shop/RoomCarditem", Grid);
                obj.GetComponent<ShopItem>().SetShopItem((string)jd["arrays"][i]["RMB"], (string)jd["arrays"][i]["Diamond"], i);

                Grid.GetComponent<UIGrid>().Reposition();
                Grid.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }

    private void OnBtnExitClick(GameObject btn)
    {
        NGUITools.Destroy(this.gameObject);
    }

    private void OnBtnRedpagClick(GameObject btn)
    {
        // The red-packet button toggles the activity picture; clicking the picture itself only
        // hides it.
        tex_Activity.SetActive(!tex_Activity.activeSelf);
    }

    private void OnBtntexActivityClick(GameObject btn)
    {
        tex_Activity.SetActive(false);
    }
}
