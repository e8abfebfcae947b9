/*
 * Runs a card-cutting sequence: three placeholder cards move up to fixed positions, then one
 * sprite slides down, then Update steps that sprite through numbered frames and finally shows the
 * stored card. SetBanker must run first, because it stores the card value and the cutting chair
 * that every later step reads. The cutting chair starts the moves from its button, and the other
 * chairs start them when the start message arrives. Only the completion of move 3 chains into
 * JingCardAnim. Its completion sets isAnim and destroys the three cards, which hands control to
 * Update.
 */
using System;
using System.Collections;
using UnityEngine;

public class FanJingAnim : MonoBehaviour ,DFICommand
{
    //动画帧  
    public int frame;
    //动画帧开始值  
    public int startFrame;
    //动画帧前缀  
    public string prefix;
    //刷新间隔  
    public float deltaTime = 0.1f;
    //播放模式  
    public int type = 1;
    //当前帧  
    private int mCurFrame;
    //动画时间  
    private float mFrameTime;
    //精灵  
    public UISprite sprite;
    //是否开启动画  
    private bool isAnim = false;
    public GameObject SendCard1;
    public GameObject SendCard2;
    public GameObject SendCard3;
	public const string m_AnimaCode = "startfanjing";

	public GameObject btn_QieCard;
    //扇到的牌值
    private byte CardValue =0; 
    //扇牌玩家ID
    private int FanUser;

    private string[] m_Messages = new string[]
    {
        "Game_Event_Start_Fanjing_Anima"    //开始切牌动画
    };

    void Awake()
    {
        // Registered here and removed in OnDestroy, so the start message reaches this object only
        // while it exists.
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    void Start()
    {
        //初始化当前帧  
        mCurFrame = startFrame;

        if (btn_QieCard != null)
        {
            UIEventListener.Get(btn_QieCard).onClick = QieCardOnClickEvent;
        }
    }
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }
    void Update()
    {
        //没有开始动画直接返回  
        if (!isAnim)
        {
            return;
        }
        //动画时间累加  
        mFrameTime += Time.deltaTime;
        //动画经过帧数  
        int nowFrame = (int)(mFrameTime / deltaTime);
        //如果经过帧数大于0  
        if (nowFrame > 0)
        {
            // The test runs before showing a frame. With startFrame 1 and frame 5, sprites prefix1
            // to prefix5 are shown, and the next step ends the animation.
            if (mCurFrame > frame)
            {
                //停止动画  
                isAnim = false;
                //设置图集预制体

                sprite.gameObject.GetComponent<UISprite>().atlas = Resources.Load("Prefabs/Atlas/SDR_N_Card", typeof(UIAtlas)) as UIAtlas;
                sprite.GetComponent<Card>().Value = CardValue;

                MessageEvent.Instance.SendMessage("Game_Event_NewGold_Anim_Call_Back", CardValue);
              
                return;
            }
            //设置精灵当前帧图片  
            sprite.spriteName = prefix + mCurFrame;
            //动画时间  
            mFrameTime -= nowFrame * deltaTime;
            //设置动画帧  
            mCurFrame++;
        } 
    }

    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Game_Event_Start_Fanjing_Anima":
                {
                    // Only chairs other than the cutter react here, because the cutter's client
                    // starts the same moves from QieCardOnClickEvent.
                    if (DataManager.Instance.GameData.meChairID != FanUser)
                    {
                        CardMoveToTarget(SendCard1, 1);
                        CardMoveToTarget(SendCard2, 2);
                        CardMoveToTarget(SendCard3, 3);
                    }
                    
                }
		    break;
        }
    }

    private void QieCardOnClickEvent(GameObject btn)
    {
		SendUtilsPlatform.SendGameChat (m_AnimaCode);
        
        CardMoveToTarget(SendCard1, 1);
        CardMoveToTarget(SendCard2, 2);
        CardMoveToTarget(SendCard3, 3);
        // Hiding the button stops a second click from starting the moves again.
        btn.SetActive(false);
    }
    //弹出切牌动画按钮
    public void SetBanker(int Banker,byte Card)
    {
        // Both values are overwritten on every call. The button is shown only when the local chair
        // matches, and is not hidden otherwise.
        CardValue = Card;
        FanUser = Banker;
        if (DataManager.Instance.GameData.meChairID == FanUser)
        {
            btn_QieCard.SetActive(true);
        } 
    }

    void StartQiCardAnim()
    { 

    }

    //卡片隐藏后做卡片动画
    void CardMoveToTarget(GameObject animObject, int Index)
    {
        Vector3 Pos = Vector3.zero;
        Hashtable param = new Hashtable();

        param.Add("time", 1f);
        param.Add("islocal", true);

        // Index 1, 2 and 3 give left, centre and right at y 270. Any other index leaves the target
        // at the local origin.
        if (Index == 1)
            Pos = new Vector3(-400, 270, 0);
        if (Index == 2)
            Pos = new Vector3(0, 270, 0);
        if (Index == 3)
            Pos = new Vector3(400, 270, 0);

        param.Add("position", Pos);
        param.Add("oncomplete", "AnimCallBack");
        param.Add("oncompletetarget", this.gameObject);
        // iTween passes this Index back to AnimCallBack on this object when the one-second move
        // ends.
        param.Add("oncompleteparams", Index);
        iTween.MoveTo(animObject, param);
    }

    void AnimCallBack(int Index)
    {
        // All three moves last one second, so the end of move 3 is used to start the next stage.
        if (Index == 3)
        {
            JingCardAnim();
        }
    }


    void JingCardAnim()
    {
        sprite.gameObject.SetActive(true);
        Vector3 Pos = Vector3.zero;
        Hashtable param = new Hashtable();

        param.Add("time", 1f);
        param.Add("islocal", true);
        param.Add("position", new Vector3(0, -270, 0));
        param.Add("oncomplete", "JingCardMoveToTarget");
        param.Add("oncompletetarget", this.gameObject);

        param.Add("oncompleteparams", 1);
        iTween.MoveTo(sprite.gameObject, param);
    }

    public void StartFanCardAnim(byte card)
    { 
    
    }
    void JingCardMoveToTarget(int y)
    {
        // Setting isAnim lets Update begin stepping frames from mCurFrame, which Start set to
        // startFrame.
        isAnim = true;
        NGUITools.Destroy(SendCard1);
        NGUITools.Destroy(SendCard2);
        NGUITools.Destroy(SendCard3);
    }

    public void GetCardValue(byte card)
    {
        // Overwrites the value that Update assigns to the Card and broadcasts when the frames end.
        CardValue = card;
    }
}
