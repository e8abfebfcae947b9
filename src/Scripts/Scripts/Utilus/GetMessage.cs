/*
 * Shows a popup whose label is filled with text downloaded when the component starts, and which
 * destroys itself when the exit button is clicked. Start wires up the button, then starts the
 * download coroutine. A version-check method can instead fill the same label from a JSON reply.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System;

public class GetMessage : MonoBehaviour
{
    public GameObject btn_Exit;

    public UILabel lb_Desc;

    
    // Use this for initialization
    void Start()
    {
        if (btn_Exit != null)
        {
            // Assigning onClick replaces any earlier handler; clicking plays the sound, then
            // destroys the whole popup.
            UIEventListener.Get(btn_Exit).onClick = delegate (GameObject btn)
            {
                SoundManager.Instance.PlayButtonSound();
                NGUITools.Destroy(gameObject);
            };
        }
        StartCoroutine(LoadText());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator LoadText()
    {
        WWW www = new WWW("http://downloads.example/club/DiamondTip.txt");
        yield return www;  
  
        // On error the label keeps its current text.
        if (www.error == null)  
        {
            byte[] textbytes = www.bytes;
            
            lb_Desc.text =  Utility.GetPlatfromEncodingString(textbytes); 
        }
    }

    void CheckUpdate()
    {
        string url = Define.Web_server + "/webservice/version.aspx";

        Dictionary<string, string> paramiters = new Dictionary<string, string>();
        paramiters.Add("ChannelId", Define.ChannelID.ToString());
        paramiters.Add("version", Define.Version.ToString());
        paramiters.Add("Game", "sdr");
        HttpManage.Instance.Get(url, paramiters, (success, content) =>
        {
            try
            {
                if (success)
                {
                    Debug.Log(content);
                    JsonData cc = LitJson.JsonMapper.ToObject(content);
                    // A missing extends.group_wx key or a non-string value throws and is only
                    // logged below.
                    lb_Desc.text = (string)cc["extends"]["group_wx"];
                   
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        });

        
    }
}
