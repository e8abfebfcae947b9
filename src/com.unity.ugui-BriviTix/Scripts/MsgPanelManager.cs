/*
 * Queues system messages and shows them one at a time on the BG sprite, each for five seconds.
 * AddMsg stores text under a rising key. Update shows the next one when IsFree is set and the
 * queue is not empty: showMsg reads the entry at readNum and schedules ClearMsg through
 * Utility.Wait. ClearMsg removes that entry and sets IsFree again, so messages appear in the order
 * they were added. While BG carries the sysmail sprite, Update also steps a looping frame
 * animation on Sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsgPanelManager : MonoBehaviour
{
    public GameObject BG;
    public UISprite Sprite;

    public UILabel curMsg;
    /// <summary>
    /// Keys are handed out by msgNum and read back in the same order by readNum, so the entry on
    /// screen is always the one at readNum - 1.
    /// </summary>
    public Dictionary<int, string> listSysMsg = new Dictionary<int, string>();
    private int msgNum = 0;
    private int readNum = 0;
    public int frame;
    public string prefix;
    public int startFrame;
    private int mCurFrame = 0;
    private float mFrameTime = 0;
    private string CurrentMsg = string.Empty;

    private bool IsFree = true;

    private static MsgPanelManager _instance;
    
    public static MsgPanelManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        BG.GetComponent<UISprite>().spriteName = null;
        CurrentMsg = string.Empty;
        curMsg.text = string.Empty;
    }

    public float deltaTime = 0.1f;//速度越小播放速度越快

    void Update()
    {
        if (BG.GetComponent<UISprite>().spriteName == "main_bg_sysmail")
        {
            mFrameTime += Time.deltaTime;
            int offset = 0;

            // This counts whole elapsed steps. With deltaTime 0.1 and 0.25 s accumulated, offset
            // is 2. Only one frame is advanced, and 0.2 s is subtracted, which leaves 0.05 s.
            offset = (int)(mFrameTime / deltaTime);

            if (offset > 0)
            {
                // Frames run from 0 to frame - 1 and then wrap to startFrame. For example, with
                // frame 8 and startFrame 2 the names go prefix0 through prefix7, then repeat
                // prefix2 through prefix7.
                if (mCurFrame >= frame)
                {
                    mCurFrame = startFrame;
                }

                Sprite.spriteName = prefix + mCurFrame.ToString();

                mFrameTime -= offset * deltaTime;

                mCurFrame++;
            }
        }
        else
        {
            Sprite.GetComponent<UISprite>().spriteName = null;
        }

        if (IsFree && listSysMsg.Count > 0)
        {
            IsFree = false;
            showMsg();
        }
    }

    public void AddMsg(string msg)
    {
        listSysMsg.Add(msgNum++, msg);
    }

    void showMsg()
    {
        BG.SetActive(true);
        CurrentMsg = listSysMsg[readNum++];
        BG.GetComponent<UISprite>().spriteName = "main_bg_sysmail";
        curMsg.text = CurrentMsg;

        // IsFree stays false until ClearMsg runs, so no other message can replace this one during
        // the five seconds.
        StartCoroutine(Utility.Wait(5f, ClearMsg));
    }

    void ClearMsg()
    {
        listSysMsg.Remove(readNum - 1);
        BG.GetComponent<UISprite>().spriteName = null;
        CurrentMsg = string.Empty;
        curMsg.text = string.Empty;
        IsFree = true;

        BG.SetActive(false);
    }
}
