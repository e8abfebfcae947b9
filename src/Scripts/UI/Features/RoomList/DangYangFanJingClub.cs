/*
 * Rule panel for game code 2: it listens for "Create_Game_Club_Event", and when the code is 2 it
 * reads its own round, pay and play-method choices. It then sends the create or edit request for
 * kind 300 together with the name and introduction from the message. It registers for the message
 * in Awake and unregisters in OnDestroy, so only live panels answer. SetRule, called by the
 * game-type form, switches it to edit mode and restores saved choices. On server success it
 * refreshes the club list and closes the enclosing CreateSDRClub form.
 */
using System.Collections;
using System.Collections.Generic;

using LitJson;
using UnityEngine;

/// <summary>
/// DFICommand lets MessageEvent deliver messages through Execute.
/// </summary>
public class DangYangFanJingClub : MonoBehaviour, DFICommand
{
    public GameObject[] PayDiamond;

    public GameObject[] GameGround;

    public GameObject[] PlayMethodGroup;

    /// <summary>
    /// Sent as "type"; 1 until SetRule sets 2.
    /// </summary>
    private int m_Type = 1; //创建 or 修改

    /// <summary>
    /// Messages this panel is registered for; the same array is used to register and unregister.
    /// </summary>
    private string[] m_Messages = new string[]		//消息
    {
			"Create_Game_Club_Event",
    };



    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    // Use this for initialization
    void Start()
    {
        if (PlayMethodGroup[0] != null)
            UIEventListener.Get(PlayMethodGroup[0]).onClick = OnClickEvent;

        //如果不是群主
        if (DataManager.Instance.UserData.QunZhu != 1)
            PayDiamond[1].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// Only the create message is handled; its body must be the [game code, name, introduction]
    /// ArrayList.
    /// </summary>
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Create_Game_Club_Event":
                CreateClub((ArrayList)message.Body);
                break;
            default: break;
        }
    }

    void CreateClub(ArrayList list)
    {
        int gameType = (int)list[0];

        // Every registered rule panel gets the same message, so this check keeps the other game
        // types from sending requests.
        if (gameType != 2)
        {
            return;
        }

        string clubName = (string)list[1];
        string clubIntroduce = (string)list[2];

        int paydiamondfrom = 0;//房费来源
        // The first ticked toggle wins; with none ticked the host pays (0).
        for (int i = 0; i < PayDiamond.Length; i++)
        {
            GameObject fromobject = PayDiamond[i];
            if (fromobject.GetComponent<UIToggle>().value)
            {
                if (fromobject.transform.name.Equals("HostPayCheckBox"))
                {
                    paydiamondfrom = 0;
                }
                else if (fromobject.transform.name.Equals("QunZhuPayCheckBox"))
                {
                    paydiamondfrom = 1;
                }
                break;
            }
        }

        int roundcount = 4;//局数
        // No break, so the last ticked toggle in the array wins; unknown names leave 4.
        for (int i = 0; i < GameGround.Length; i++)
        {
            GameObject ground = GameGround[i];
            if (ground.GetComponent<UIToggle>().value)
            {
                switch (ground.transform.name)
                {
                    case "ForeRoundCheckBox":
                        roundcount = 4;
                        break;
                    case "eightRoundCheckBox":
                        roundcount = 8;
                        break;
                    case "nosettingRoundCheckBox":
                        roundcount = 255;
                        break;
                    default: break;
                }
            }

        }


        // Only the sprite name is checked, with no visibility condition.
        int playMethod = 1;
        if (PlayMethodGroup[0].GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            playMethod = 2;
        }

        string strClubName = string.Empty;
        string strClubIntroduce = string.Empty;

        byte[] nameByte = Utility.UTF8ToGBKBytes(clubName);
        strClubName = System.Convert.ToBase64String(nameByte);

        byte[] introByte = Utility.UTF8ToGBKBytes(clubIntroduce);
        strClubIntroduce = System.Convert.ToBase64String(introByte);

        // The 64 limit is on the converted bytes, and there is no empty-field check here, since
        // CreateSDRClub does that.
        if (nameByte.Length > 64 || introByte.Length > 64)
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true, "确定", null);
            return;
        }

        string url = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> dicParam = new Dictionary<string, string>();
        dicParam.Add("type", "" + m_Type);
        dicParam.Add("UserID", "" + DataManager.Instance.UserData.userID);
        dicParam.Add("kindid", "300");
        dicParam.Add("ClubName", strClubName);
        dicParam.Add("Discription", strClubIntroduce);
        dicParam.Add("Rounds", "" + roundcount);
        dicParam.Add("PayType", "" + paydiamondfrom);
        dicParam.Add("Piao", "0");
        // ExGameRule3 carries the game code, always 2 here; ExGameRule1 and ExGameRule9 are fixed
        // at 1, and the rest are 255.
        dicParam.Add("ExGameRule1", "1");
        dicParam.Add("ExGameRule2", "" + playMethod);
        dicParam.Add("ExGameRule3", "" + gameType);
        dicParam.Add("ExGameRule4", "255");
        dicParam.Add("ExGameRule5", "255");
        dicParam.Add("ExGameRule6", "255");
        dicParam.Add("ExGameRule7", "255");
        dicParam.Add("ExGameRule8", "255");
        dicParam.Add("ExGameRule9", "1");
        dicParam.Add("ExGameRule10", "255");
        dicParam.Add("ExGameRule11", "255");
        dicParam.Add("ExGameRule12", "255");
        dicParam.Add("ExGameRule13", "255");
        dicParam.Add("ExGameRule14", "255");
        dicParam.Add("token", DataManager.Instance.UserData.token);   //access_token

        HttpManage.Instance.Get(url, dicParam, CreateClubHttpFinish);
    }

    /// <summary>
    /// On failure only an alert is shown; the form stays open.
    /// </summary>
    void CreateClubHttpFinish(bool success, string content)
    {
        Debug.LogWarning("Content:" + content);
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true, "确定", null);
        }
        else
        {
            JsonData jd = JsonMapper.ToObject(content);
            if ((int)jd["code"] == 0)
            {
                SendUtilsPlatform.SendReqClubList(300);

                if (GameObject.Find("MyClubView(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("MyClubView(Clone)"));
                if (GameObject.Find("MyClubListPanel(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("MyClubListPanel(Clone)"));
                if (GameObject.Find("ClubNumberPanel(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("ClubNumberPanel(Clone)"));
                if (GameObject.Find("ClubTableView(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("ClubTableView(Clone)"));

                // Closes the enclosing game-type form rather than this panel, so this panel is
                // destroyed along with it if it sits under that form.
                if (GameObject.Find("CreateSDRClub(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("CreateSDRClub(Clone)"));


            }
            // The server's msg is shown whatever the code.
            UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"], true, "确定", null);


        }
    }

    void OnClickEvent(GameObject btn)
    {
        if (btn.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }



    /// <summary>
    /// Reads slots 0 rounds, 1 pay type, 5 play method and 6 game code of the list stored by
    /// CreateSDRClub.SetType.
    /// </summary>
    public void SetRule(ArrayList list)
    {
        // Set before the game-code check, so the panel stays in edit mode even when the rule
        // belongs to another game.
        m_Type = 2;

        int RoundCount = (int)list[0];
        int PayType = (int)list[1];
        int playMethod = (int)list[5];
        int gameType = (int)list[6];

        if (gameType != 2)
        {
            return;
        }

        // Example: RoundCount 8 ticks GameGround[1] only; a value not in {4, 8, 255} unticks all
        // three.
        int[] roundCountList = { 4, 8, 255 };
        for (int i = 0; i < roundCountList.Length; i++)
        {
            if (roundCountList[i] == RoundCount)
            {
                GameGround[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                GameGround[i].GetComponent<UIToggle>().value = false;
            }
        }

        if (PayType == 0)
        {
            PayDiamond[0].GetComponent<UIToggle>().value = true;
            PayDiamond[1].GetComponent<UIToggle>().value = false;
        }
        else
        {
            PayDiamond[0].GetComponent<UIToggle>().value = false;
            PayDiamond[1].GetComponent<UIToggle>().value = true;
        }

        // Only sets the chosen sprite; other values leave the current sprite as it is.
        if (playMethod == 2)
        {
            PlayMethodGroup[0].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }

    }
}
