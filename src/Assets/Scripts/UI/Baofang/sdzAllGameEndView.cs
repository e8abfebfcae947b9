/*
 * Builds the SDRSDZ final results screen from the three-item list sent by BaoFangManager. It adds
 * a row for each occupied seat and tags the highest positive score as the big winner. The exit
 * button drops the game connection, reconnects to the login server and loads the Main scene. The
 * share button captures the screen and passes the file to Wechat.SharePicture after a short wait.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

public class sdzAllGameEndView : MonoBehaviour
{

    public GameObject grid;

    public GameObject btn_Share;
    public GameObject btn_Exit;

    public UILabel lb_RoomInfo;
    public UILabel lb_Time;

    string path;
    string headpath = string.Empty;

    // Use this for initialization
    void Start()
    {
        headpath = Application.persistentDataPath;
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        UIEventListener.Get(btn_Share).onClick = BtnShareOnClick;
        path = Application.persistentDataPath;
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Expects list items 0, 1 and 2 to be the command, room ID and total rounds, in that order;
    /// the header takes its room number from PlayerPrefs.
    /// </summary>
    public void SetSdzAllEnd(System.Collections.ArrayList list)
    {
        CmdBaofang.CMD_S_AllGameRoundsEnd cmd = (CmdBaofang.CMD_S_AllGameRoundsEnd)list[0];

        int roomid = (int)list[1];
        int allRound = (int)list[2];

        lb_RoomInfo.text = "房号:" + PlayerPrefs.GetString("roomid") + "   " + DateTime.Now.ToString("MM-dd HH:mm:ss");

        // The scores are copied because GetBigWinner sorts the array it is given, and the original
        // seat order is still needed below.
        long[] ScoreList = new long[cmd.lGameScore.Length];
        for (int j = 0; j < ScoreList.Length; j++)
        {
            ScoreList[j] = cmd.lGameScore[j];
        }
        long BigGreadyist = GetBigWinner(ScoreList);
        for (int i = 0; i < cmd.dwUserID.Length; i++)
        {
            // A user ID of 0 marks an empty seat, and no row is made for it.
            if (cmd.dwUserID[i] != 0)
            {
                byte[] strName = new byte[32];
                for (int n = 0; n < strName.Length; n++)
                {
                    // Names are packed as 32-byte blocks, with seat i starting at byte i × 32.
                    strName[n] = cmd.szAccounts[i * 32 + n];
                }
                string name = Utility.GetPlatfromEncodingString(strName);

                GameObject obj = Resources.Load("Prefabs/UI/BaoFang/sdzAllGameEndItem") as UnityEngine.GameObject;
                obj = NGUITools.AddChild(grid, obj as GameObject);
                bool isBigWinner = false;
                // Only a positive top score earns the tag, and every seat that ties it is tagged.
                // For example, {30, -10, -20} tags seat 0, and all zeros tag nobody.
                if (BigGreadyist > 0 && BigGreadyist == cmd.lGameScore[i])
                    isBigWinner = true;

                obj.GetComponent<sdzAllGameEndItem>().SetSdzAllEndInfo((int)cmd.dwUserID[i], name, (int)cmd.lGameScore[i],isBigWinner,i);
            }
        }
        // Rows are added at run time, so the grid is laid out again now and on its next update.
        grid.GetComponent<UIGrid>().Reposition();
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    //找出大赢家
    long GetBigWinner(long[] score)
    {
        for (int i = 0; i < score.Length; i++)
        {
            for (int j = i + 1; j < score.Length; j++)
            {
                if (score[i] < score[j])
                {
                    long temp = score[i];
                    score[i] = score[j];
                    score[j] = temp;
                }
            }

        }
        return score[0];
    }

    /// <summary>
    /// Clears the table players, closes the game-server socket and connects to the login server
    /// before loading the Main scene.
    /// </summary>
    void BtnExitOnClick(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        DataManager.Instance.GameData.TablePlayers = null;
        SocketManage.Instance.CloseSoket(SocketCode.GameServer);

        SocketManage.Instance.ConnectLoginServer();
        Application.LoadLevel("Main");
    }

    /// <summary>
    /// Deletes the old screenshot so a stale picture is not shared, then captures a new one.
    /// </summary>
    void BtnShareOnClick(GameObject btn)
    {
        DeleteCatchPicture();
        SoundManager.Instance.PlayButtonSound();
        DataManager.Instance.GameData.TablePlayers = null;
        Application.CaptureScreenshot("Screenshot.png",0);
        StartCoroutine(SharePictureToFriend());

    }

    IEnumerator SharePictureToFriend()
    {
       
        // The wait gives the screenshot time to be written before it is shared by file name.
        yield return new WaitForSeconds(1.4f);
        Wechat.SharePicture("Screenshot.png");
    }

    void DeleteCatchPicture()
    {
        string file = path + "/Screenshot.png";
        if (File.Exists(file))
        {
            File.Delete(file);
        }
    }
}
