/*
 * Drives a three-tab invite and reward window. Each tab button gives itself the selected sprite,
 * resets the other two and shows only its matching panel. Start wires the click handlers for
 * whichever buttons are assigned. It also sends one reward request to the invite web service,
 * whose reply is only logged. The exit button destroys the whole window object, panels included.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class InviteFriendGetDiaManager : MonoBehaviour {

    public GameObject btn_InviteNumber;
    public GameObject btn_GetDia;


    public GameObject btn_TaskFinishDia;

    public GameObject btn_Exit;



    public GameObject InviteNumberPanel;
    public GameObject GetDiaPanel;

    public GameObject TaskFinishPanel;

	// Use this for initialization
	void Start () {
        // Assigning onClick replaces any handler already on the listener rather than adding to it.
        if (btn_InviteNumber != null)
        {
            UIEventListener.Get(btn_InviteNumber).onClick = InviteNumberOnClickEvent;
        }

        if (btn_GetDia != null)
        {
            UIEventListener.Get(btn_GetDia).onClick = GetDiaOnClickEvent;
        
        }

        if (btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = ExitOnClickEvent;
        
        }


        if (btn_TaskFinishDia != null)
        {
            UIEventListener.Get(btn_TaskFinishDia).onClick = TaskFiinishOnClickEvent;
        }

        GetTaskFinishRewardDia();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The selected tab uses sprite btn_create-room_05 and unselected ones use btn_create-room_04.
    /// The three tab handlers apply the same rule and differ only in which button and panel they
    /// pick.
    /// </summary>
    void InviteNumberOnClickEvent(GameObject btn)
    {
        btn_InviteNumber.GetComponent<UISprite>().spriteName = "btn_create-room_05";
        btn_GetDia.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_TaskFinishDia.GetComponent<UISprite>().spriteName = "btn_create-room_04";

        InviteNumberPanel.SetActive(true);
        GetDiaPanel.SetActive(false);
        TaskFinishPanel.SetActive(false);
    }

   

    void GetDiaOnClickEvent(GameObject btn)
    {
        btn_InviteNumber.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_TaskFinishDia.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_GetDia.GetComponent<UISprite>().spriteName = "btn_create-room_05";


        InviteNumberPanel.SetActive(false);
        TaskFinishPanel.SetActive(false);
        GetDiaPanel.SetActive(true);
    
    }



    void TaskFiinishOnClickEvent(GameObject btn)
    {
         btn_InviteNumber.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_GetDia.GetComponent<UISprite>().spriteName = "btn_create-room_04";


        InviteNumberPanel.SetActive(false);
        GetDiaPanel.SetActive(false);



        btn_TaskFinishDia.GetComponent<UISprite>().spriteName = "btn_create-room_05";

        TaskFinishPanel.SetActive(true);


    }



    /// <summary>
    /// Destroying this component's gameObject removes the window it lives on, child panels with it.
    /// </summary>
    void  ExitOnClickEvent(GameObject btn)
    {
        NGUITools.Destroy(gameObject);
    
    }

    /// <summary>
    /// 绑定成功之后短信验证完成获得钻石
    /// </summary>
    void GetTaskFinishRewardDia()
    {

        // Request type 12 is sent with the current user id and token from DataManager, so that
        // user data must be filled before this window starts. The reply goes to GetDiaHttpFinish.
        string url = Define.Web_server + "/webservice/YaoQingMa.aspx";
        Dictionary<string, string> vals = new Dictionary<string, string>();

        vals.Add("type", "12");
        vals.Add("userid", DataManager.Instance.UserData.userID.ToString());

        vals.Add("FromToken", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, vals, GetDiaHttpFinish);
    
    }

    private void GetDiaHttpFinish(bool success, string content)
    { 

        // A failed request is dropped silently. Of the replies, only a JSON code of 0 is acted on,
        // and only with a log line.
        if(!success)
            return;



        JsonData json = JsonMapper.ToObject(content);


        if ((int)json["code"] == 0)
        {
            Debug.LogWarning("奖励领取成功");
        }
        else
        {
          

        }

    
    
    }


    
}
