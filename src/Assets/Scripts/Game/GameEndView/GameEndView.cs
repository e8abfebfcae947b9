/*** 总结算界面 ***/
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Round-end panel. Set fills in the result, the cards, the scores and the names from a game-end
/// command. DFICommand lets the panel receive All_Rounds_Panel, and that message changes what the
/// ready button does.
/// </summary>
public class GameEndView : MonoBehaviour, DFICommand {

    [SerializeField]
    private UISprite UI_Result;
    [SerializeField]
    private UILabel UI_HuNum;
    [SerializeField]
    private UILabel UI_PoNum;
    [SerializeField]
    private Card UI_HuCard;
    [SerializeField]
    private Card UI_JinCard;

    //总结算玩家名字头像
    [SerializeField]
    private UILabel[] UI_PlayerName;

    //胡牌胜的显示
    [SerializeField]
    private UISprite[] UI_ResulType;

    //玩家手牌
    [SerializeField]
    private UIGrid[] UI_CardGroups;
    [SerializeField]
    private UILabel[] UI_Scores;

    [SerializeField]
    private GameObject UI_BtnAddCards;

    [SerializeField]
    private GameObject UI_BtnReady;

    /// <summary>
    /// Table of chair numbers 0..n-1, filled in Awake. ArrangeView passes it to Utils.Except to get
    /// the chairs not yet placed.
    /// </summary>
    private int[] m_Chair;
    /// <summary>
    /// Local player's chair, read once in Awake. ArrangeView puts it first when there is no winner.
    /// </summary>
    private int m_MeChair;

    [SerializeField]
    private GameObject[] UIGrid1;
    [SerializeField]
    private GameObject[] UIGrid2;

    [SerializeField]
    private GameObject User1Hand;
    [SerializeField]
    private GameObject User2Hand;

    [SerializeField]
    private GameObject Body;

    /// <summary>
    /// Hand counts and flat hand data kept from Set so the add-cards button can rebuild the hands
    /// later. Set must have run before that button is clicked.
    /// </summary>
    private byte[] cbCardCount;
    private byte[] cbCardData;

    [SerializeField]
    private UILabel NoGoldCard;
    /// <summary>
    /// Whole-match summary payload from the All_Rounds_Panel message. It is handed to
    /// allGameEndManager when the ready button is pressed.
    /// </summary>
    private ArrayList list = new ArrayList();
    /// <summary>
    /// True once the summary has arrived. It decides whether the ready button opens the summary or
    /// sends a ready request.
    /// </summary>
    private bool isLoad;
    private string[] m_Events = new string[] { "All_Rounds_Panel" };

    void Awake()
    {
        // This registration is paired with RemoveMultiCmd in OnDestroy. Without that pairing the
        // message system would keep calling Execute on a destroyed view.
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
        m_MeChair = DataManager.Instance.GameData.meChairID;
        m_Chair = new int[GameLogic.GetTableChairCount()];
        for (int i = 0; i < GameLogic.GetTableChairCount(); i++)
        {
            m_Chair[i] = i;
        }
    }

    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "All_Rounds_Panel":
                // Only stores the payload and raises the flag; nothing is shown until the ready
                // button is pressed.
                list = (ArrayList)msg.Body;                         // 大结算数据
                isLoad = true;
                break;
        }
    }
    void Start()
    {
        // Handlers are wired only for buttons assigned in the inspector.
        if (UI_BtnAddCards != null)
        {
            UIEventListener.Get(UI_BtnAddCards).onClick = delegate(GameObject go){
                // Each click flips the two hand panels and Body, so repeated clicks alternate
                // between the hands and the normal body.
                User1Hand.SetActive(!User1Hand.activeSelf);
                User2Hand.SetActive(!User2Hand.activeSelf);
                Body.SetActive(!Body.activeSelf);
                // The hands are rebuilt on every click, whether they are being shown or hidden.
                // Clearing first keeps the grids from collecting duplicate cards.
                ClearCards();
                AddUserHandCards();
            };
        }
        //添加，切换到大结算界面
        if (UI_BtnReady != null)
        {
            UIEventListener.Get(UI_BtnReady).onClick = delegate(GameObject go)
            {
                Transform obj = transform.parent.FindChild("AllGameRoundEndPrefabs(Clone)");
                // Once the summary has arrived, this round view is replaced by the all-rounds view
                // with the stored list. Otherwise a ready message is sent for the next round.
                if (isLoad)
                {
                    NGUITools.Destroy(this.gameObject);
                    GameObject allGameRoundEndPrefabs = UIManage.Instance.ShowPrefabs("Prefabs/UI/Game/AllGameRoundEndPrefabs", null);
                    allGameRoundEndPrefabs.GetComponent<allGameEndManager>().SetInfo(list);
                    isLoad = false;
                }
                else
                {
                    SoundManager.Instance.PlayButtonSound();
                    MessageEvent.Instance.SendMessage("Game_Event_Game_Ready", true);
                    NGUITools.Destroy(this.gameObject);
                }
            };
        }
    }
	
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (UICamera.hoveredObject == UI_BtnAddCards)
                {
                }
            }
        }

        if(Input.touchCount > 0){
            // A touch ending while the add-cards button is hovered resets isTouch.
            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (UICamera.hoveredObject == UI_BtnAddCards)
                {
                    isTouch = false;
                }
            }
        }
	}
    private bool isTouch = false;

    /// <summary>
    /// Fills the panel from a game-end command. objMsg is cast to the command type for
    /// Global.CurGameType, so it must match that type or the cast throws. The card arrays are kept
    /// in fields for AddUserHandCards. A winner of 65535 switches to the SetHuangPai display
    /// instead of showing scores and names.
    /// </summary>
    public void Set(object objMsg, uint roomID, TablePlayer[] players)
    {
        byte cbChiHuCard, bGoldCard;
        long lHuPoint;
        ushort wWinner;
        ushort wProvideUser;
        long[] lGameScore;

        if (Global.CurGameType == GameType.SDRSBG)
        {
            CmdHuapaiSBG.CMD_S_GameEnd game = (CmdHuapaiSBG.CMD_S_GameEnd)objMsg;
            cbChiHuCard = game.cbChiHuCard;
            bGoldCard = game.bGoldCard;
            lHuPoint = game.lHuPoint;
            wWinner = game.wWinner;
            wProvideUser = game.wProvideUser;
            lGameScore = game.lGameScore;
            cbCardCount = game.cbCardCount;
            cbCardData = game.cbCardData;
        }
        else if (Global.CurGameType == GameType.FLS)
        {
            CmdFls.CMD_S_GameEnd game = (CmdFls.CMD_S_GameEnd)objMsg;
            cbChiHuCard = game.cbChiHuCard;
            // FLS has no gold card, so 0 here makes the check below hide it. lHuPoint carries
            // wChiHuUserCount for this type.
            bGoldCard = 0;
            lHuPoint = game.wChiHuUserCount;
            wWinner = game.wWinner;
            wProvideUser = game.wProvideUser;
            lGameScore = game.lGameScore;
            cbCardCount = game.cbCardCount;
            cbCardData = game.cbCardData;
            Debug.LogWarning("----cbChiHuCard:" + cbChiHuCard +",lHuPoint:" + lHuPoint + ",wWinner:" + wWinner + ",lGameScore:" + lGameScore);
        }
        else
        {
            CmdHuapai.CMD_S_GameEnd game = (CmdHuapai.CMD_S_GameEnd)objMsg;
            cbChiHuCard = game.cbChiHuCard;
            bGoldCard = game.bGoldCard;
            lHuPoint = game.lHuPoint;
            wWinner = game.wWinner;
            wProvideUser = game.wProvideUser;
            lGameScore = game.lGameScore;
            cbCardCount = game.cbCardCount;
            cbCardData = game.cbCardData;
        }

        // 0 means there is no winning card to show, so the card is hidden rather than drawn with a
        // zero value.
        if (cbChiHuCard == 0)
        {
            //自摸 没有和牌
            UI_HuCard.gameObject.SetActive(false);

        }
        else
        {
            UI_HuCard.Value = (byte)cbChiHuCard;
        }
        if (bGoldCard == 0)
        {
            //没翻到宝
            UI_JinCard.gameObject.SetActive(false);
        }
        else if (bGoldCard == 255)
        {
            // 255 hides the card and shows the NoGoldCard label in its place.
            UI_JinCard.gameObject.SetActive(false);
            NoGoldCard.gameObject.SetActive(true);
        }
        else
        {
            UI_JinCard.Value = (byte)bGoldCard;
        }

        if (Global.CurGameType == GameType.FLS)
        {
            // In FLS the gold card's whole parent group and the hu count label are hidden.
            UI_JinCard.transform.parent.gameObject.SetActive(false);
            UI_HuNum.gameObject.SetActive(false);
        }
        else
        {
            // The second number uses integer division: lHuPoint 27 gives 1 + 10/5 = 3, 22 gives 2,
            // and 0 is shown as 0.
            UI_HuNum.text = "胡数: " + lHuPoint + " 坡数: " + (lHuPoint == 0 ? 0 : 1 + (lHuPoint - 17) / 5);

        }
        // arrange[i] is the chair shown in display slot i for both scores and names.
        int[] arrange = ArrangeView(wWinner, wProvideUser);
        if (wWinner == 65535)
        {
            SetHuangPai();
        }
        else
        {
            SetScore(lGameScore, arrange);
            SetPlayerNameHead(players, arrange);
        }
    }

    /// <summary>
    /// Returns three chair numbers in display order. The winner comes first, then the provider if
    /// it is a different chair, then the chairs Utils.Except returns for those and m_Chair. With no
    /// winner (65535) the local chair leads. Example: winner 2 with provider 0 starts the array
    /// with 2, 0.
    /// </summary>
    private int[] ArrangeView(ushort winner, ushort provide)
    {
        int[] arrange = new int[3];
        int[] fir;
        int[] sec;
        if (winner == 65535)
        {
            fir = new int[] { m_MeChair };
            sec = Utils.Except<int>(fir, m_Chair);
        }
        else if (winner == provide)
        {
            fir = new int[] { winner };
            sec = Utils.Except<int>(fir, m_Chair);
        }
        else
        {
            fir = new int[] { winner, provide };
            sec = Utils.Except<int>(fir, m_Chair);
        }
        // fir fills the front and sec follows at offset fir.Length, so slot 0 always holds the
        // winner, or the local chair when nobody won.
        fir.CopyTo(arrange, 0);
        sec.CopyTo(arrange, fir.Length);
        return arrange;
    }

    private void SetScore(long[] score, int[] arrange)
    {
        // Slot i shows the score of chair arrange[i], so score needs an entry for every chair
        // arrange names.
        for(int i = 0; i < UI_Scores.Length; i++)
        {
            UI_Scores[i].text = score[arrange[i]] + "";
        }
    }

    private void SetPlayerNameHead(TablePlayer[] players, int[] arrange)
    {
        for (int i = 0; i < UI_PlayerName.Length; i++)
        {
            // A missing player leaves that slot's label as it was.
            if (players[arrange[i]] == null)
            {
                continue;
            }
            else
            {
                UI_PlayerName[i].text = players[arrange[i]].Nickname;
            }
            
        }
    }

    /// <summary>
    /// No-winner display. It shows the "round_result_none" sprite and blanks the hu text and the
    /// first three name and score slots, so both arrays need at least three entries.
    /// </summary>
    private void SetHuangPai()
    {
        UI_Result.gameObject.SetActive(true);
        UI_Result.GetComponent<UISprite>().spriteName = "round_result_none";
        UI_HuNum.text = string.Empty;
        for(int i = 0; i < 3; i++)
        {
            UI_PlayerName[i].text = string.Empty;
            UI_Scores[i].text = string.Empty;
        }
    }

    //设置赢或是输
    private void SetResultType(ushort winner, ushort provide)
    {
        foreach (UISprite s in UI_ResulType)
        {
            s.gameObject.SetActive(false);
        }

        if (winner == 65535)
        {
            return;
        }
        else if(winner == provide)
        {
            UI_ResulType[0].gameObject.SetActive(true);
            UI_ResulType[0].spriteName = "result_type_all";
        }
        else
        {
            UI_ResulType[0].spriteName = "result_type_win";
            UI_ResulType[0].gameObject.SetActive(true);

            UI_ResulType[1].spriteName = "result_type_lose";
            UI_ResulType[1].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the items of a not found in b by Equals, keeping a's order. It gives null rather
    /// than an empty array when nothing remains. Example: a {0,1,2} and b {1} give {0,2}.
    /// </summary>
    private T[] Except<T>(T[] a, T[] b)
    {
        List<T> list = new List<T>();
        foreach (T item in a)
        {
            if (!Array.Exists<T>(b, element => { return element.Equals(item); }))
            {
                list.Add(item);
            }
        }
        if (list.Count > 0)
        {
            return list.ToArray();
        }
        return null;
    }
    // 添加我的牌
    private void AddUserHandCards()
    {
        int cardMax = Global.CurGameType == GameType.FLS ? 26 : 36;
        int meChair = DataManager.Instance.GameData.meChairID;
        int num1 = 0;
        int num2 = 0;
        for (int x = 0; x < 3; x++)
        {
            int num = GameLogic.GetPlayerNum((ushort)x);
            if (num == 1)
            {
                for (int i = 0; i < cbCardCount[x]; i++)
                {
                    // Example: chair 1 with cardMax 36 reads its fourth card (i 3) from index 39.
                    byte card = cbCardData[x * cardMax + i];
                    // num1 and num2 are not reset per chair, so two chairs mapped to the same
                    // number fill one grid set in sequence.
                    num1++;
                    if (num1 < 17)
                    {
                        AddCard(UIGrid1[0],card);
                    }
                    else if (num1 > 16 && num1 < 33)
                    {
                        AddCard(UIGrid1[1],card);
                    }
                    else
                    {
                        AddCard(UIGrid1[2],card);
                    }
                }
            }  
            if (num == 2)
            {
                for (int j = 0; j < cbCardCount[x]; j++)
                {
                    byte card = cbCardData[x * cardMax + j];
                    num2++;
                    if (num2 < 17)
                    {
                        AddCard(UIGrid2[0],card);
                    }
                    else if (num2 > 16 && num2 < 33)
                    {
                        AddCard(UIGrid2[1],card);
                    }
                    else 
                    {
                        AddCard(UIGrid2[2],card);
                    }
                }
            }  
        }
    }
    /// <summary>
    /// Loads the card prefab, adds it under Parent and sets its value. The grid is repositioned
    /// after every card, so the layout is current at each step of a rebuild.
    /// </summary>
    private void AddCard(GameObject Parent, byte Card)
    {
        GameObject prefabs = Resources.Load("Prefabs/UI/Game/Card") as GameObject;
        prefabs = NGUITools.AddChild(Parent,prefabs);
        prefabs.GetComponent<Card>().Value = Card;
        Parent.GetComponent<UIGrid>().repositionNow = true;
        Parent.GetComponent<UIGrid>().Reposition();
    }

    private void ClearCards()
    {
        // Empties all three rows of both grid sets. Each loop runs until childCount is zero, so it
        // relies on every destroy taking the child off the row immediately.
        for (int i = 0; i < 3 ; i ++)
        {
            while (UIGrid1[i].transform.childCount != 0)
            {
                NGUITools.Destroy(UIGrid1[i].transform.GetChild(0));
            }

            while (UIGrid2[i].transform.childCount != 0)
            {
                NGUITools.Destroy(UIGrid2[i].transform.GetChild(0));
            }
        }
    }
    private void SetCards(byte[] cards, int[] arrange)
    {
    }

    /// <summary>
    /// Draws a winning hand as columns of cards under UI_CardGroups[0]: one column per non-empty
    /// weave, followed by the cbYaKou cards. hu_hua1 maps a card index to how many marked cards are
    /// still available for it. Each use ORs 0x10 into a drawn value and decrements the count,
    /// removing the key at zero. cbLZReplace, when given, needs at least two entries, and any entry
    /// it matches is overwritten with 0xff.
    /// </summary>
    private void SetHuCardItem(CmdHuapai.CMD_HuCardItem item, byte[] cardData, byte[] cbLZReplace = null)
    {
        float x = 0f;
        float y = 0f;
        Dictionary<int, int> hu_hua1 = new Dictionary<int, int>();
        for (int j = 0; j < item.cbWeaveKind.Length; j++)
        {
            if (item.cbWeaveKind[j] != 0)
            {
                // For weaves centred on 0, 2, 4, 6 or 8, the first such weave seeds the count with
                // its cbHuaCardCount and each further one adds 1.
                if (item.cbCenterCard[j] == 0 || item.cbCenterCard[j] == 0x02 || item.cbCenterCard[j] == 0x04 || item.cbCenterCard[j] == 0x06 || item.cbCenterCard[j] == 0x08)
                {
                    if (hu_hua1.ContainsKey((int)item.cbCenterCard[j]))
                    {
                        hu_hua1[(int)item.cbCenterCard[j]] = hu_hua1[(int)item.cbCenterCard[j]] + 1;
                    }
                    else
                    {
                        hu_hua1.Add((int)item.cbCenterCard[j], (int)item.cbHuaCardCount[j]);
                    }
                }
            }
        }

        // Adds one for each nonzero card in cardData that IsHuaCard accepts, keyed by its
        // SwitchValue2Index index.
        for (int j = 0; j < cardData.Length; j++)
        {
            if (cardData[j] == 0)
            {
                continue;
            }
            if (GameLogic.IsHuaCard(cardData[j]))
            {
                int index = GameLogic.SwitchValue2Index(cardData[j]);
                if (hu_hua1.ContainsKey(index))
                {
                    hu_hua1[index]++;
                }
                else
                {
                    hu_hua1.Add(index, 1);
                }
            }
        }


        for (int j = 0; j < item.cbWeaveKind.Length; j++)
        {
            if (item.cbWeaveKind[j] != 0)
            {
                // Five slots, where -1 means empty; GetWeave fills the slots the weave uses.
                int[] CbValue1 = { -1, -1, -1, -1, -1 };
                GameLogic.GetWeave(item.cbWeaveKind[j], item.cbCenterCard[j], item.cbHuaCardCount[j], ref CbValue1);

                if (item.cbWeaveKind[j] == GameLogic.WIK_QI_TA)
                {
                    // Example: centre 0x02 uses key 2 to mark slot 0 and key 4 to mark slot 2,
                    // each only while a count remains.
                    if (item.cbCenterCard[j] == 0 || item.cbCenterCard[j] == 0x02 || item.cbCenterCard[j] == 0x04 || item.cbCenterCard[j] == 0x06)
                    {
                        if (hu_hua1.ContainsKey((int)item.cbCenterCard[j]) && hu_hua1[(int)item.cbCenterCard[j]] > 0)
                        {
                            CbValue1[0] |= 0x10;
                            hu_hua1[(int)item.cbCenterCard[j]]--;
                            if (hu_hua1[(int)item.cbCenterCard[j]] <= 0)
                            {
                                hu_hua1.Remove((int)item.cbCenterCard[j]);
                            }
                        }
                        if (hu_hua1.ContainsKey(item.cbCenterCard[j] + 0x02) && hu_hua1[item.cbCenterCard[j] + 0x02] > 0)
                        {
                            CbValue1[2] |= 0x10;
                            hu_hua1[item.cbCenterCard[j] + 0x02]--;
                            if (hu_hua1[item.cbCenterCard[j] + 0x02] <= 0)
                            {
                                hu_hua1.Remove(item.cbCenterCard[j] + 0x02);
                            }
                        }
                    }
                    // Odd centres mark the middle slot from the next index up; centre 0x03 uses
                    // key 4 for slot 1.
                    if (item.cbCenterCard[j] == 0x01 || item.cbCenterCard[j] == 0x03 || item.cbCenterCard[j] == 0x05 || item.cbCenterCard[j] == 0x07)
                    {
                        if (hu_hua1.ContainsKey(item.cbCenterCard[j] + 0x01) && hu_hua1[item.cbCenterCard[j] + 0x01] > 0)
                        {
                            CbValue1[1] |= 0x10;
                            hu_hua1[item.cbCenterCard[j] + 0x01]--;
                            if (hu_hua1[item.cbCenterCard[j] + 0x01] <= 0)
                            {
                                hu_hua1.Remove(item.cbCenterCard[j] + 0x01);
                            }
                        }
                    }
                    // Each of these four centres takes its count from one fixed key: 0x0a from 0,
                    // 0x0f from 6, 0x10 from 2, and 0x15 from 8.
                    if (item.cbCenterCard[j] == 0x0a && hu_hua1.ContainsKey(0)
                        && hu_hua1[0] > 0)
                    {
                        CbValue1[1] |= 0x10;
                        hu_hua1[0]--;
                        if (hu_hua1[0] <= 0)
                        {
                            hu_hua1.Remove(0);
                        }
                    }
                    if (item.cbCenterCard[j] == 0x0f && hu_hua1.ContainsKey(6) && hu_hua1[6] > 0)
                    {
                        CbValue1[0] |= 0x10;
                        hu_hua1[6]--;
                        if (hu_hua1[6] <= 0)
                        {
                            hu_hua1.Remove(6);
                        }
                    }
                    if (item.cbCenterCard[j] == 0x10 && hu_hua1.ContainsKey(2) && hu_hua1[2] > 0)
                    {
                        CbValue1[1] |= 0x10;
                        hu_hua1[2]--;
                        if (hu_hua1[2] <= 0)
                        {
                            hu_hua1.Remove(2);
                        }
                    }
                    if (item.cbCenterCard[j] == 0x15 && hu_hua1.ContainsKey(8) && hu_hua1[8] > 0)
                    {
                        CbValue1[1] |= 0x10;
                        hu_hua1[8]--;
                        if (hu_hua1[8] <= 0)
                        {
                            hu_hua1.Remove(8);
                        }
                    }
                }
                else
                {
                    // Other weave kinds redraw the weave with the whole remaining count for the
                    // centre and then drop the key. A later weave on the same centre therefore
                    // gets nothing.
                    if (item.cbCenterCard[j] == 0 || item.cbCenterCard[j] == 0x02 || item.cbCenterCard[j] == 0x04 || item.cbCenterCard[j] == 0x06 || item.cbCenterCard[j] == 0x08)
                    {
                        if (hu_hua1.ContainsKey((int)item.cbCenterCard[j]))
                        {
                            GameLogic.GetWeave(item.cbWeaveKind[j], item.cbCenterCard[j], hu_hua1[(int)item.cbCenterCard[j]], ref CbValue1);
                            hu_hua1.Remove((int)item.cbCenterCard[j]);
                        }
                    }
                }

                if (CbValue1 != null && CbValue1.Length > 0)
                {

                    int num1 = 0;
                    if (cbLZReplace != null)
                    {
                        foreach (int rep in cbLZReplace)
                        {
                            if (rep != 0xff)
                            {
                                num1++;
                            }
                        }
                    }
                    // A filled slot whose index matches cbLZReplace[0] or [1] becomes 0x31. That
                    // entry is set to 0xff so it cannot match another slot.
                    for (int i = 0; i < CbValue1.Length; i++)
                    {
                        int cardValue = CbValue1[i];
                        int index = GameLogic.SwitchValue2Index((byte)cardValue);
                        if (cardValue >= 0)
                    {
                        for (int num = 0; num < 2; num++)
                        {
                            if (cbLZReplace != null && cbLZReplace[num] == index)
                            {
                              
                                    cbLZReplace[num] = 0xff;
                                    CbValue1[i] = 0x31;
                                    break;
                                
                            }
                        }
                    }
                    }

                    // Cards stack downward 35 units apart in the current column, and empty slots
                    // are skipped.
                    for (int i = 0; i < CbValue1.Length; i++)
                    {
                        if (CbValue1[i] < 0)
                        {
                            continue;
                        }

                       
                            DrawCard((byte)CbValue1[i], x, y);
                            y -= 35f;
                    }
                        
                   
                }
                // The next weave starts a new column 80 units to the right at y 0. Once x passes
                // 400, it goes back to x 0 and starts at y -240.
                x += 80f;
                y = 0;
                if (x > 400f)
                {
                    x = 0f;
                    y = -240f;
                }
            }
        }
        //画打出的牌

        for (int i = 0; i < item.cbYaKou.Length; i++)
        {
          
                // cbYaKou starts as indices, and each is replaced in place by a card value, so the
                // caller's array holds values after the call. Indices 0, 2, 4, 6 and 8 that still
                // have a count also get 0x10 and use one count.
                if (item.cbYaKou[i] == 0 || item.cbYaKou[i] == 0x02 || item.cbYaKou[i] == 0x04 || item.cbYaKou[i] == 0x06 || item.cbYaKou[i] == 0x08)
                {
                    if (hu_hua1.ContainsKey((int)item.cbYaKou[i]) && hu_hua1[(int)item.cbYaKou[i]] > 0)
                    {
                        int _cardvalue = item.cbYaKou[i];
                        item.cbYaKou[i] = (byte)(GameLogic.SwitchIndex2Value((byte)_cardvalue) | 0x10);
                        hu_hua1[_cardvalue]--;
                        if (hu_hua1[_cardvalue] <= 0)
                        {
                            hu_hua1.Remove(_cardvalue);
                        }
                        
                    }
                    else
                    {
                        item.cbYaKou[i] = (byte)GameLogic.SwitchIndex2Value(item.cbYaKou[i]);

                    }
                }
                else
                {
                    item.cbYaKou[i] = (byte)GameLogic.SwitchIndex2Value(item.cbYaKou[i]);
                }

                // These cards continue the column left by the last weave.
                DrawCard(item.cbYaKou[i], x, y);
                y -= 35f;
            
        }

    }



    /// <summary>
    /// Adds one card under UI_CardGroups[0] with touch disabled, placed by explicit local
    /// coordinates rather than by a grid.
    /// </summary>
    private void DrawCard(byte value, float x, float y)
    {
        GameObject prefabs = Resources.Load("Prefabs/UI/Game/Card") as GameObject;
        prefabs = NGUITools.AddChild(UI_CardGroups[0].gameObject, prefabs);
        prefabs.GetComponent<Card>().Value = value;


        prefabs.GetComponent<Card>().EnableTouch(false);
        prefabs.transform.localScale = new Vector3(1,1,1);
        prefabs.transform.localPosition = new Vector3(x, y, 1);
    }
}
