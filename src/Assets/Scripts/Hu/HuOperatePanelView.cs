/*
 * Shows the winning-hand panel, lists the winner's weave groups in a grid, and lets the player
 * either claim the win or give it up. Awake subscribes to two message names and OnDestroy
 * unsubscribes them; Execute destroys the panel on any handled message. One of Set, FLSSet or
 * BackGameSet fills the grid. Each adds one HuWareaItem prefab per weave and a final one for the
 * yakou cards, then repositions the grid. The shared hua-card count dictionary is consumed row by
 * row, so the order in which rows are built decides which rows show hua cards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HuOperatePanelView : MonoBehaviour, DFICommand {
	[SerializeField]
	private Card UI_MainHua;
	[SerializeField]
	private UILabel UI_HuNum;
	[SerializeField]
	private UILabel UI_HuScore;
	[SerializeField]
	private UIGrid UI_Grid;
	[SerializeField]
	private GameObject UI_BtnClose;
	[SerializeField]
	private GameObject UI_BtnOK;
	[SerializeField]
	private UILabel UI_NoGoldCard;

	/// <summary>
	/// Registered in Awake and removed in OnDestroy with the same array, so both calls always cover
	/// the same names.
	/// </summary>
	string[] m_Messages = new string[]{ "Game_Event_Game_Operate", "Game_Event_Game_Hu_Result_Notify" };

	/// <summary>
	/// Set by Set, FLSSet or BackGameSet; Abandon reads it to decide whether to show a tip before
	/// passing.
	/// </summary>
	private bool m_IsSendCard;

	void Awake() {
		MessageEvent.Instance.RegMultiCmd (this, m_Messages);
	}

	// Use this for initialization
	void Start () {
		UIEventListener.Get(UI_BtnClose).onClick = Abandon;
		// Confirms the win by sending WIK_CHI_HU with three zero bytes on the operate channel,
		// then closes the panel.
		UIEventListener.Get(UI_BtnOK).onClick = delegate(GameObject go) { 
			ArrayList list = new ArrayList{ GameLogic.WIK_CHI_HU, (byte)0, (byte)0, (byte)0 };
			MessageEvent.Instance.SendMessage("Game_Event_Game_Operate", list);
			NGUITools.Destroy(this.gameObject);
		};
		UI_MainHua.EnableTouch (false);
		if (Global.CurGameType==GameType.FLS) {
			UI_HuScore.transform.parent.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		MessageEvent.Instance.RemoveMultiCmd (this, m_Messages);
	}

	public void Execute (Message message) {
		switch (message.Name) {
		case "Game_Event_Game_Hu_Result":
		case "Game_Event_Game_Hu_Result_Notify":
		case "Game_Event_Game_Operate":
			// Destroying the panel also runs OnDestroy, which unsubscribes it, so it reacts to at
			// most one of these messages in practice.
			if (this.gameObject != null) {
				NGUITools.Destroy(this.gameObject);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// With no stored action this is a plain pass: it sends WIK_NULL. Otherwise it replays the
	/// stored action as a game-type-specific operate notify, so the other available operations are
	/// offered again. The stored action fields are then cleared so they are not reused.
	/// </summary>
	private void Abandon(GameObject go) {
		GameData gd = DataManager.Instance.GameData;
		if (gd.ActionMask == GameLogic.WIK_NULL) {
			if (m_IsSendCard) {
				MessageEvent.Instance.SendMessage ("Game_Event_Tips", "请出牌");
			}
			ArrayList list = new ArrayList{ GameLogic.WIK_NULL, (byte)0,(byte)0,(byte)0 };
			MessageEvent.Instance.SendMessage("Game_Event_Game_Operate", list);
			NGUITools.Destroy(this.gameObject);
		} else {
			if (Global.CurGameType == GameType.SDRSBG) {
				CmdHuapaiSBG.CMD_S_OperateNotify huOpNotify = new CmdHuapaiSBG.CMD_S_OperateNotify {
					cbActionCard = gd.ActionCard,
					cbActionMask = gd.ActionMask,
					HuCardItem = CmdHuapaiSBG.CMD_HuCardItem.GetInstance (),
					wResumeUser = gd.ActionResumeUser
				};
				MessageEvent.Instance.SendMessage ("Game_Event_Game_Operate_Notify", huOpNotify);
			} else if (Global.CurGameType == GameType.FLS) {
				CmdFls.CMD_S_OperateNotify huOpNotify = new CmdFls.CMD_S_OperateNotify {
					cbActionMask = gd.ActionMask,
					cbActionCard = gd.ActionCard,
				    HuCardItem = CmdFls.tagHuCardItem.GetInstance()
				};
				MessageEvent.Instance.SendMessage ("Game_Event_Game_Operate_Notify", huOpNotify);
			} else {
				CmdHuapai.CMD_S_OperateNotify huOpNotify = new CmdHuapai.CMD_S_OperateNotify {
					cbActionCard = gd.ActionCard,
					cbActionMask = gd.ActionMask,
					HuCardItem = CmdHuapai.CMD_HuCardItem.GetInstance (),
					wResumeUser = gd.ActionResumeUser
				};
				Debug.LogWarning("--花牌胡牌放弃操作："+gd.ActionCard+",操作码："+gd.ActionMask);
				MessageEvent.Instance.SendMessage ("Game_Event_Game_Operate_Notify", huOpNotify);
			}


			// Resets the stored action so the next Abandon with no new action takes the plain-pass
			// branch.
			gd.ActionCard = 0;
			gd.ActionMask = (byte)GameLogic.WIK_NULL;
			gd.ActionResumeUser = 65535; 
			NGUITools.Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// cbLZReplace, when given, must have at least two entries; its first two slots are logged and
	/// matched here and by the weave rows, which set a matched slot to 255 so it is used once.
	/// </summary>
	public void Set(byte hucard, CmdHuapai.CMD_HuCardItem cmd, byte[] cbLZReplace = null, bool isSendCard = false) {
		if (cbLZReplace != null) {
			Debug.LogWarning("赖子:"+cbLZReplace[0]+"  "+cbLZReplace[1]);
		} else {
			Debug.LogWarning("没有赖子");
		}
		// Starts from the hua counts GameData holds, keyed by card index. If the winning card is
		// itself a hua card, it is added, e.g. an existing count of 1 at its index becomes 2.
		Dictionary<int, int> huaCardCount = DataManager.Instance.GameData.GetHuaCardCount (null);
		if (GameLogic.IsHuaCard (hucard)) {
			byte index = GameLogic.SwitchValue2Index (hucard);
			if (huaCardCount.ContainsKey (index)) {
				huaCardCount [index]++;
			} else {
				huaCardCount.Add (index, 1);
			}
		}

		UI_HuNum.text = cmd.cbHuPoint.ToString ();
		UI_HuScore.text = cmd.cbHuScore.ToString ();
		if (cmd.cbGoldCard == 255) {
			UI_MainHua.gameObject.SetActive (false);
			UI_NoGoldCard.gameObject.SetActive (true);
		} else {
			UI_MainHua.Value = Global.CurGameType == GameType.SDRSDZ ? cmd.cbGoldCard : GameLogic.SwitchIndex2Value (cmd.cbGoldCard);
		}
		m_IsSendCard = isSendCard;

		// Hua counts per center card, skipping 255 entries. A center card that repeats has its
		// counts summed, e.g. two weaves on index 4 with counts 1 and 2 give {4: 3}.
		Dictionary<int, int> centerCardHuaCcount = new Dictionary<int, int> ();
		for (int i = 0; i < cmd.cbCenterCard.Length; i++) {
			if (cmd.cbCenterCard [i] != 255) {
				if (centerCardHuaCcount.ContainsKey (cmd.cbCenterCard [i])) {
					centerCardHuaCcount [cmd.cbCenterCard [i]] += cmd.cbHuaCardCount [i];
				} else {
					centerCardHuaCcount.Add (cmd.cbCenterCard [i], cmd.cbHuaCardCount [i]);
				}
			}
		}
		// The first userOpCount weaves are the player's own operated groups. They draw from the
		// center-card counts and get a null replace array, so no substitution happens in them.
		int userOpCount = GameTableView.FindUserOperateCardCount (DataManager.Instance.GameData.meChairID);
		for (int i = 0; i < userOpCount; i++) {
			GameObject huandArea = Resources.Load<GameObject> ("Prefabs/UI/Game/HuWareaItem");
			huandArea = NGUITools.AddChild (UI_Grid.gameObject, huandArea);
			huandArea.transform.localScale = new Vector3 (2, 2, 1);
			byte[] abc = null;
			huandArea.GetComponent<HuWareaItemView> ().Set (cmd.cbWeaveKind [i], cmd.cbCenterCard [i], ref centerCardHuaCcount,ref abc );
		}
		//吃下的牌例外
		List<int> tempList = new List<int> ();
		for (int i = userOpCount; i < cmd.cbWeaveKind.Length; i++) {
			if (cmd.cbWeaveKind [i] == GameLogic.WIK_WU_CANG) {
				tempList.Add (i);
			}
		}
		for (int i = userOpCount; i < cmd.cbWeaveKind.Length; i++) {
			if (cmd.cbWeaveKind [i] == GameLogic.WIK_SI_CANG) {
				tempList.Add (i);
			}
		}
		for (int i = userOpCount; i < cmd.cbWeaveKind.Length; i++) {
			if (cmd.cbWeaveKind [i] == GameLogic.WIK_DUI) {
				tempList.Add (i);
			}
		}
		for (int i = userOpCount; i < cmd.cbWeaveKind.Length; i++) {
			if (cmd.cbWeaveKind [i] == GameLogic.WIK_QI_TA) {
				tempList.Add (i);
			}
		}
		// In SDRSDZ the bound is 1, so a row is drawn here only when userOpCount is 0, and then
		// only the first collected weave. Otherwise every collected weave whose center card is not
		// 255 is drawn. These rows share huaCardCount and cbLZReplace by ref, so earlier rows take
		// hua cards and replace slots first.
		for (int i = userOpCount; i < (Global.CurGameType == GameType.SDRSDZ ? 1 : cmd.cbWeaveKind.Length) && (i - userOpCount) < tempList.Count; i++) {
			if (cmd.cbCenterCard [tempList [(i - userOpCount)]] != 255) {
				GameObject huandArea = Resources.Load<GameObject> ("Prefabs/UI/Game/HuWareaItem");
				huandArea = NGUITools.AddChild (UI_Grid.gameObject, huandArea);
				huandArea.transform.localScale = new Vector3 (2, 2, 1);
				huandArea.GetComponent<HuWareaItemView> ().Set (cmd.cbWeaveKind [tempList [(i - userOpCount)]], cmd.cbCenterCard [tempList [(i - userOpCount)]], ref huaCardCount,ref cbLZReplace );
			}
		}
		// The yakou row is built after the weave rows, so it only gets the hua counts and replace
		// slots those rows left.
		GameObject huYaKouArea = Resources.Load<GameObject> ("Prefabs/UI/Game/HuWareaItem");
		huYaKouArea = NGUITools.AddChild (UI_Grid.gameObject, huYaKouArea);
		huYaKouArea.transform.localScale = new Vector3 (2, 2, 1);
		// Each yakou entry consumes at most one replace slot, because of the break. A match clears
		// that slot to 255 and rewrites the entry to 22. These writes change the caller's
		// cmd.cbYaKou and cbLZReplace arrays.
		for (int m = 0; m < cmd.cbYaKou.Length; m++) {
			byte tmpcbYaKou = cmd.cbYaKou [m];
			if (tmpcbYaKou >= 0) {
				for (int n = 0; n < 2; n++) {
					if (cbLZReplace != null && cbLZReplace[n] == tmpcbYaKou && !GameLogic.IsHuaCard(GameLogic.SwitchIndex2Value(tmpcbYaKou))) {
						cbLZReplace [n] = 255;
						cmd.cbYaKou [m] = 22;
						break;
					}
				}
			}
		}
		huYaKouArea.GetComponent<HuWareaItemView> ().SetYaKou (cmd.cbYaKou, ref huaCardCount);
		UI_Grid.repositionNow = true;
		UI_Grid.Reposition ();
	}

	/// <summary>
	/// FLS variant: the winning card is shown directly as a value, and it is stored in PlayerPrefs
	/// under "HuCard". Every weave is drawn in the order received, with no hua or substitute
	/// handling.
	/// </summary>
	public void FLSSet(CmdFls.tagHuCardItem cmd,byte HuCard, bool isSendCard = false, bool isShowGiveUp = true)
	{
		Dictionary<int, int> huaCardCount = DataManager.Instance.GameData.GetHuaCardCount (null);
		UI_HuNum.text = cmd.wHuPoint.ToString ();
		UI_HuScore.text = cmd.cbHuScore.ToString ();
		UI_MainHua.Value = HuCard;
		PlayerPrefs.SetInt ("HuCard", HuCard);
		m_IsSendCard = isSendCard;
		Debug.LogWarning ("----------------isShowGiveUp:" + isShowGiveUp);
		// When giving up is not allowed, the close button's collider is disabled so clicks no
		// longer reach Abandon, and its "warn" child is shown.
		if (!isShowGiveUp) {
			UI_BtnClose.GetComponent<BoxCollider> ().enabled = false;
			UI_BtnClose.transform.FindChild ("warn").gameObject.SetActive (true);
		}

		for (int i = 0; i < cmd.cbWeaveKind.Length; i++) {
			GameObject huandArea = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
			huandArea = NGUITools.AddChild(UI_Grid.gameObject, huandArea);
			huandArea.transform.localScale = new Vector3(2, 2, 1);
			huandArea.GetComponent<HuWareaItemView>().SetFls(cmd.cbWeaveKind[i], cmd.cbCenterCard[i],false);
		}

		GameObject huYaKouArea = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
		huYaKouArea = NGUITools.AddChild(UI_Grid.gameObject, huYaKouArea);
		huYaKouArea.transform.localScale = new Vector3(2, 2, 1);
		huYaKouArea.GetComponent<HuWareaItemView>().SetYaKouFls(cmd.cbYaKou,false);
		UI_Grid.repositionNow = true;
		UI_Grid.Reposition();
	}

	/// <summary>
	/// 回放专用
	/// </summary>
	/// <param name="Winner">赢家座位号</param>
	/// <param name="HandHuaCount">赢家手牌花牌数据</param>
	/// <param name="hucard">胡牌牌值.</param>
	/// <param name="cmd">结算消息.</param>
	/// <param name="isSendCard">If set to <c>true</c> is send card.</param>
	public void BackGameSet(int Winner,int[] HandHuaCount, byte hucard, CmdHuapai.CMD_HuCardItem cmd,byte[] cbLZReplace = null, bool isSendCard = false)
	{
		UI_HuNum.text = cmd.cbHuPoint.ToString ();
		UI_HuScore.text = cmd.cbHuScore.ToString ();
		if (cmd.cbGoldCard == 255) {
			UI_MainHua.gameObject.SetActive (false);
			UI_NoGoldCard.gameObject.SetActive (true);
		} else {
			UI_MainHua.Value = Global.CurGameType == GameType.SDRSDZ ? cmd.cbGoldCard : GameLogic.SwitchIndex2Value (cmd.cbGoldCard);
		}
		m_IsSendCard = isSendCard;

		Dictionary<int, int> centerCardHuaCcount = new Dictionary<int, int> ();
		for (int i = 0; i < cmd.cbCenterCard.Length; i++) {
			if(cmd.cbCenterCard [i]!=255)
			{
				if (centerCardHuaCcount.ContainsKey (cmd.cbCenterCard [i])) {
					centerCardHuaCcount [cmd.cbCenterCard [i]] += cmd.cbHuaCardCount [i];
				} else {
					centerCardHuaCcount.Add (cmd.cbCenterCard [i], cmd.cbHuaCardCount [i]);
				}
			}
		}
		//***********************手牌花牌*****************************//
		Dictionary<int, int> huaCardCount = new Dictionary<int, int> ();
		// Replay hand counts are keyed by i*2, e.g. HandHuaCount[3] = 1 becomes {6: 1}. Zero
		// counts are left out, so a key is present only when there is something to consume.
		for (int i = 0; i < HandHuaCount.Length; i++) 
		{
			if (HandHuaCount [i] != 0) 
			{
				huaCardCount.Add (i*2, HandHuaCount [i]);
			}
		}
		foreach(var item in centerCardHuaCcount)
		{
			Debug.LogWarning ("花牌数量：card = " + item.Key + ",count:" + centerCardHuaCcount [item.Key]);
		}
		// Uses the given Winner's seat rather than the local player's seat. After the operated
		// weaves, every remaining weave is drawn in stored order, without the kind sorting or 255
		// filtering that Set applies.
		int userOpCount = GameTableView.FindUserOperateCardCount (Winner);
		for (int i = 0; i < userOpCount; i++) {
			GameObject huandArea = Resources.Load<GameObject> ("Prefabs/UI/Game/HuWareaItem");
			huandArea = NGUITools.AddChild (UI_Grid.gameObject, huandArea);
			huandArea.transform.localScale = new Vector3 (2, 2, 1);
			huandArea.GetComponent<HuWareaItemView> ().Set (cmd.cbWeaveKind [i], cmd.cbCenterCard [i], ref centerCardHuaCcount,ref cbLZReplace);
		}
		for (int i = userOpCount; i < cmd.cbWeaveKind.Length; i++) {
			GameObject huandArea = Resources.Load<GameObject> ("Prefabs/UI/Game/HuWareaItem");
			huandArea = NGUITools.AddChild (UI_Grid.gameObject, huandArea);
			huandArea.transform.localScale = new Vector3 (2, 2, 1);
			huandArea.GetComponent<HuWareaItemView> ().Set (cmd.cbWeaveKind [i], cmd.cbCenterCard [i], ref huaCardCount,ref cbLZReplace);
		}
		GameObject huYaKouArea = Resources.Load<GameObject> ("Prefabs/UI/Game/HuWareaItem");
		huYaKouArea = NGUITools.AddChild (UI_Grid.gameObject, huYaKouArea);
		huYaKouArea.transform.localScale = new Vector3 (2, 2, 1);
		huYaKouArea.GetComponent<HuWareaItemView> ().SetYaKou (cmd.cbYaKou, ref huaCardCount);
		UI_Grid.repositionNow = true;
		UI_Grid.Reposition ();
	}

	public void HideSlf(){
		NGUITools.Destroy (this.gameObject);
	}

}
