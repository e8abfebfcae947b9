/*
 * A hand card built on NGUI drag-and-drop. Setting Index or Value keeps the two in step through
 * GameLogic conversions and updates the sprite. The Value setter also picks the card atlas from a
 * saved preference and toggles the jing tag. On drag release, the surface tag decides what
 * happens: the card moves into another GameCardGroup and a drop event is broadcast, or it snaps
 * back. If dropped elsewhere on the player's turn after moving far enough, it broadcasts an
 * out-card request subject to the hidden-card rules. Clicks broadcast a selection, and SettingAnim
 * shows the raise animation. All coordination runs through MessageEvent string events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Card : UIDragDropItem {
	
	[SerializeField]
	private byte _index;

	private int _depth;
	
	private byte _value;

	// 精牌标记
	public GameObject m_JingTag;

	[SerializeField]
	private BoxCollider m_Collider;
	
	/// <summary>
	/// The setter assigns Value, whose setter recomputes _index from that value. _index therefore
	/// ends as SwitchValue2Index(SwitchIndex2Value(value)), and the sprite name is set in both
	/// setters.
	/// </summary>
	public byte Index{
		[System.Diagnostics.DebuggerStepThrough()]
		get{
			return _index;
		}
		
		set{
			_index = value;
			Value = GameLogic.SwitchIndex2Value (value);

			SetSpriteName(Value);
		}

	}
	
	/// <summary>
	/// Reads and writes the UISprite depth directly on each access.
	/// </summary>
	public int Depth{
		get{
			return GetComponent<UISprite>().depth;
		}
		
		set{
			GetComponent<UISprite>().depth = value;
		
		}
	}
	
	public Vector3 Position{
		get{
			return this.transform.localPosition;
		}
		
		set{
			this.transform.localPosition = value;
		}
	}
	
	public byte Value{
		get{
			return _value;
		}
		
		set{
			// The atlas is only swapped outside FLS. "Normal", an empty preference or any unknown
			// string all fall to the N atlas, and only "Salix" picks the S atlas.
			if (Global.CurGameType != GameType.FLS) {
				string cardType = PlayerPrefs.GetString("playerCardPatternType");
				switch (cardType) {
				case "Normal":
				case "":
				default:
				{
					UIAtlas playerAtlas = (UIAtlas)Resources.Load("Prefabs/Atlas/SDR_N_Card",typeof(UIAtlas));
					gameObject.GetComponent<UISprite>().atlas = playerAtlas;
					break;
				}
				case "Salix":
				{
					UIAtlas playerAtlas = (UIAtlas)Resources.Load("Prefabs/Atlas/SDR_S_Card",typeof(UIAtlas));
					gameObject.GetComponent<UISprite>().atlas = playerAtlas;
					break;
				}
				}
			}
			_value = value;

			#region 翻精
			// 是否是翻精
			int fanJinCard = 0;
			// When no GameInfoPanelManager instance exists, the saved "GoldCard" preference
			// replaces the static value.
			fanJinCard = GameInfoPanelManager.FanJinCard;	
			if(GameInfoPanelManager.Instance == null)
				fanJinCard = PlayerPrefs.GetInt("GoldCard");
			bool Checkflag = false;
			if(PlayerPrefs.GetString("FLSGameType").Equals("当阳翻精") || PlayerPrefs.GetString("FLSGameType").Equals("远安翻精")){
				Checkflag = true;
			}
			if(m_JingTag != null){
				// The tag shows only when all three hold: the game is FLS, the saved FLS type is
				// one of the two listed strings, and this card's value equals the jing card.
				m_JingTag.SetActive(Global.CurGameType == GameType.FLS && Checkflag && fanJinCard == _value);
			}
			#endregion

			_index = GameLogic.SwitchValue2Index (value);
			
			SetSpriteName(value);
		}
		
	}
	
	protected override void Start ()
	{
		base.Start ();
		if (m_Collider == null) {
			m_Collider = GetComponent<BoxCollider> ();
		}

		//监听Card2DoubleClick事件
		UIEventListener.Get (this.gameObject).onDoubleClick = this.OnCardDoubleClick;
		UIEventListener.Get (this.gameObject).onClick = this.OnCardClick;

		
	}
	
	protected override void Update ()
	{
		base.Update ();
	}

	
	
	private void SetSpriteName(byte value){
		string name = GameLogic.GetCardSpriteName (value);
	
		GetComponent<UISprite>().spriteName = name;

	}

	#region 拖拽
	private Transform _sourceParent;
	private Vector3 _sourcePostion;

	private Transform _targetParent;

	/// <summary>
	/// The parent and position are saved here so that every branch of the release handler can snap
	/// the card back.
	/// </summary>
	protected override void OnDragDropStart ()
	{
		_sourceParent = this.transform.parent;
		_sourcePostion = transform.localPosition;	

		_DragDropTime = Time.time;

		base.OnDragDropStart ();

	}

	/// <summary>
	/// 释放拖拽 
	/// </summary>
	/// <param name="surface">目标物体</param>
	protected override void OnDragDropRelease (GameObject surface)
	{
		// The branches are tested in order and the first match wins. A drop on another group, or
		// on a card inside another group, reparents the card. A drop on its own group, the group
		// background, or any card inside a group snaps it back. A drop anywhere else, including a
		// null surface, tries to play the card.
		try {

			//判断Surface是否为Player3CardGroup区域
			//是，transform，到区域内
			//否，transform，回归到自己手牌
			//在Player3CardGroup内部，变顺序
			//超出Player3CardGroup区域，回到原位置
			if (surface != null && surface.tag == "GameCardGroup" && surface.transform != _sourceParent) {

				//拖拽出手牌
				this.transform.parent = surface.transform;

				// The card is reparented before the broadcast, so listeners already see it under
				// the target. The payload maps "source", "target" and "card" to transforms.
				MessageEvent.Instance.SendMessage ("Game_Event_Drop_Card_Release", new Dictionary<string, Transform>() {
		
					{"source",_sourceParent},{"target",surface.transform},{"card", this.gameObject.transform}
				});
			} else if (surface != null && surface.transform.parent != null && surface.transform.parent.tag == "GameCardGroup" && surface.transform.parent.transform != _sourceParent) {
				
				//拖拽出手牌中的牌
				this.transform.parent = surface.transform.parent.transform;
				
				// Dropping onto a card in another group targets that card's parent group, not the
				// card itself.
				MessageEvent.Instance.SendMessage ("Game_Event_Drop_Card_Release", new Dictionary<string, Transform>() {
					
					{"source",_sourceParent},{"target", surface.transform.parent.transform},{"card", this.gameObject.transform}
				});
			} else if (surface != null && surface.tag == "GameCardGroup" && surface.transform == _sourceParent ) {
			
				//拖拽手牌内部
				this.transform.localPosition = _sourcePostion;
			} else if (surface != null && surface.tag == "GameCardGroupBG" ) {
			
				//拖拽在手牌背景周围
				this.transform.localPosition = _sourcePostion;
			} else if (surface != null && surface.transform.parent != null && surface.transform.parent.tag == "GameCardGroup" && surface.transform == _sourceParent) {
				
				//拖拽手牌内部中的牌
				this.transform.localPosition = _sourcePostion;
			} else if (surface != null && surface.transform.parent != null && surface.transform.parent.tag == "GameCardGroup" ) {
				
				//拖拽手牌中的其他玩家牌
				this.transform.localPosition = _sourcePostion;
			} else {
			
				
				//拖出其他物体,响应出牌
					
				if ((Game.Instance.CurrentActionUser == DataManager.Instance.GameData.meChairID) &&
				    this.Value != 49 && IsMoveEnough() && !Global.IsBtnOutCard)
				{

					// The hidden-card rules apply only when this index is in SiCangIndex or
					// WuCangIndex; any other card is played directly.
					byte index = GameLogic.SwitchValue2Index(Value);
					GameData gameData = DataManager.Instance.GameData;

					// Outside FLS, a card in SiCang but not WuCang may be played only when
					// GetCardCount reports exactly 5 of that value; otherwise a tip is shown. A
					// card in WuCang always gets the tip. In FLS, hidden cards are played without
					// restriction.
					if (gameData.SiCangIndex.Contains(index) || gameData.WuCangIndex.Contains(index))
					{
							// 四藏不能打
						if (Global.CurGameType != GameType.FLS)
						{
							// 增加判断，如果拉的那张牌是藏牌，且是第五张，就允许出，否则不允许。
							if(gameData.SiCangIndex.Contains(index) && !gameData.WuCangIndex.Contains(index) && Game.Instance.GetCardCount(this.Value) == 5)
							{
								MessageEvent.Instance.SendMessage ("Game_Event_User_Out_Card", new ArrayList () { Value, this.gameObject });
							}
							else
							{
								MessageEvent.Instance.SendMessage("Game_Event_Tips","藏过的牌不能打出");
							}
						}
						else
						{
							MessageEvent.Instance.SendMessage ("Game_Event_User_Out_Card", new ArrayList () { Value, this.gameObject });
						}

					}
					else
					{
						MessageEvent.Instance.SendMessage ("Game_Event_User_Out_Card", new ArrayList () { Value, this.gameObject });
					}

					// The card snaps back even after the request is sent. The finally block also
					// restores the position on every path, including after an exception.
					this.transform.localPosition = _sourcePostion;

				} else {
					this.transform.localPosition = _sourcePostion;
				}
				
			}

		} catch (System.Exception ex) {
			// Exceptions are logged and swallowed, so base.OnDragDropRelease still runs.
			Debug.LogError (ex);
		} finally {
			this.transform.localPosition = _sourcePostion;
		}
		
		base.OnDragDropRelease (surface);
	}
	
	//碰撞释放的处理
	void OnTriggerEnter (Collider other)
	{
		
	}
	
	
	/// <summary>
	/// Toggling the collider decides whether this card receives clicks and drags.
	/// </summary>
	public void EnableTouch (bool enable)
	{
		m_Collider.enabled = enable;
	}
	
	void OnCardDoubleClick (GameObject go)
	{
	
	}

	void OnCardClick (GameObject go)
	{
		// Sends this card's GameObject as the payload, so listeners can tell which card was
		// chosen.
		MessageEvent.Instance.SendMessage("Game_Event_User_Select_Card",this.gameObject);
	}

	#region 更换图集
	/// <summary>
	/// Uses the same string-to-atlas mapping as the Value setter, but applies it whatever the game
	/// type and leaves the sprite name unchanged.
	/// </summary>
	public void ExchangeAtlas(string type){
		switch (type) {
				case "Normal":
				default:
				{
					UIAtlas playerAtlas = (UIAtlas)Resources.Load("Prefabs/Atlas/SDR_N_Card",typeof(UIAtlas));
					gameObject.GetComponent<UISprite>().atlas = playerAtlas;
					break;
				}
				case "Salix":
				{
					UIAtlas playerAtlas = (UIAtlas)Resources.Load("Prefabs/Atlas/SDR_S_Card",typeof(UIAtlas));
					gameObject.GetComponent<UISprite>().atlas = playerAtlas;
					break;
				}
		}
	}
	#endregion

	#region 抬牌
	/// <summary>
	/// 抬牌事件动画
	/// </summary>
	public GameObject Anim;
	#endregion

	private float _DragDropTime;

	/// <summary>
	/// 移动的距离
	/// </summary>
	/// <returns></returns>
	public bool IsMoveEnough(){
		// The threshold is 200 local units on either axis. A card moved by (150, −210) gives |y| =
		// 210 ≥ 200 and returns true; a move of (150, 150) returns false.
		float distance = 200;
		float x = this.transform.localPosition.x - _sourcePostion.x;
		float y = this.transform.localPosition.y - _sourcePostion.y;
		x = x >= 0 ? x : -1 * x;
		y = y >= 0 ? y : -1 * y;
		if (x >= distance || y >= distance) {
			return true;
		}
		return false;
	}
	#endregion

	#region 设置抬牌
	/// <summary>
	/// The animation takes the card's sprite depth so both draw at the same depth. Anim must be
	/// assigned, or this call throws.
	/// </summary>
	public void SettingAnim(bool isAnim){

		this.Anim.SetActive (isAnim);
		this.Anim.GetComponent<UISprite> ().depth = this.gameObject.GetComponent<UISprite> ().depth;
	}
	#endregion

	#region 长按出牌事件
	/// <summary>
	/// Acts only while the raise animation is active. Unlike the drag path, it has no distance or
	/// Global.IsBtnOutCard check, and SDR3A skips the five-card restriction.
	/// </summary>
	void OnBtnOutCardClick(){
		if (this.Anim.activeSelf) 
		{
			
			if ((Game.Instance.CurrentActionUser == DataManager.Instance.GameData.meChairID) && Value != 49) 
			{
				Log4netHelper.GetLogger().WriteLog("玩家按钮出牌：" + this.Value );
				
				byte index = GameLogic.SwitchValue2Index(Value);
				GameData gameData = DataManager.Instance.GameData;
				
				if (gameData.SiCangIndex.Contains(index) || gameData.WuCangIndex.Contains(index))
				{
					// 四藏不能打
					if (Global.CurGameType != GameType.FLS)
					{
						if (Global.CurGameType != GameType.SDR3A)
						{
							// 增加判断，如果拉的那张牌是藏牌，且是第五张，就允许出，否则不允许。
							if(gameData.SiCangIndex.Contains(index) && !gameData.WuCangIndex.Contains(index) && Game.Instance.GetCardCount(this.Value) == 5)
							{
								MessageEvent.Instance.SendMessage ("Game_Event_User_Out_Card", new ArrayList () { Value, this.gameObject });
							}
							else
							{
								MessageEvent.Instance.SendMessage("Game_Event_Tips","藏过的牌不能打出");
							}
						}
						else
						{
							MessageEvent.Instance.SendMessage ("Game_Event_User_Out_Card", new ArrayList () { Value, this.gameObject });
						}
						
					}
					else
					{
						MessageEvent.Instance.SendMessage ("Game_Event_User_Out_Card", new ArrayList () { Value, this.gameObject });
					}
					
				}
				else
				{
					MessageEvent.Instance.SendMessage ("Game_Event_User_Out_Card", new ArrayList () { Value, this.gameObject });
				}
				
			}
		}
	}
	#endregion

	#region 监听选牌
	/// <summary>
	/// Given the selected GameObject, the matching card raises itself and every other card lowers
	/// its animation.
	/// </summary>
	void OnSelectCard(GameObject go){
		if (go == this.gameObject) {

			this.SettingAnim(true);
		} else {
			this.SettingAnim(false);
		}
	}
	#endregion

	#region 当玩家打牌后，隐藏动画效果
	/// <summary>
	// 监听玩家出牌
	/// </summary>
	void HideSelectCard()
	{
		// Clears the raised state after a card has been played.
		this.SettingAnim(false);
	}

	#endregion
}
