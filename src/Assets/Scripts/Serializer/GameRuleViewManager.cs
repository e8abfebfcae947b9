/*
 * Shows the current club's rules in one of three rule panels and lets the club owner open a
 * pre-filled edit form. Start finds the club in DataManager's club list for
 * ClubMainManager.m_KindID by matching dwClubID. It then calls the Set*ClubRuleView method for
 * that kind, which turns the club fields and dwRules into label text and appends the raw values to
 * GameRuleList. SetGameRule activates only the matching panel. BtnChangeRuleOnClick passes
 * GameRuleList unchanged to the create-club form, so the order of the Add calls is the order that
 * form receives.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class GameRuleViewManager : MonoBehaviour {
    public UILabel[] lb_SanJingInfo;
    public UILabel[] lb_WuJingInfo;
    public UILabel[] lb_SDRInfo;
    public GameObject[] GameKind;
    public GameObject btn_ChangeRule;
    /// <summary>
    /// Flat list of rule values, filled by at most one Set*ClubRuleView call per Start. The
    /// three-gold and five-gold views add 11 entries. The SDR view adds 18 entries and has no
    /// cbPiao entry, so positions differ by kind.
    /// </summary>
    ArrayList GameRuleList = new ArrayList();
	// Use this for initialization
	void Start () {
        // Emptied first so that the list only ever holds the values of the club matched below.
        GameRuleList.Clear();
        tagGameClub myGameClub = new tagGameClub();
        // If this kind has no club list, no panel or rule list is set up, but the owner check and
        // the button handler below still run.
        if (DataManager.Instance.listGameClub.ContainsKey(ClubMainManager.m_KindID))
        {
            Debug.LogWarning("俱乐部Count = "+DataManager.Instance.listGameClub[ClubMainManager.m_KindID].Count);
            for (int i = 0; i < DataManager.Instance.listGameClub[ClubMainManager.m_KindID].Count; i++)
            {
                // Only the first club whose dwClubID equals the selected club's ID is used; the
                // break below stops the search there.
                if (DataManager.Instance.listGameClub[ClubMainManager.m_KindID][i].dwClubID == ClubMainManager.m_GameClub.dwClubID)
                {
                    tagGameClub club = DataManager.Instance.listGameClub[ClubMainManager.m_KindID][i];
                    myGameClub = club;
                    // These three checks are independent. A kind that matches none of them fills
                    // no labels, and SetGameRule then hides all three panels.
                    if (ClubMainManager.m_KindID == (int)GameType.SDR3A)//三青
                    {
                        SetSanJingClubRuleView(club);
                    }
                    if (ClubMainManager.m_KindID == (int)GameType.SDR5A)
                    {
                        SetWuJingClubRuleView(club);
                    }
                    if (ClubMainManager.m_KindID == (int)GameType.SDRSBG)
                    {
                        SetSDRClubRuleView(club);
                    }
                    SetGameRule(ClubMainManager.m_KindID);

                    break;
                }
            }
        }
        // Anyone other than dwOwnerID gets the edit button hidden; the click handler is still
        // registered.
        if (DataManager.Instance.UserData.userID != ClubMainManager.m_GameClub.dwOwnerID)
        {
            btn_ChangeRule.SetActive(false);
        }
        UIEventListener.Get(btn_ChangeRule).onClick = BtnChangeRuleOnClick;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// Position i in kindIds maps to GameKind[i]. For example, index equal to SDR5A activates
    /// GameKind[1] and deactivates GameKind[0] and GameKind[2]. GameKind needs at least three
    /// entries.
    /// </summary>
    void SetGameRule(ushort index)
    {
        int[] kindIds = {(int)GameType.SDR3A, (int)GameType.SDR5A, (int)GameType.SDRSBG};
        for (int i = 0; i < kindIds.Length; i++)
        {
            if (index == kindIds[i])
            {
                GameKind[i].SetActive(true);
            }
            else
            {
                GameKind[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs dwRules to have at least 6 entries and lb_SanJingInfo at least 7 labels. List order is
    /// rounds, piao, pay source, name, remark, then dwRules[0] to dwRules[5].
    /// </summary>
    void SetSanJingClubRuleView(tagGameClub club)
    {
        string clubName = Utility.GetPlatfromEncodingString(club.szClubName);
        string clubRemark = Utility.GetPlatfromEncodingString(club.szDescribe);
        int RoundCount = club.cbRoundNumber;
        int OwnerType = club.cbPayDiamondFrom;
        int pMode = club.cbPiao; //飘的类型
        int JS = (int)club.dwRules[0];
        int MaoKan = (int)club.dwRules[1];
        int GameType = (int)club.dwRules[2];
        int HuLimite = (int)club.dwRules[3];
        int bao = (int)club.dwRules[4];
        int aTree = (int)club.dwRules[5];
        Debug.LogWarning("---club.dwRules[0]:" + club.dwRules[0] + 
             ",club.dwRules[1]:" + club.dwRules[1] +
             ",club.dwRules[2]:" + club.dwRules[2] +
             ",club.dwRules[3]:" + club.dwRules[3] +
             ",club.dwRules[4]:" + club.dwRules[4] +
             ",club.dwRules[5]:" + club.dwRules[5]);
        GameRuleList.Add(RoundCount);
        GameRuleList.Add(pMode);
        GameRuleList.Add(OwnerType);
        GameRuleList.Add(clubName);
        GameRuleList.Add(clubRemark);
        GameRuleList.Add(JS);
        GameRuleList.Add(MaoKan);
        GameRuleList.Add(GameType);
        GameRuleList.Add(HuLimite);
        GameRuleList.Add(bao);
        GameRuleList.Add(aTree);
        // cbPayDiamondFrom 0 gives the first text; any other value gives the second.
        string owner = OwnerType == 0 ? "房主" : "群主";
        // Round_Null shows the not-set text; otherwise the count gets a suffix, so 8 becomes "8局".
        string RoundCountStr = RoundCount == (int)RoundNumEnum.Round_Null ? "不设置" : RoundCount + "局";
        // Only ScoreType_Hu selects the first scoring text; every other value falls to the second.
        string pStr = (JS == (int)CmdBaofang.ScoreType.ScoreType_Hu) ? "胡计分" : "坡计分";
        // Collects optional rule texts, each followed by spaces. Because aTree is a single value,
        // at most one of its three texts can be added.
        string rule = string.Empty;
        if (bao == 2)
        {
            rule += "包铳   ";
        }
        if (aTree == 1)
        {
            rule += "不加精   ";
        }
        if (aTree == 2)
        {
            rule += "加一砍精   ";
        }
        if (aTree == 3)
        {
            rule += "加两底花   ";
        }

        lb_SanJingInfo[0].text = clubName;
        lb_SanJingInfo[1].text = clubRemark;
        lb_SanJingInfo[2].text = owner;
        lb_SanJingInfo[3].text = RoundCountStr;
        lb_SanJingInfo[4].text = pStr;
        lb_SanJingInfo[5].text = rule;
        // Hu_NoSetting shows the not-set text; otherwise the limit gets a suffix, so 20 becomes
        // "20分".
        if (HuLimite==(int)HuLimitEnum.Hu_NoSetting)
        {
            lb_SanJingInfo[6].text = "不设置";
        }else
        {
           lb_SanJingInfo[6].text = HuLimite.ToString()+"分";
        }
        // Runs after label 5 was already given the rule string, so an empty rule list is replaced
        // by the not-set text.
        if (rule==string.Empty)
        {
            lb_SanJingInfo[5].text = "不设置";
        }
    }

    /// <summary>
    /// Same layout as the three-gold view, except dwRules[1] and dwRules[2] are read as two extra
    /// flags instead of MaoKan and game type. It adds the same 11 list entries in the same order.
    /// </summary>
    void SetWuJingClubRuleView(tagGameClub club)
    {
        int RoundCount = club.cbRoundNumber;
        int pfloat = club.cbPiao;
        int OwnerType = club.cbPayDiamondFrom;
        string clubName = Utility.GetPlatfromEncodingString(club.szClubName);
        string clubRemark = Utility.GetPlatfromEncodingString(club.szDescribe);
        int JS = (int)club.dwRules[0];
        int Gtt = (int)club.dwRules[1];
        int jxs = (int)club.dwRules[2];
        int HuLimite = (int)club.dwRules[3];
        int bao = (int)club.dwRules[4];
        int aTree = (int)club.dwRules[5];
        GameRuleList.Add(RoundCount);
        GameRuleList.Add(pfloat);
        GameRuleList.Add(OwnerType);
        GameRuleList.Add(clubName);
        GameRuleList.Add(clubRemark);
        GameRuleList.Add(JS);
        GameRuleList.Add(Gtt);
        GameRuleList.Add(jxs);
        GameRuleList.Add(HuLimite);
        GameRuleList.Add(bao);
        GameRuleList.Add(aTree);
        Debug.LogWarning("---club.dwRules[0]:" + club.dwRules[0] +
                ",club.dwRules[1]:" + club.dwRules[1] +
                ",club.dwRules[2]:" + club.dwRules[2] +
                ",club.dwRules[3]:" + club.dwRules[3] +
                ",club.dwRules[4]:" + club.dwRules[4] +
                ",club.dwRules[5]:" + club.dwRules[5]);
        string owner = OwnerType == 0 ? "房主" : "群主";
        string RoundCountStr = RoundCount == (int)RoundNumEnum.Round_Null ? "不设置" : RoundCount + "局";
        string pStr = (JS == (int)CmdBaofang.ScoreType.ScoreType_Hu) ? "胡计分" : "坡计分";
        string rule = string.Empty;
        // Each flag adds its text only when it equals 2. For example, Gtt=2 and bao=2 with aTree=0
        // gives "赶踏不胡   包铳   ".
        if (Gtt == 2)
        {
            rule += "赶踏不胡   ";
        }
        if (jxs==2)
        {
            rule += "桌面精不算主精   ";
        }
        if (bao == 2)
        {
            rule += "包铳   ";
        }
        if (aTree == 1)
        {
            rule += " 不加精  ";
        }
        if (aTree == 2)
        {
            rule += "加一砍精   ";
        }
        if (aTree == 3)
        {
            rule += "加两底花   ";
        }

        lb_WuJingInfo[0].text = clubName;
        lb_WuJingInfo[1].text = clubRemark;
        // Assigned out of order, but the mapping matches the three-gold view: label 2 is the pay
        // source and label 3 is the round count.
        lb_WuJingInfo[3].text = RoundCountStr;
        lb_WuJingInfo[2].text = owner;
        lb_WuJingInfo[4].text = pStr;
        lb_WuJingInfo[5].text = rule;
        if (HuLimite == (int)HuLimitEnum.Hu_NoSetting)
        {
            lb_WuJingInfo[6].text = "不设置";
        }
        else
        {
            lb_WuJingInfo[6].text = HuLimite.ToString() + "分";
        }
        if (rule == string.Empty)
        {
            lb_WuJingInfo[5].text = "不设置";
        }
    }
    /// <summary>
    /// Reads dwRules[0] through dwRules[13], so the club needs at least 14 rule values. Label order
    /// here differs: label 2 is rounds, 3 is pay source, 4 is rules, 5 is base score.
    /// </summary>
    void SetSDRClubRuleView(tagGameClub club)
    {
        int RoundCount = club.cbRoundNumber;
        int pfloat = club.cbPiao;
        int OwnerType = club.cbPayDiamondFrom;
        string clubName = Utility.GetPlatfromEncodingString(club.szClubName);
        string clubRemark = Utility.GetPlatfromEncodingString(club.szDescribe);
        int ScoreType = (int)club.dwRules[0];
        int MaoKan = (int)club.dwRules[1];
        int GameType = (int)club.dwRules[2];
        int HuLimite = (int)club.dwRules[3];
        int ZiMoFanBei = (int)club.dwRules[4];
        int aTree = (int)club.dwRules[5];
        int twoYuanJu = (int)club.dwRules[6];
        int ZiMoDaiHong = (int)club.dwRules[7];
        int BaseScore = (int)club.dwRules[8];
        int TieMao = (int)club.dwRules[9];
        int ChaTing = (int)club.dwRules[10];
        int CheAnMao = (int)club.dwRules[11];
        int BaoChong = (int)club.dwRules[12];
        int XueLiu = (int)club.dwRules[13];
        GameRuleList.Add(RoundCount);
        GameRuleList.Add(OwnerType);
        GameRuleList.Add(clubName);
        GameRuleList.Add(clubRemark);
        GameRuleList.Add(ScoreType);
        GameRuleList.Add(MaoKan);
        GameRuleList.Add(GameType);
        GameRuleList.Add(HuLimite);
        GameRuleList.Add(ZiMoFanBei);
        GameRuleList.Add(aTree);
        GameRuleList.Add(twoYuanJu);
        GameRuleList.Add(ZiMoDaiHong);
        GameRuleList.Add(BaseScore);
        GameRuleList.Add(TieMao);
        GameRuleList.Add(ChaTing);
        GameRuleList.Add(CheAnMao);
        GameRuleList.Add(BaoChong);
        GameRuleList.Add(XueLiu);
        Debug.LogWarning("  --0-ScoreType:" + ScoreType +
          ",---1-MaoKan:" + MaoKan +
          ",---2-GameType:" + GameType +
          ",----3-HuLimite:" + HuLimite +
          ",----4-ZiMoFanBei:" + ZiMoFanBei +
          ",----5--aTree"+aTree);
        Debug.LogWarning("---6-twoYuanJu:" + twoYuanJu +
          ",---7--ZiMoDaiHong:" + ZiMoDaiHong +
          ",----8-BaseScore:" + BaseScore +
          ",----9--TieMao:" + TieMao +
          ",---10--ChaTing:" + ChaTing +
          ",-----11--CheAnMao:" + CheAnMao +
          ",-----12---BaoChong:" + BaoChong+"----13--XueLiu:"+XueLiu);

        string owner = OwnerType == 0 ? "房主" : "群主";
        string RoundCountStr = RoundCount == (int)RoundNumEnum.Round_Null ? "不设置" : RoundCount + "局";
        // 255 means no base score; otherwise 5 becomes "5分".
        string BaseScoreStr = BaseScore == 255 ? "不设置" : BaseScore + "分";
        string rule = string.Empty;
        // MaoKan is checked for every game type. The checks after it depend on GameType, so the
        // same dwRules slot only matters for some types: CheAnMao is read only under MaoKan and
        // SanJingGouXueLiu.
        if (MaoKan==2)
        {
            rule += "不带毛坎  ";
        }
        if (GameType == (int)GameTypeEnum.Game_MaoKan)
        {
            if (CheAnMao == 2)
            {
                rule += "扯暗毛  ";
            }
            if (BaoChong == 2)
            {
                rule += "包铳  ";
            }
        }
        if (GameType == (int)GameTypeEnum.Game_ShuangDaoRen)
        {
            // Within ShuangDaoRen, a HuLimite of 1 is shown as a rule text rather than as a score.
            if (HuLimite == 1)
            {
                rule += "21胡  ";
            }
            if (ZiMoDaiHong == (int)HongEnum.zimoType_hong)
            {
                rule += "自摸带红  ";
            }
            if (TieMao == (int)MaoEnum.TieMaoType_Y)
            {
                rule += "贴毛  ";
            }
            if (ChaTing==(int)ChaTingEnum.Ting_Soft)
            {
                rule += "查软听  ";
            }
            if (ChaTing == (int)ChaTingEnum.Ting_Hard)
            {
                rule += "查硬听  ";
            }
        }
        if (GameType == (int)GameTypeEnum.Game_SanJingGouXueLiu)
        {
            if (CheAnMao == 2)
            {
                rule += "扯暗毛  ";
            }
        }
        if(GameType == (int)GameTypeEnum.Game_SanJingLiangGang)
        {
        }
        // In this branch ZiMoDaiHong is compared with the literal 2, not with
        // HongEnum.zimoType_hong as in the ShuangDaoRen branch.
        if (GameType == (int)GameTypeEnum.Game_YiZhongShu)
        {
            if (aTree == 2)
            {
                rule += "一棵树  ";
            }
            if (twoYuanJu == 2)
            {
                rule += "两圆句  ";
            }
            if (ZiMoDaiHong == 2)
            {
                rule += "自摸带红  ";
            }
            
        }

        lb_SDRInfo[0].text = clubName;
        lb_SDRInfo[1].text = clubRemark;
        lb_SDRInfo[2].text = RoundCountStr;
        lb_SDRInfo[3].text = owner;
        lb_SDRInfo[4].text = rule;
        lb_SDRInfo[5].text = BaseScoreStr;
        // With no rule texts, the whole row (the label's parent object) is hidden instead of
        // showing the not-set text.
        if (rule ==string.Empty)
        {
            lb_SDRInfo[4].transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the create-club form for the current kind with mode 2 and the rule list built in
    /// Start. A kind other than the three listed opens nothing.
    /// </summary>
    void BtnChangeRuleOnClick(GameObject btn)
    {
        if (ClubMainManager.m_KindID == (int)GameType.SDR3A)
        {
            GameObject go = UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateThreeGoldClub", null);
            go.GetComponent<CreateThreeGoldClub>().SetType(2, GameRuleList);
        }
        if (ClubMainManager.m_KindID == (int)GameType.SDR5A)
        {
            GameObject go = UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateFiveGoldClub", null);
            go.GetComponent<CreateFiveGoldClub>().SetType(2, GameRuleList);
        }
        if (ClubMainManager.m_KindID == (int)GameType.SDRSBG)
        {
            GameObject go = UIManage.Instance.ShowPrefabs ("Prefabs/Club/CreateClub/CreateSDRClub", null);
            go.GetComponent<CreateSDRClub>().SetType(2, GameRuleList);
        }


    }
}
