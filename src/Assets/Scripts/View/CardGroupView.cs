/*
 * Manages one on-screen group of cards as a message-driven NGUI view. Awake subscribes it to the
 * game events in m_Messages, and Execute routes each event to a handler that adds, removes,
 * selects or clears cards. Cards are tracked in cardsGameObject, but Arrange lays out the
 * transform's children, so cards must be parented here before Arrange positions them. Only the
 * object named CardGroup_9 accepts dealt cards for the local player's chair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CardGroupView : MonoBehaviour,DFICommand {
	private GameData m_GameData;
	private ArrayList cardsGameObject = new ArrayList();
	/// <summary>
	/// In FLS games Start sets this to the UI Root object, so it is non-null and Arrange always
	/// uses the 140 spacing.
	/// </summary>
	private GameObject m_SelectedCard;
	private string[] m_Messages = {
		"Game_Event_Drop_Card_Release",
		"Game_Event_User_Out_Card",
		"Game_Event_User_Select_Card",
		"Game_Event_Game_Send_Card",
		"Game_Event_Game_Send_Cang_Card",
		"Game_Event_Arrange_All_Card_Group_",
		"Game_Event_Game_Ready",
	};
	void Awake(){
		// Registration in Awake is paired with RemoveMultiCmd in OnDestroy, so a destroyed view
		// stops receiving events.
		MessageEvent.Instance.RegMultiCmd(this,m_Messages);
		m_GameData = DataManager.Instance.GameData;
	}
	// Use this for initialization
	void Start () {
		if(Global.CurGameType == GameType.FLS)
		{
			m_SelectedCard = GameObject.Find("UI Root");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDestroy(){
		MessageEvent.Instance.RemoveMultiCmd(this,m_Messages);
	}
	public void Execute(Message message){
		switch(message.Name)
		{
		case "Game_Event_Drop_Card_Release":
			Dictionary<string,Transform> drop = (Dictionary<string,Transform>)message.Body;
			OnDropCardRelease(drop);
			break;
		case "Game_Event_Arrange_All_Card_Group_":
			// FLS passes IsInit true, which forces the widest 140 spacing.
			Arrange(Global.CurGameType == GameType.FLS);
			break;
		case "Game_Event_User_Out_Card":
			break;
		case "Game_Event_User_Select_Card":
			OnUserSelectCard((GameObject)message.Body);
			break;
		case "Game_Event_Game_Send_Card":
			if(Global.CurGameType == GameType.SDRSBG)
			{
				CmdHuapaiSBG.CMD_S_SendCard sendCardData = (CmdHuapaiSBG.CMD_S_SendCard)message.Body;
				OnSendCard(sendCardData.cbCardData,sendCardData.wCurrentUser);
			}
			else if(Global.CurGameType == GameType.FLS)
			{
				CmdFls.CMD_S_SendCard sendCardData = (CmdFls.CMD_S_SendCard)message.Body;
				// The FLS message carries a single card byte, so it is wrapped in an array to
				// share the multi-card path.
				OnSendCard(new byte[]{sendCardData.cbCardData},sendCardData.wCurrentUser);
			}else{
				CmdHuapai.CMD_S_SendCard sendCardData = (CmdHuapai.CMD_S_SendCard)message.Body;
				OnSendCard(sendCardData.cbCardData,sendCardData.wCurrentUser);
			}
			break;
		case "Game_Event_Game_Send_Cang_Card":
			OnSendCangCard(message.Body);
			break;
		case "Game_Event_Game_Ready":
			OnGameReady();
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Instantiates the card prefab under this group and records it as GameData.CurrentOutCard.
	/// Unless m_IsAreadyHu is set, it scales up from zero to 2.5 over 0.5 seconds. Otherwise it
	/// appears at full size at once, and outside CardGroup_9 its collider is removed.
	/// </summary>
	public GameObject AddCard(byte value,bool arrange = false)
	{
		CardsLog("add befor");

		GameObject card = Resources.Load("Prefabs/UI/Game/Card") as GameObject;
		card = NGUITools.AddChild(gameObject,card);
		m_GameData.CurrentOutCard = card;
		card.GetComponent<Card>().Value = value;
		cardsGameObject.Add(card);
		if(!m_GameData.m_IsAreadyHu)
		{
			card.transform.localScale = Vector3.zero;
			Hashtable ht = iTween.Hash("scale",new Vector3(2.5f,2.5f,2.5f),"islocal",true,"time",0.5f);
			iTween.ScaleTo(card,ht);
		}
		else
		{
			card.transform.localScale = new Vector3(2.5f,2.5f,2.5f);
			if(gameObject.name != "CardGroup_9")
			{
				NGUITools.Destroy(card.GetComponent<BoxCollider>());
			}
		}
		if(arrange)
		{
			Arrange();
		}
		CardsLog("add after");
		return card;
	}
	public void AddCards(byte[] values)
	{
		CardsLog("add befor");
		// A value of 0 is skipped, so zero-padded server arrays add only real cards.
		foreach(byte value in values)
		{
			if(value != 0)
			{
				AddCard(value);
			}
		}
		Arrange();
		CardsLog("add after");
	}
	/// <summary>
	/// Reparents an existing card rather than creating one; MarkParentAsChanged lets NGUI widgets
	/// re-resolve their panel after the move.
	/// </summary>
	public void AddCard(GameObject card,bool arrange = false)
	{
		CardsLog("add befor");
		card.transform.parent = transform;
		NGUITools.MarkParentAsChanged(card);
		cardsGameObject.Add(card);
		if(arrange)
		{
			Arrange();
		}
		CardsLog("add after");
	}
	private void AddCards(GameObject[] cards)
	{
		foreach(GameObject card in cards)
		{
			AddCard(card);
		}
		Arrange();
	}
	/// <summary>
	/// Counts tracked cards whose Card.Index matches; null entries are ignored, and any exception
	/// is logged, returning the count reached so far.
	/// </summary>
	public int GetCardCount(byte index)
	{
		int count = 0;
		try
		{
			foreach (GameObject obj in cardsGameObject)
			{
				if (obj != null && obj.GetComponent<Card>().Index == index)
				{
					count++;
				}
			}

		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
		}
		return count;
	}
//	返回第一张index的牌
	public GameObject GetCard(byte index){
		foreach (GameObject obj in cardsGameObject)
		{
			if (obj != null && obj.GetComponent<Card>().Index == index)
			{
				return obj;
			}
		}
		return null;
	}
//	返回全部index的牌
	public List<GameObject> GetCards(byte index){
		List<GameObject> objs = new List<GameObject>();
		foreach (GameObject obj in cardsGameObject)
		{
			if (obj != null && obj.GetComponent<Card>().Index == index)
			{
				objs.Add(obj);
			}
		}
		return objs;
	}
	public int GetCardCount(){
		return cardsGameObject.Count;
	}
	/// <summary>
	/// With del false the card is only untracked and stays in the scene, so callers that move it
	/// elsewhere keep the object.
	/// </summary>
	public void RemoveCard(GameObject card,bool del=false,bool arrange = false)
	{
		if(cardsGameObject.Contains(card))
		{
			byte value = card.GetComponent<Card>().Value;
			try
			{
				CardsLog("remove before");
				cardsGameObject.Remove(card);
				if(del)
				{
					NGUITools.Destroy(card);
				}
				CardsLog("remove after");
			}
			catch(System.Exception e)
			{
			}
		}
		if(arrange)
		{
			Arrange();
		}
	}
	private void CardsLog(string log)
	{
	}
	private byte[] GetCardsValue()
	{
		try
		{
			int count = transform.childCount;
			byte[] values = new byte[count];
			for (int i=0;i<count;i++)
			{
				values[i] = transform.GetChild(i).GetComponent<Card>().Value;
			}
			return values;
		}
		catch(System.Exception e)
		{
			return null;
		}
	}
	/// <summary>
	/// Removes and destroys only the first card with a matching Value. The break is required
	/// because continuing a foreach after removing from the ArrayList would throw.
	/// </summary>
	public void RemoveCard(int value,bool arrange = false)
	{
		foreach (GameObject card in cardsGameObject)
		{
			if(card.GetComponent<Card>().Value == value)
			{
				cardsGameObject.Remove(card);
				NGUITools.Destroy(card);
				break;
			}
		}
		if(arrange)
		{
			Arrange();
		}
	}
	/// <summary>
	/// Each value removes at most one card, so a value listed twice removes two matching cards.
	/// </summary>
	public void RemoveCards(int[] values)
	{
		foreach(int value in values)
		{
			RemoveCard(value);
		}
		Arrange();
	}
	/// <summary>
	/// Orders the children by Card.Index and spaces them along the local y axis from startx, giving
	/// each a descending Depth. Example: with 7 children and no selection the interval is 90, so
	/// positions run -300, -210, -120 and so on, and depths run 17, 16, 15 and so on.
	/// </summary>
	public void Arrange(bool IsInit=false)
	{
		if(transform.childCount>0)
		{
			float interval;
			if(m_SelectedCard)
			{
				interval = 140f;
			}
			else
			{
				interval = 110;
				// Without a selection, spacing tightens as the group grows: 110 up to 5 cards, 90
				// for 6 to 8 cards, and 60 beyond that.
				if(transform.childCount>5 && transform.childCount <= 8)
				{
					interval = 90;
				}
				else if(transform.childCount>8)
				{
					interval = 60f;
				}
			}
			if(IsInit)
			{
				interval = 140f;
			}
			float startx = -300f;
			if(Global.CurGameType == GameType.SDRSDZ)
			{
				startx = -200f;
			}
			// Depth starts above the child count and decreases, so earlier cards in the sorted
			// order draw over later ones.
			int startDepth = transform.childCount+10;
			ArrayList androidcards = new ArrayList();
			for (int i=0;i<transform.childCount;i++)
			{
				androidcards.Add(transform.GetChild(i).gameObject);
			}
			androidcards.Sort(new CardComparer());
			foreach(GameObject temp in androidcards)
			{
				Transform card = temp.transform;
				card.localPosition = new Vector3(0, startx, 1);

				card.GetComponent<Card>().Position = card.localPosition;
				card.GetComponent<Card>().Depth = startDepth;
				startx +=interval;
				startDepth--;

			}
		}
	}
	/// <summary>
	/// The dictionary must hold source, target and card keys. When source and target are both this
	/// group, the card is removed and re-added before one Arrange.
	/// </summary>
	private void OnDropCardRelease(Dictionary<string,Transform> data)
	{
		if(data["source"] == transform)
		{
			RemoveCard(data["card"].gameObject);
		}
		if(data["target"] == transform)
		{
			AddCard(data["card"].gameObject);
		}
		if(data["source"] == transform || data["target"] == transform)
		{
			Arrange();
		}
	}
	/// <summary>
	/// Acts only while the local chair is the current actor; a value of 49 returns without doing
	/// anything. It destroys the card, sends it to the game, re-arranges and broadcasts the
	/// removal.
	/// </summary>
	private void OnUserOutCard(ArrayList data)
	{
		if(Game.Instance.CurrentActionUser == m_GameData.meChairID)
		{
			byte value = (byte)data[0];
			if(value == 49)
			{
				return;
			}
			GameObject card = (GameObject)data[1];
			if(cardsGameObject.Contains(card) && Game.Instance.CurrentActionUser == m_GameData.meChairID)
			{
				NGUITools.Destroy(card);
				Game.Instance.SendOutCard(value);
				Arrange();
				MessageEvent.Instance.SendMessage("Game_Event_CardGroup_Remove_Card",data);
			}
		}
	}
	/// <summary>
	/// Selecting the already selected card clears the selection; any other tracked card becomes the
	/// selection. Either way the group is re-laid out, so the spacing changes.
	/// </summary>
	private void OnUserSelectCard(GameObject card)
	{
		if(cardsGameObject.Contains(card))
		{
			if(m_SelectedCard != null && m_SelectedCard.Equals(card))
			{
				m_SelectedCard = null;
			}
			else
			{
				m_SelectedCard = card;
			}
			Arrange();
		}
	}
	private void OnSendCard(byte[] cbCardData,ushort wCurrentUser)
	{
		if(wCurrentUser == m_GameData.meChairID)	//发牌
		{
				if(this.gameObject.name == "CardGroup_9")
				{
					AddCards(cbCardData);
				}
		}
	}

	/// <summary>
	/// The FLS message carries a single card, while other games carry an array.
	/// </summary>
	private void OnSendCangCard(System.Object data)
	{
		if(Global.CurGameType == GameType.FLS)
		{
			CmdFls.CMD_S_SendCangCard jsonData = (CmdFls.CMD_S_SendCangCard)data;
			if(jsonData.wCurrentUser == m_GameData.meChairID)	//发牌
			{
				if(this.gameObject.name == "CardGroup_9")
				{
					AddCards(new byte[]{jsonData.cbCardData});
				}
			}
		}
		else
		{
			CmdHuapai.CMD_S_SendCangCard jsonData = (CmdHuapai.CMD_S_SendCangCard)data;
			if(jsonData.wCurrentUser == m_GameData.meChairID)	//发牌
			{
				if(this.gameObject.name == "CardGroup_9")
				{
					Debug.LogWarning("藏牌发牌 添加手牌"+jsonData.cbCardData[0]);
					AddCards(jsonData.cbCardData);
				}
			}
		}
	}
	/// <summary>
	/// Destroys every child and clears the tracked list for a new round; FLS keeps m_SelectedCard
	/// so its wide spacing persists.
	/// </summary>
	private void OnGameReady()
	{
		GameObject[] cards = Utils.GetChildsGameObject(transform);
		foreach (GameObject card in cards)
		{
			NGUITools.Destroy(card);
		}
		cardsGameObject.Clear();
		if(Global.CurGameType != GameType.FLS)
		{
			m_SelectedCard = null;
		}
	}

	private void ClearHandCardGroup()
	{
		Debug.LogWarning("ClearHandCardGroup");
		GameObject[] cards = Utils.GetChildsGameObject(transform);
		foreach (GameObject card in cards)
		{
			NGUITools.Destroy(card);
		}
	}
	private void OnOperateResult(ArrayList data)
	{

	}
}
/// <summary>
/// Sorts card GameObjects in ascending Card.Index order; equal indexes compare as 0, so their
/// relative order is not fixed by this comparer.
/// </summary>
class CardComparer : IComparer {
	public CardComparer(){

	}
	public int Compare(System.Object x, System.Object y)
	{
		if(((GameObject)x).GetComponent<Card>().Index > ((GameObject)y).GetComponent<Card>().Index)
		{
			return 1;
		}
		else if(((GameObject)x).GetComponent<Card>().Index < ((GameObject)y).GetComponent<Card>().Index)
		{
			return -1;
		}else {
			return 0;
		}
	}
}
