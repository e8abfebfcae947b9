/*
 * Builds the three-player round result panel for this card game when the game-end message arrives.
 * The owner calls SetGameEndInfo, which unpacks either the SDRSBG game-end struct or the general
 * one, fills the score and tag labels, shows the winning card and gold card, and lays the winner's
 * weaves into that chair's grid. It then reads the melds already placed on the table under the
 * OperateAreas object and draws each other chair's melds and leftover hand. Chair indexes 0 to 2
 * select the label, grid and array entries throughout, and a winner of 65535 takes the no-winner
 * branches. Results delivered through the message subscription are handed on by the start button,
 * and the share button captures and shares a screenshot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Implements DFICommand so that MessageEvent can route the names listed in m_Events to Execute.
/// </summary>
public class HuaPaiGameEndView : MonoBehaviour,DFICommand
{
    public GameObject Title;
    public GameObject btn_Start;
    public GameObject btn_Share;
    public UILabel   RoomInfo;
    public UILabel   RoomTime;
    /// <summary>
    /// Per-chair containers that receive the weave and hand-card items; every item is created by
    /// NGUITools.AddChild and then arranged by the UIGrid on the same object.
    /// </summary>
    public GameObject[]  Grid;
    /// <summary>
    /// Score, Hu, Po, WinTag, HuCard and GoldCard are all indexed directly by server chair id (0 to
    /// 2), not by seat on screen.
    /// </summary>
    public UILabel[]     Score;
    public UILabel[]     Hu;
    public UILabel[]     Po;
    public GameObject[]  WinTag;
    public GameObject[] HuCard;
    public GameObject[] GoldCard;
    /// <summary>
    /// Only element 0 is ever activated, in the no-winner case of SetUserInfo.
    /// </summary>
    public GameObject[] HuangZhuan;
    public UILabel[] UserName;
    public UILabel ui_GameRule;

    /// <summary>
    /// Filled from the game-end message: cbCardCount holds one count per chair, and cbCardData
    /// stores each chair's cards at offset 36 × chair.
    /// </summary>
    byte[] cbCardCount;
    byte[] cbCardData;
    public GameObject[] HeadImg;
    
    /// <summary>
    /// Set when the All_Rounds_Panel message has delivered the whole-match results into list, and
    /// cleared again after those results are handed to the total-results panel.
    /// </summary>
    bool isLoad = false;
    ArrayList list = new ArrayList();

    /// <summary>
    /// Row is the local chair (meChairID) and column is the chair asked about. For example,
    /// meChairID 1 and chair 0 gives 1, and meChairID 2 and chair 1 gives 1.
    /// </summary>
    static readonly int[,] PlayerNumberMap = { { 0, 2, 1 }, { 1, 0, 2 }, { 2, 1, 0 } };
    /// <summary>
    /// Melds read from the table for chairs 0, 1 and 2, keyed by the card Value of each
    /// OperateAreaCardsView, with [Kind, HuaCount] as the value; getOwerOperateCount reads their
    /// sizes.
    /// </summary>
    Dictionary<int, List<int>> User1   = new Dictionary<int, List<int>>();
    Dictionary<int, List<int>> User2   = new Dictionary<int, List<int>>();
    Dictionary<int, List<int>> User3   = new Dictionary<int, List<int>>();

    CmdHuapai.CMD_S_GameEnd cmd;
    string path;
    /// <summary>
    /// Registers before any Start runs, so an All_Rounds_Panel message sent right after
    /// instantiation still reaches Execute; m_Events is a field initializer and is already set by
    /// then.
    /// </summary>
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }

    void Start()
    {
        if (btn_Start != null)
        {
            // Unity defers Destroy until the end of the frame, so the lines after
            // NGUITools.Destroy still run within this handler.
            UIEventListener.Get(btn_Start).onClick = delegate(GameObject go) {
                // For UserStatu 0 or 1 the panel is replaced by the total-results prefab, which
                // receives whatever list holds at that moment; any other status marks the game end
                // as handled and sends the ready message instead.
                if (Global.UserStatu == 0 || Global.UserStatu == 1)
                {
                    NGUITools.Destroy(this.gameObject);
                    GameObject obj = UIManage.Instance.ShowPrefabs("Prefabs/UI/Game/AllGameRoundEndPrefabs", null);
                    allGameEndManager managerScript    = obj.GetComponent<allGameEndManager>();
                    managerScript.SetInfo(list);
                    //重置 以防多次加载战绩界面
                    isLoad = false;
                }
                else
                {
                    DataManager.Instance.isHaveGameEnd = false;
                    SoundManager.Instance.PlayButtonSound();
                    MessageEvent.Instance.SendMessage("Game_Event_Game_Ready", true);  //发送准备
                    NGUITools.Destroy(this.gameObject);
                }
            };
        }

        if (btn_Share != null)
        {
            UIEventListener.Get(btn_Share).onClick = ShareOnClickEvent;
        }

        // Shows the local device time at the moment the panel starts, not a time sent by the
        // server.
        RoomTime.GetComponent<UILabel>().text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        // The FangPaoType checks and the m_HPBaoChong check are independent, so the same label can
        // be appended twice when both match OneLoser.
        string rule = " 底分" + GameInfoPanelManager.Instance.BaseSore;
        if (GameInfoPanelManager.Instance.FangPaoType == (uint)CmdBaofang.FangPaoType.FangPaoType_OneLoser) rule += " 包铳";
        if (GameInfoPanelManager.Instance.FangPaoType == (uint)CmdBaofang.FangPaoType.FangPaoType_OneAndTwoLoser) rule += " 半边铳";
        if (GameInfoPanelManager.Instance.FangPaoType == (uint)CmdBaofang.FangPaoType.FangPaoType_TwoLoser) rule += " 陪铳";
        if (GameInfoPanelManager.Instance.m_HPBaoChong == (uint)CmdBaofang.FangPaoType.FangPaoType_OneLoser) rule += " 包铳 ";
        if (GameInfoPanelManager.Instance.m_YiKanJing == 1 ) rule += " 不加精 ";
        if (GameInfoPanelManager.Instance.m_YiKanJing == 2) rule += " 加一坎精 ";
        if (GameInfoPanelManager.Instance.m_YiKanJing == 3) rule += " 加两底花 ";
        // SDRSBG shows only the base rule text. Other types prefix a score-type label, where the
        // last matching ScoreType wins, followed by the GanTa and ZhuJingJianBan labels.
        if(Global.CurGameType == GameType.SDRSBG)
        {
            ui_GameRule.text = rule;
        }
        else
        {
            string str = string.Empty;
            if(GameInfoPanelManager.Instance.ScoreType == (int)CmdBaofang.ScoreType.ScoreType_Hu)	//胡计分
                str = " 胡计分 ";
            if(GameInfoPanelManager.Instance.ScoreType == (int)CmdBaofang.ScoreType.ScoreType_Po)	//坡计分
                str = " 坡计分 ";
            if (GameInfoPanelManager.Instance.ScoreType == (int)CmdBaofang.ScoreType.ScoreType_Geng)	//根计分
                str = " 根计分 ";
            //游戏赶踏规则
            if(GameInfoPanelManager.Instance.GanTa == 1)
            {
                str += " 赶踏胡 "; 
            }
            if(GameInfoPanelManager.Instance.GanTa == 2)
            {
                str += " 赶踏不胡 "; 
            }
            if(GameInfoPanelManager.Instance.ZhuJingJianBan == 2)
            {
                str += " 桌面精不算主精 "; 
            }
            ui_GameRule.text = str + " " + rule;
        }
        
        // Kept for DeleteCatchPicture, which looks for the previous screenshot in this folder.
        path = UnityEngine.Application.persistentDataPath;
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }
    /// <summary>
    /// Subscription list used by both Awake and OnDestroy, so any name added here is registered and
    /// removed as a pair.
    /// </summary>
    string[] m_Events = new string[]
    { "All_Rounds_Panel"
    };
    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "All_Rounds_Panel":
                {
                    // Replaces any earlier results; the start button passes this list on as it
                    // stands.
                    list = (ArrayList)msg.Body;
                    isLoad = true;      
                }
                break;
        }
    }

    /// <summary>
    /// Must be called after Start has run if the rule and time labels are to be set. objMsg has to
    /// match Global.CurGameType (CmdHuapaiSBG.CMD_S_GameEnd for SDRSBG, CmdHuapai.CMD_S_GameEnd
    /// otherwise), or the cast throws, and players must hold at least three entries.
    /// </summary>
    public void SetGameEndInfo(object objMsg, uint roomID, TablePlayer[] players)
    {
        // Round numbers come from PlayerPrefs keys "Cur_Round" and "All_Round". When they are
        // equal, for example 8 / 8, the start button's label changes to show the total results
        // instead.
        RoomInfo.text = "房号：" + roomID + " 局数：" + PlayerPrefs.GetInt("Cur_Round") + " / " + PlayerPrefs.GetInt("All_Round");
        if (PlayerPrefs.GetInt("Cur_Round") == PlayerPrefs.GetInt("All_Round"))
        {
            //大局结束
            btn_Start.transform.FindChild("Label").GetComponent<UILabel>().text = "查看总成绩";
        }

        byte lHuCard;
        byte GoldCard;
        long lHuPoint;
        ushort Winner;
        ushort Provider;
        long[] lGameScore;
        byte ChiHuKind;
        byte[] cbLZReplace = null;

        byte[] cbHuaCount = null;

        CmdHuapai.CMD_S_GameEnd cmd = null;
        CmdHuapaiSBG.CMD_S_GameEnd cmdSBG = null;

        // Both branches copy the same fields into locals so the steps below are shared; only the
        // SBG struct supplies cbLZReplace, which is later passed to SortSBGWinnerHandCard.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            cmdSBG = (CmdHuapaiSBG.CMD_S_GameEnd)objMsg;

            lHuCard = cmdSBG.cbChiHuCard;
            Debug.LogWarning("SBG:ChiHuCard:" + cmdSBG.cbChiHuCard);
            GoldCard = cmdSBG.bGoldCard;
            lHuPoint = cmdSBG.lHuPoint;
            Winner = cmdSBG.wWinner;
            Provider = cmdSBG.wProvideUser;
            lGameScore = cmdSBG.lGameScore;

            cbCardCount = cmdSBG.cbCardCount;
            cbCardData = cmdSBG.cbCardData;

            cbLZReplace = cmdSBG.HuCardItem.cbLZReplace;
            cbHuaCount = cmdSBG.HuCardItem.cbHuaCardCount;

            //自摸时这个字段没有值
            ChiHuKind = Provider == Winner ? (byte)255 : cmdSBG.cbChiHuCard;
        }
        else
        {
            cmd = (CmdHuapai.CMD_S_GameEnd)objMsg;

            lHuCard = cmd.cbChiHuCard;
            GoldCard = cmd.bGoldCard;
            lHuPoint = cmd.lHuPoint;
            Winner = cmd.wWinner;
            Provider = cmd.wProvideUser;
            lGameScore = cmd.lGameScore;
            cbCardCount = cmd.cbCardCount;
            cbCardData = cmd.cbCardData;
            
            //自摸时这个字段没有值
            ChiHuKind = Provider == Winner ? (byte)255 : cmd.cbChiHuCard;
        }

        // Order matters here: the winner's grid is filled before FindUserOperateCard adds the
        // other chairs, and FindUserOperateCard skips the winner's chair whenever there is a
        // winner.
        SetUserInfo(lGameScore, Winner, Provider, lHuPoint);
        SetHuCard(lHuCard, GoldCard, Winner);
        byte[] collectCards = null;
        // Copies the winner's cards out of the flat array. With Winner 2 and cbCardCount[2] = 10,
        // it reads cbCardData[72] through cbCardData[81].
        if (Winner != 65535)
        {
            collectCards = new byte[cbCardCount[Winner]];
            for (int i = 0; i < cbCardCount[Winner]; i++)
            {
                collectCards[i] = cbCardData[36 * Winner + i];
            }
        }

        if (Global.CurGameType == GameType.SDRSBG && Winner != 65535)
        {
            SortSBGWinnerHandCard(cmdSBG.HuCardItem, ChiHuKind, Winner, collectCards, cbLZReplace);
        }
        else if (Global.CurGameType != GameType.SDRSBG && Winner != 65535)
        {
            SortWinnerHandCard(cmd.HuCardItem, ChiHuKind, Winner, collectCards, null);
        }
       
        FindUserOperateCard(Winner, Provider, cbCardCount, cbCardData);

        // Names and head images are set by list position 0 to 2 on players, while every other
        // field is indexed by chair id, so players is expected in chair order.
        for(int i = 0; i < 3; i++)
        {
            UserName[i].text = players[i].Nickname;
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(players[i].UserID,HeadImg[i]));
        }
    }

    /// <summary>
    /// Fills labels by chair. The Po figure is 0 when HuCount is 0, and otherwise 1 + (HuCount −
    /// 17) / 5 with integer division: 17 gives 1, 27 gives 3, and 10 gives 1 + (−7 / 5) = 1 − 1 =
    /// 0, because C# truncates toward zero.
    /// </summary>
    void SetUserInfo(long[] score,ushort Winner,ushort Provider,long HuCount)
    {
        // A winner with a different provider means a discarded win. The provider's WinTag is shown
        // too, but its sprite is switched to gameend_pao_tag, and the third chair gets only its
        // score.
        if(Winner != Provider && Winner != 65535 )
        {
            Score[Winner].text = "分数：" + score[Winner];
            Hu[Winner].text    = "胡数：" + HuCount.ToString();
            Po[Winner].text    = "坡数："+ ((HuCount == 0L) ? 0 : (1 + ( (HuCount - 17) / 5 ) )).ToString();
            WinTag[Winner].SetActive(true);

            Score[Provider].text = "分数：" + score[Provider];
            WinTag[Provider].SetActive(true);
            WinTag[Provider].GetComponent<UISprite>().spriteName = "gameend_pao_tag";
         
            for (int i = 0; i < 3; i++)
            {
                if (i != Winner && i != Provider)
                {
                    Score[i].text = "分数：" + score[i];
                }
            }
        }
        else if(Winner == Provider && Winner != 65535)
        {
            Score[Winner].text = "分数：" + score[Winner];
            Hu[Winner].text = "胡数：" + HuCount.ToString();
            Po[Winner].text = "坡数："+ ((HuCount == 0L) ? 0 : (1 + ((HuCount - 17) / 5))).ToString();
            WinTag[Winner].SetActive(true);

            for (int i = 0; i < 3; i++)
            {
                if (i == Winner) continue;
                Score[i].text = "分数：" + score[i];
            }
        }
        else if(Winner == 65535)
        {   
            for(int i = 0;i < 3; i++)
            {
                Score[i].text = "分数：0";
            }
            HuangZhuan[0].SetActive(true);
        }
        
       Title.transform.FindChild("Label").GetComponent<UILabel>().text = PlayerPrefs.GetString("GameName");
    }

    /// <summary>
    /// A non-zero lHuCard is shown under HuCard[Winner] before the no-winner return below, so it
    /// has to be 0 when Winner is 65535, or the array index is out of range.
    /// </summary>
    void SetHuCard(byte lHuCard,byte lGoldCard, ushort Winner)
    {
        if (lHuCard != 0)
        {
            HuCard[Winner].SetActive(true);
            HuCard[Winner].transform.FindChild("HuCard").GetComponent<Card>().Value = lHuCard;
            HuCard[Winner].transform.FindChild("Tip").GetComponent<UILabel>().text = "胡牌";
        }

        if (Winner == 65535) return;

        // 255 shows the tip label alone with the card image hidden, any other non-zero value shows
        // the card itself, and 0 leaves GoldCard hidden.
        if (lGoldCard == 255)
        {
            GoldCard[Winner].SetActive(true);
            GoldCard[Winner].transform.FindChild("Tip").GetComponent<UILabel>().text = "无主精";
            GoldCard[Winner].transform.FindChild("GoldCard").gameObject.SetActive(false);
        }
        else if (lGoldCard != 0)
        {
            GoldCard[Winner].SetActive(true);
            GoldCard[Winner].transform.FindChild("Tip").GetComponent<UILabel>().text = "主精";
            GoldCard[Winner].transform.FindChild("GoldCard").GetComponent<Card>().Value = lGoldCard;
        }
    }

	/// <summary>
	/// Lays out the winner's weaves. First come the OperateCount weaves already melded on the
	/// table, then a spacer, then the concealed weaves grouped by kind, then the cbYaKou group.
	/// HuCardData, isSendCard and the incoming cbLZReplace (always null from SetGameEndInfo) are
	/// used only as the shown lines use them.
	/// </summary>
	private void SortWinnerHandCard(CmdHuapai.CMD_HuCardItem HuCardItem, byte HuCardData, ushort winner, byte[] carddata, byte[] cbLZReplace = null, bool isSendCard = false)
    {
        Dictionary <int,int> HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount(carddata);
        // Sums cbHuaCardCount per centre card across all weaves, skipping slots whose centre card
        // is 255; two weaves with centre 5 and counts 1 and 2 give temp[5] = 3. The melded weaves
        // are drawn from this map.
        Dictionary <int,int> temp = new Dictionary<int,int>();
        for(int i = 0; i < HuCardItem.cbCenterCard.Length; i++)
        {
            if(HuCardItem.cbCenterCard[i] != 255)
            {
                if(temp.ContainsKey(HuCardItem.cbCenterCard[i]))
                {
                    temp[HuCardItem.cbCenterCard[i]] += HuCardItem.cbHuaCardCount[i];
                }
                else
                {
                    temp.Add(HuCardItem.cbCenterCard[i],HuCardItem.cbHuaCardCount[i]);
                }
            }
        }
        // The meld count comes from GameTableView for the winner's chair, and the first
        // OperateCount entries of cbWeaveKind are taken to be those melds.
        int OperateCount = GameTableView.FindUserOperateCardCount(winner);
        for (int i = 0; i < OperateCount; i++)
        {
            GameObject TempObject = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
            TempObject = NGUITools.AddChild(Grid[winner], TempObject);
            TempObject.transform.localScale = new Vector3(2, 2, 1);
            byte[] cbLZReplace1 = null;
            TempObject.GetComponent<HuWareaItemView>().Set(HuCardItem.cbWeaveKind[i], HuCardItem.cbCenterCard[i],ref temp,ref cbLZReplace1);
        }


        // The spacer object is added only when melds exist, so it separates melded weaves from
        // concealed ones in the grid.
        if (OperateCount != 0)
        {
            GameObject tmpCard = Resources.Load("Prefabs/UI/Game/EmptyObject") as GameObject;
            tmpCard = NGUITools.AddChild(Grid[winner], tmpCard);
        }



        // Indexes at or after OperateCount are collected in kind order WU_CANG, SI_CANG, DUI, then
        // QI_TA, so concealed weaves are drawn in that order rather than in array order. Weaves of
        // any other kind are never drawn.
        List<int> wu_sigang = new List<int>();
        int j = 0;
        for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
        {
            if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_WU_CANG)
            {
                wu_sigang.Add(j);
            }
        }
        for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
        {
            if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_SI_CANG)
            {
                wu_sigang.Add(j);
            }
        }
        for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
        {
            if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_DUI)
            {
                wu_sigang.Add(j);
            }
        }
        for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
        {
            if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_QI_TA)
            {
                wu_sigang.Add(j);
            }
        }
		// Upper bound for the drawing loop below. For SDRSDZ it is 1, so one concealed weave is
		// drawn only when OperateCount is 0 and none otherwise; for other types every collected
		// index can be reached.
		var LIToWuCang = 0;
		if(Global.CurGameType == GameType.SDRSDZ)
		{
			LIToWuCang = 1;
		}
		else
		{
			LIToWuCang = HuCardItem.cbWeaveKind.Length;
		}
        for (j = OperateCount; j < LIToWuCang; j++)
        {
            // Position j − OperateCount walks wu_sigang from its start. Entries whose centre card
            // is 255 are skipped, and the loop ends once wu_sigang runs out.
            if (wu_sigang.Count > (j - OperateCount) && HuCardItem.cbCenterCard[wu_sigang[j - OperateCount]] != 255)
            {
                GameObject tempSpecialWeave = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
                tempSpecialWeave = NGUITools.AddChild(Grid[winner], tempSpecialWeave);
                tempSpecialWeave.transform.localScale = new Vector3(2, 2, 1);
                // Each concealed weave receives the same HuaCardCount map, built from the winner's
                // hand, and the same cbLZReplace by ref, so whatever one call leaves in them is
                // what the next call sees.
                tempSpecialWeave.GetComponent<HuWareaItemView>().Set(HuCardItem.cbWeaveKind[wu_sigang[j - OperateCount]],
                                                                                HuCardItem.cbCenterCard[wu_sigang[j - OperateCount]], ref HuaCardCount, ref cbLZReplace);                
            }
        }

        GameObject yaKou = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
        yaKou = NGUITools.AddChild(Grid[winner], yaKou);
        yaKou.transform.localScale = new Vector3(2, 2, 1);
        yaKou.GetComponent<HuWareaItemView>().SetYaKou(HuCardItem.cbYaKou, ref HuaCardCount);

        // Repositioning once after all children are added arranges the whole row in insertion
        // order.
        Grid[winner].GetComponent<UIGrid>().repositionNow = true;
        Grid[winner].GetComponent<UIGrid>().Reposition();

    }

	/// <summary>
	/// Same layout as SortWinnerHandCard, with two differences: there is no SDRSDZ limit, and
	/// before drawing cbYaKou the wildcard replacements in cbLZReplace are applied to it.
	/// cbLZReplace must hold at least two entries, because the log line reads [0] and [1] directly.
	/// </summary>
	private void SortSBGWinnerHandCard(CmdHuapaiSBG.CMD_HuCardItem HuCardItem, byte HuCardData, ushort winner, byte[] cardData, byte[] cbLZReplace = null, bool isSendCard = false)
	{
        Dictionary<int, int> HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount(cardData);
        Debug.LogWarning("---LZ1:" + cbLZReplace[0] + ",LZ2:" + cbLZReplace[1]);
		Dictionary <int,int> temp = new Dictionary<int,int>();
		for(int i = 0; i < HuCardItem.cbCenterCard.Length; i++)
		{
			if(HuCardItem.cbCenterCard[i] != 255)
			{
				if(temp.ContainsKey(HuCardItem.cbCenterCard[i]))
				{
					temp[HuCardItem.cbCenterCard[i]] += HuCardItem.cbHuaCardCount[i];
				}
				else
				{
					temp.Add(HuCardItem.cbCenterCard[i],HuCardItem.cbHuaCardCount[i]);
				}
			}
		}
		int OperateCount = GameTableView.FindUserOperateCardCount(winner);
		for (int i = 0; i < OperateCount; i++)
		{
			GameObject TempObject = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
			TempObject = NGUITools.AddChild(Grid[winner], TempObject);
			TempObject.transform.localScale = new Vector3(2, 2, 1);
			byte[] cbLZReplace1 = null;
			TempObject.GetComponent<HuWareaItemView>().Set(HuCardItem.cbWeaveKind[i], HuCardItem.cbCenterCard[i],ref temp,ref cbLZReplace1);
		}

		if (OperateCount != 0)
		{
			GameObject tmpCard = Resources.Load("Prefabs/UI/Game/EmptyObject") as GameObject;
			tmpCard = NGUITools.AddChild(Grid[winner], tmpCard);
		}

		List<int> wu_sigang = new List<int>();
		int j = 0;
		for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
		{
			if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_WU_CANG)
			{
				wu_sigang.Add(j);
			}
		}
		for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
		{
			if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_SI_CANG)
			{
				wu_sigang.Add(j);
			}
		}
		for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
		{
			if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_DUI)
			{
				wu_sigang.Add(j);
			}
		}
		for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
		{
			if (HuCardItem.cbWeaveKind[j] == GameLogic.WIK_QI_TA)
			{
				wu_sigang.Add(j);
			}
		}
		// Here the bound is always the full weave count, so every concealed weave collected above
		// can be drawn.
		for (j = OperateCount; j < HuCardItem.cbWeaveKind.Length; j++)
		{
				if (wu_sigang.Count > (j - OperateCount) && HuCardItem.cbCenterCard[wu_sigang[j - OperateCount]] != 255)
				{
					GameObject tempSpecialWeave = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
					tempSpecialWeave = NGUITools.AddChild(Grid[winner], tempSpecialWeave);
					tempSpecialWeave.transform.localScale = new Vector3(2, 2, 1);
					tempSpecialWeave.GetComponent<HuWareaItemView>().Set(HuCardItem.cbWeaveKind[wu_sigang[j - OperateCount]],
																									HuCardItem.cbCenterCard[wu_sigang[j - OperateCount]], ref HuaCardCount, ref cbLZReplace);
				}
		}

		GameObject yaKou = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
		yaKou = NGUITools.AddChild(Grid[winner], yaKou);
		yaKou.transform.localScale = new Vector3(2, 2, 1);
        // Each cbYaKou byte is checked against the two cbLZReplace slots. On the first match whose
        // card is not a hua card, that slot is set to 255 so it cannot match again, and the byte
        // is rewritten to 22. The rewrite changes HuCardItem.cbYaKou in the message itself.
        for (int i = 0; i < HuCardItem.cbYaKou.Length; i++)
        {
            byte lzByte = HuCardItem.cbYaKou[i];
            if (lzByte >= 0)
            {
                for (int j1 = 0; j1 < 2; j1++)
                {
                    if (cbLZReplace != null && cbLZReplace[j1] == lzByte && !GameLogic.IsHuaCard(GameLogic.SwitchIndex2Value(lzByte)))
                    {
                        cbLZReplace[j1] = 255;
                        HuCardItem.cbYaKou[i] = 22;
                        break;
                    }
                }
            }
        }
       
        yaKou.GetComponent<HuWareaItemView>().SetYaKou(HuCardItem.cbYaKou, ref HuaCardCount);

		Grid[winner].GetComponent<UIGrid>().repositionNow = true;
		Grid[winner].GetComponent<UIGrid>().Reposition();

	}

    /// <summary>
    /// Reads the melds shown on the table for all three chairs into User1/2/3, then draws melds and
    /// leftover hand for each chair that did not win, or for all three when Winner is 65535.
    /// </summary>
    void FindUserOperateCard(int Winner,int Provider,byte[] CardCount, byte[] CardData)
    {
        // GameLogic.GetPlayerNum turns a chair id into the child index under OperateAreas, so each
        // User dictionary ends up holding the melds of that chair rather than of that screen
        // position.
        int Playeridx1 = GameLogic.GetPlayerNum(0);
        GameObject OperateAreas1 = GameObject.Find("OperateAreas").transform.GetChild(Playeridx1).gameObject;
        int Playeridx2 = GameLogic.GetPlayerNum(1);
        GameObject OperateAreas2 = GameObject.Find("OperateAreas").transform.GetChild(Playeridx2).gameObject;
        int Playeridx3 = GameLogic.GetPlayerNum(2);
        GameObject OperateAreas3 = GameObject.Find("OperateAreas").transform.GetChild(Playeridx3).gameObject;

        //在下家OperateAreas子物体下查找OperateAreaCardsView脚本         chair0
        for (int i = 0; i < OperateAreas1.transform.childCount;i++ )
        {
            GameObject temObject = OperateAreas1.transform.GetChild(i).gameObject;
            int Kind = temObject.GetComponent<OperateAreaCardsView>().Kind;
            int Value = temObject.GetComponent<OperateAreaCardsView>().Value;
            int cbHuaCount = temObject.GetComponent<OperateAreaCardsView>().HuaCount;
            List<int> KindInfo = new List<int>();
            KindInfo.Add(Kind);
            KindInfo.Add(cbHuaCount);
            // Dictionary.Add throws ArgumentException if two meld views in the same area report
            // the same Value.
            User1.Add(Value, KindInfo);
        }

        //在对家OperateAreas子物体下查找OperateAreaCardsView脚本		chair1
        for (int i = 0; i < OperateAreas2.transform.childCount; i++)
        {
            GameObject temObject = OperateAreas2.transform.GetChild(i).gameObject;
            int Kind = temObject.GetComponent<OperateAreaCardsView>().Kind;
            int Value = temObject.GetComponent<OperateAreaCardsView>().Value;
            int cbHuaCount = temObject.GetComponent<OperateAreaCardsView>().HuaCount;
            List<int> KindInfo = new List<int>();
            KindInfo.Add(Kind);
            KindInfo.Add(cbHuaCount);
            User2.Add(Value, KindInfo);
        }

        //在上家OperateAreas子物体下查找OperateAreaCardsView脚本		chair2
        for (int i = 0; i < OperateAreas3.transform.childCount; i++)
        {
            GameObject temObject = OperateAreas3.transform.GetChild(i).gameObject;
            int Kind = temObject.GetComponent<OperateAreaCardsView>().Kind;
            int Value = temObject.GetComponent<OperateAreaCardsView>().Value;
            int cbHuaCount = temObject.GetComponent<OperateAreaCardsView>().HuaCount;
            List<int> KindInfo = new List<int>();
            KindInfo.Add(Kind);
            KindInfo.Add(cbHuaCount);
            User3.Add(Value, KindInfo);
        }


        // A chair's hand comes from CardData at offset 36 × chair and takes CardCount[chair]
        // bytes. Melds are added to the grid before the hand, so they appear first.
        if (Winner != 65535 )
        {
            for (int i = 0; i < 3;i++)
            {
                if (i == 0  && i !=  Winner)
                {
                    AddOperate(User1, Grid[0]);
                    int Len = CardCount[0];
                    byte[] CardData1 = new byte[Len];
                    for (int j = 0; j < Len; j++)
                    {
                        CardData1[j] = CardData[0 + j];
                    }
                   
                    SortNoWinerUserHandCard(CardData1, Grid[0]);
                    GameLogic.ShowCardInfo("椅子号为0的下发手牌", CardData1);	
                }
                if (i == 1 && i != Winner)
                {
                    AddOperate(User2, Grid[1]);
                    int Len = CardCount[1];
                    byte[] CardData2 = new byte[Len];

                    for (int j = 0; j < Len; j++)
                    {
                        CardData2[j] = CardData[36 + j];
                    }
                    SortNoWinerUserHandCard(CardData2, Grid[1]);
                    GameLogic.ShowCardInfo("椅子号为1的下发手牌", CardData2);
                }
                if (i == 2 && i != Winner)
                {
                    AddOperate(User3, Grid[2]);
                    int Len = CardCount[2];
                    byte[] CardData3 = new byte[Len];
                    for (int j = 0; j < Len; j++)
                    {
                        CardData3[j] = CardData[72 + j];
                    }
					
                    GameLogic.ShowCardInfo("椅子号为2的下发手牌", CardData3);	
                    SortNoWinerUserHandCard(CardData3, Grid[2]);
                }
				
            }            
        }            
        else
        {
            // Same steps as above for every chair, because no one won and no grid has been filled
            // by SortWinnerHandCard.
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    AddOperate(User1, Grid[0]);
                    int Len = CardCount[0];
                    byte[] CardData1 = new byte[Len];
                    for (int j = 0; j < Len; j++)
                    {
                        CardData1[j] = CardData[0 + j];
                    }
                    SortNoWinerUserHandCard(CardData1, Grid[0]);
                } 
                if (i == 1)
                {
                    AddOperate(User2, Grid[1]);
                    int Len = CardCount[1];
                    byte[] CardData2 = new byte[Len];
                    for (int j = 0; j < Len; j++)
                    {
                        CardData2[j] = CardData[36 + j];
                    }
                     
                    SortNoWinerUserHandCard(CardData2, Grid[1]);
                }
                if (i == 2)
                {
                    AddOperate(User3, Grid[2]);
                    int Len = CardCount[2];
                    byte[] CardData3 = new byte[Len];
                    for (int j = 0; j < Len; j++)
                    {
                        CardData3[j] = CardData[72 + j];
                    }

                    
                    SortNoWinerUserHandCard(CardData3, Grid[2]);
                }
                
            }

        }

    }

    /// <summary>
    /// Draws one weave item per meld in OperateList. Each call starts from a fresh HuaCardCount
    /// map, and the meld's recorded HuaCount is written under its card index before Set is called.
    /// </summary>
    void AddOperate(Dictionary<int, List<int>> OperateList, GameObject Parent)
    {
        Dictionary<int, int> HuaCardCount = DataManager.Instance.GameData.GetHuaCardCount(null);
        byte[] cbLZReplace = null;
        List<int> GetAll = new List<int>(OperateList.Keys);
        Debug.LogWarning("------name:" + Parent.name + ",count:" + GetAll.Count);
        for (int j = 0; j < GetAll.Count;j++ )
        {
            GameObject TempObject = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
            TempObject = NGUITools.AddChild(Parent, TempObject);
            TempObject.transform.localScale = new Vector3(2, 2, 1);
			Debug.LogWarning("code:" + GetAll[j] + ",value:" + OperateList[GetAll[j]]);
            List<int> LiVal = new List<int>();

            LiVal = OperateList[GetAll[j]];

            int Kind = LiVal[0];

            int HuaCount = LiVal[1];

            // Keys are card values, while Set and the hua map work with indexes, hence the
            // conversion; an existing entry for that index is overwritten rather than added to.
            byte Value = GameLogic.SwitchValue2Index((byte)GetAll[j]);

            if (HuaCardCount.ContainsKey(Value))
            {
                HuaCardCount[Value] = HuaCount;
            }
            else
            {
                HuaCardCount.Add(Value, HuaCount);
            }

            TempObject.GetComponent<HuWareaItemView>().Set(Kind, Value, ref HuaCardCount, ref cbLZReplace);
            // Repositions after every item rather than once at the end; the final layout is the
            // same, because the grid orders its children.
            Parent.GetComponent<UIGrid>().repositionNow = true;
            Parent.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Looks up PlayerNumberMap for the local chair; the shown code never calls it.
    /// </summary>
    int GetPlayerNumber(int Chair)
    {
        return PlayerNumberMap[DataManager.Instance.GameData.meChairID, Chair];
    }

    /// <summary>
    /// Steps run in this order: remove the old file, clear TablePlayers, request the capture, then
    /// start the coroutine that shares it. The capture is requested with the same file name that
    /// DeleteCatchPicture removes and SharePictureToFriend sends.
    /// </summary>
    void ShareOnClickEvent(GameObject btn)
    {
        //删除上次截图
        DeleteCatchPicture(); 

        SoundManager.Instance.PlayButtonSound();
 
        //清除 界面中所有玩家信息，因为继续游戏需要设置为空，以免游戏开始时就弹出界面
        DataManager.Instance.GameData.TablePlayers = null;
   
        Application.CaptureScreenshot("Screenshot.png",0);
        StartCoroutine(SharePictureToFriend());
       
    }

    /// <summary>
    /// 删除截屏文件
    /// </summary>
    void DeleteCatchPicture()
    {
        // Deleting only when the file exists means the first share, with no earlier file, does not
        // throw.
        string file = path + "/Screenshot.png";
        if (File.Exists(file))
            File.Delete(file);
    }

    IEnumerator SharePictureToFriend()
    {
        //等待1.4秒是为了让屏幕的动态布局全部显示完后在截屏
        yield return new WaitForSeconds(1.4f);
        // Shares by file name alone; the 1.4 s wait above also allows time for the capture
        // requested in ShareOnClickEvent to be written.
        Wechat.SharePicture("Screenshot.png");
    }


    /// <summary>
    /// 整理无胡牌的玩家手牌,展示方式：刻子>坎>一色>顺子>单牌
    /// </summary>
    /// <param name="cards"></param>
    /// <param name="Parent"></param>
    void SortNoWinerUserHandCard(byte[] cards,GameObject Parent)
    {
        Dictionary<byte, List<byte>> cardlist = new Dictionary<byte, List<byte>>();

        //归类，转换后的索引值一样归为一类，但列表不会按大小排序
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i] == 0) continue;

            byte Index = GameLogic.SwitchValue2Index(cards[i]);

            if (cardlist.ContainsKey(Index))
            {
                cardlist[Index].Add(cards[i]);
            }
            else
            {
                cardlist.Add(Index, new List<byte>() { cards[i] });
            }
        }

        //挑出刻子
        Dictionary<byte, List<byte>> cardlist_Sort = new Dictionary<byte, List<byte>>();
        List<byte> LiIndex0 = new List<byte>(cardlist.Keys);
        // Any index holding three or more cards is drawn at once as its own group and removed. The
        // keys are copied to LiIndex0 first, so removing from cardlist does not disturb the loop.
        for (int i = 0; i < LiIndex0.Count; i++)
        {
            byte Index = LiIndex0[i];
            if (cardlist[Index].Count >= 3)    //找到类型胡牌
            {
                List<byte> temp = cardlist[Index];
                byte[] cards_ = temp.ToArray();
                Add(cards_, Parent);

				cardlist.Remove(Index); //赋值后移除数据

            }
        }
        //挑出坎一色      

        //万：12,13,14
        //筒：18,19,20
        //条：10,11, 2,16,17
        //风牌　7,8,21
        //箭牌　6,9,15

        byte[,] Temp = new byte[6,3] { {12,13,14},{18,19,20},{10,11,0},{2,16,17},{7,8,21},{6,9,15}};//坎一色
        // A triple is taken only when all three indexes in its row are still present in cardlist.
        // Since each present index holds at least one card, Num is then at least 3.
        for (int i = 0; i < 6; i++)
        {
            if (cardlist.ContainsKey(Temp[i,0]) && cardlist.ContainsKey(Temp[i, 1]) && cardlist.ContainsKey(Temp[i, 2]))
            {
                int Num = cardlist[Temp[i, 0]].Count + cardlist[Temp[i, 1]].Count + cardlist[Temp[i, 2]].Count;

                if (Num >= 3)    //表示和牌
                {
                    List<byte> List0 = (cardlist[Temp[i, 0]]);
                    List<byte> List1 = (cardlist[Temp[i, 1]]);
                    List<byte> List2 = (cardlist[Temp[i, 2]]);

                    List<byte> temp = new List<byte>();
                    //把 三个列表添加到一个两个中在 转化为数组，发送出去
                    for (int j = 0; j < List0.Count; j++)
                    {
                        temp.Add(List0[j]);
                    }
                    for (int j = 0; j < List1.Count; j++)
                    {
                        temp.Add(List1[j]);
                    }
                    for (int j = 0; j < List2.Count; j++)
                    {
                        temp.Add(List2[j]);
                    }

                    byte[] cards_ = null;
                    // Up to 5 merged cards are drawn as one group. From 6 upward the first 4 form
                    // one group and the rest a second, so 7 cards become 4 and 3.
                    if (temp.Count < 6)
                    {
                        cards_ = temp.ToArray();
                        AddZuHeCard(cards_, Parent);
                    }
                    else
                    {
                        byte[] tem = temp.ToArray();
                        byte[] tem1 = new byte[4];
                        Array.Copy(tem, 0, tem1, 0, 4);
                        AddZuHeCard(tem1, Parent);
                        byte[] tem2 = new byte[temp.Count - 4];
                        Array.Copy(tem, 4, tem2, 0, temp.Count - 4);
                        AddZuHeCard(tem2, Parent);
                    }
                    //remove掉相应的类型
                    cardlist.Remove(Temp[i, 0]);
                    cardlist.Remove(Temp[i, 1]);
                    cardlist.Remove(Temp[i, 2]);
                }
            }
        }


        // Whatever is left after both passes is flattened in key order and split into rows of at
        // most four.
        List<byte> LiIndexRest = new List<byte>(cardlist.Keys);


        //最后将剩余的单个获取出来，归到一类中
        List<byte> CommonCard = new List<byte>();
        for (int i = 0; i < LiIndexRest.Count; i++)
        {
            List<byte> list = cardlist[LiIndexRest[i]];
            for (int j = 0; j < list.Count; j++)
            {
                CommonCard.Add(list[j]);
            }
        }
        CommonAddSingleCard(CommonCard, Parent);
    }

    /// <summary>
    /// Splits the leftover cards into groups of four plus a remainder. Fewer than 5 cards form a
    /// single group, even an empty one; 10 cards become 4, 4 and 2. The branches cover counts up to
    /// 28.
    /// </summary>
    void CommonAddSingleCard(List<byte> cards,GameObject Parent)
    {
        List<byte> templist = cards;
        byte[] cards_ = null;
        if (templist.Count < 5)
        {
            cards_ = templist.ToArray();
            Add(cards_, Parent);
        }
        else if (templist.Count < 9)
        {
            cards_ = templist.ToArray();

            byte[] temp = new byte[4];
            Array.Copy(cards_, 0, temp, 0, 4);

            byte[] temp1 = new byte[cards_.Length - 4];
            Array.Copy(cards_, 4, temp1, 0, cards_.Length - 4);

            Add(temp, Parent);
            Add(temp1, Parent);
        }
        else if (templist.Count < 13)
        {
            cards_ = templist.ToArray();

            byte[] temp = new byte[4];
            Array.Copy(cards_, 0, temp, 0, 4);

            byte[] temp1 = new byte[4];
            Array.Copy(cards_, 4, temp1, 0, 4);

            byte[] temp2 = new byte[cards_.Length - 8];
            Array.Copy(cards_, 8, temp2, 0, cards_.Length - 8);

            Add(temp, Parent);
            Add(temp1, Parent);
            Add(temp2, Parent);
        }
        else if (templist.Count < 17)
        {
            cards_ = templist.ToArray();

            byte[] temp = new byte[4];
            Array.Copy(cards_, 0, temp, 0, 4);

            byte[] temp1 = new byte[4];
            Array.Copy(cards_, 4, temp1, 0, 4);

            byte[] temp2 = new byte[4];
            Array.Copy(cards_, 8, temp2, 0, 4);

            byte[] temp3 = new byte[4];
            // The last group is always allocated with 4 slots here, while only Length − 12 cards
            // are copied into it; the shown lines do not set the remaining slots.
            Array.Copy(cards_, 12, temp3, 0, cards_.Length - 12);

            Add(temp, Parent);
            Add(temp1, Parent);
            Add(temp2, Parent);
            Add(temp3, Parent);

        }
        else if (templist.Count < 21)
        {
            cards_ = templist.ToArray();

            byte[] temp = new byte[4];
            Array.Copy(cards_, 0, temp, 0, 4);

            byte[] temp1 = new byte[4];
            Array.Copy(cards_, 4, temp1, 0, 4);

            byte[] temp2 = new byte[4];
            Array.Copy(cards_, 8, temp2, 0, 4);

            byte[] temp3 = new byte[4];
            Array.Copy(cards_, 12, temp3, 0, 4);

            byte[] temp4 = new byte[4];
            Array.Copy(cards_, 16, temp4, 0, cards_.Length - 16);

            Add(temp, Parent);
            Add(temp1, Parent);
            Add(temp2, Parent);
            Add(temp3, Parent);
            Add(temp4, Parent);
        }
        else if (templist.Count < 25)
        {
            cards_ = templist.ToArray();
            byte[] temp = new byte[4];
            Array.Copy(cards_, 0, temp, 0, 4);

            byte[] temp1 = new byte[4];
            Array.Copy(cards_, 4, temp1, 0, 4);

            byte[] temp2 = new byte[4];
            Array.Copy(cards_, 8, temp2, 0, 4);

            byte[] temp3 = new byte[4];
            Array.Copy(cards_, 12, temp3, 0, 4);

            byte[] temp4 = new byte[4];
            Array.Copy(cards_, 16, temp4, 0, 4);

            byte[] temp5 = new byte[4];
            Array.Copy(cards_, 20, temp5, 0, cards_.Length - 20);

            Add(temp, Parent);
            Add(temp1, Parent);
            Add(temp2, Parent);
            Add(temp3, Parent);
            Add(temp4, Parent);
            Add(temp5, Parent);

        }
        else if (templist.Count < 29)
        {
            cards_ = templist.ToArray();

            byte[] temp = new byte[4];
            Array.Copy(cards_, 0, temp, 0, 4);

            byte[] temp1 = new byte[4];
            Array.Copy(cards_, 4, temp1, 0, 4);

            byte[] temp2 = new byte[4];
            Array.Copy(cards_, 8, temp2, 0, 4);

            byte[] temp3 = new byte[4];
            Array.Copy(cards_, 12, temp3, 0, 4);

            byte[] temp4 = new byte[4];
            Array.Copy(cards_, 16, temp4, 0, 4);

            byte[] temp5 = new byte[4];
            Array.Copy(cards_, 20, temp5, 0, 4);

            byte[] temp6 = new byte[4];
            Array.Copy(cards_, 24, temp6, 0, cards_.Length - 24);

            Add(temp, Parent);
            Add(temp1, Parent);
            Add(temp2, Parent);
            Add(temp3, Parent);
            Add(temp4, Parent);
            Add(temp5, Parent);
            Add(temp6, Parent);
        }
    }

    /// <summary>
    /// Draws one group of cards as a new item in Parent's grid at double scale and repositions the
    /// grid right away.
    /// </summary>
    void Add(byte[] Cards,GameObject Parent)
    {
        GameObject TempObject = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
        TempObject = NGUITools.AddChild(Parent, TempObject);
        TempObject.transform.localScale = new Vector3(2, 2, 1);
       
        TempObject.GetComponent<HuWareaItemView>().HUGameEndDrawHandCards(Cards);
        Parent.GetComponent<UIGrid>().repositionNow = true;
        Parent.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Same as Add, except the item is given a fresh copy of the array rather than the caller's
    /// array.
    /// </summary>
    void AddZuHeCard(byte[] Cards, GameObject Parent)
    {
        byte[] Cards_ = new byte[Cards.Length];
        for (int i = 0; i < Cards.Length; i++)
        {
            Cards_[i] = Cards[i];
        }

        GameObject TempObject = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
        TempObject = NGUITools.AddChild(Parent, TempObject);
        TempObject.transform.localScale = new Vector3(2, 2, 1);
        TempObject.GetComponent<HuWareaItemView>().HUGameEndDrawHandCards(Cards_);
        Parent.GetComponent<UIGrid>().repositionNow = true;
        Parent.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Returns how many melds FindUserOperateCard recorded for the local chair. It returns 0 before
    /// SetGameEndInfo has run, or when meChairID is outside 0 to 2.
    /// </summary>
    public int getOwerOperateCount()
    {
        int count = 0;

        if(DataManager.Instance.GameData.meChairID == 0) 
        {
            count = User1.Count;
        }else if(DataManager.Instance.GameData.meChairID == 1)
        {
            count = User2.Count;
        }else if(DataManager.Instance.GameData.meChairID == 2)
        {
            count = User3.Count;
        }
        return count;
    }

}
