/*
 * Draws one meld of cards by writing values into the Card slots in Cards and deactivating the
 * unused trailing slots. The public Set methods build an int array of card values from a kind, an
 * index or a list of indexes, using GameLogic. Set and SetYaKou also use up entries of a
 * caller-owned huaCardCount dictionary passed by ref, so successive calls share one pool of hua
 * counts. The finished array goes to DrawCards, or at game end to FLSGameEndDrawCards, which also
 * labels each drawn card.
 */
using UnityEngine;
using System.Collections.Generic;

public class HuWareaItemView : MonoBehaviour {
	/// <summary>
	/// Filled from the front, one slot per positive weave value, so it needs at least as many slots
	/// as any weave draws.
	/// </summary>
	public Card[] Cards;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Starts from GameLogic.GetWeave with a hua count of 0, then adjusts it from huaCardCount and
	/// cbLZReplace. Example for kind WIK_QI_TA, index 2, counts {2:1, 4:2}: slot 0 gets 0x10 OR-ed
	/// in and key 2 is removed; slot 2 gets 0x10 and key 4 drops to 1.
	/// </summary>
	public void Set(int kind, byte index, ref Dictionary<int, int> huaCardCount, ref byte[] cbLZReplace) {
		int[] weave = { -1, -1, -1, -1, -1 };
		GameLogic.GetWeave (kind, index, 0, ref weave);
		if (kind != GameLogic.WIK_QI_TA) {
			// For other kinds the whole stored count goes to GetWeave at once, and the key is
			// removed whatever its value.
			if (index == 0 || index == 2 || index == 4 || index == 6 || index == 8) {
				if (huaCardCount.ContainsKey (index)) {
					GameLogic.GetWeave (kind, index, huaCardCount [index], ref weave);
					huaCardCount.Remove (index);
				}
			}
		} else {
			// For WIK_QI_TA, even indexes 0 to 6 mark slot 0 from the count at index and slot 2
			// from the count at index+2, one unit each.
			if (index == 0 || index == 2 || index == 4 || index == 6) {
				if (huaCardCount.ContainsKey (index) && huaCardCount[index]>0) {
					weave [0] = (weave [0] | 0x10);
					huaCardCount [index]--;
					if (huaCardCount [index] <= 0) {
						huaCardCount.Remove (index);
					}
				}
				if (huaCardCount.ContainsKey (index + 2) && huaCardCount[index+2]>0) {
					weave [2] = (weave [2] | 0x10);
					huaCardCount [index + 2]--;
					if (huaCardCount [index + 2] <= 0) {
						huaCardCount.Remove (index + 2);
					}
				}
			}
			// Odd indexes 1 to 7 use one unit from index+1 to mark slot 1.
			if (index == 1 || index == 3 || index == 5 || index == 7) {
				if (huaCardCount.ContainsKey (index + 1) && huaCardCount[index + 1]>0) {
					weave [1] = (weave [1] | 0x10);
					huaCardCount [index + 1]--;
					if (huaCardCount [index + 1] <= 0) {
						huaCardCount.Remove (index + 1);
					}
				}
			}
			// Fixed pairs follow: index 10 uses key 0, 15 uses key 6, 16 uses key 2 and 21 uses
			// key 8.
			if (index == 10) {
				if (huaCardCount.ContainsKey (0) && huaCardCount[0]>0) {
					weave [1] = (weave [1] | 0x10);
					huaCardCount [0]--;
					if (huaCardCount [0] <= 0) {
						huaCardCount.Remove (0);
					}
				}
			}
			if (index == 15) {
				if (huaCardCount.ContainsKey (6) && huaCardCount[6]>0) {
					weave [0] = (weave [0] | 0x10);
					huaCardCount [6]--;
					if (huaCardCount [6] <= 0) {
						huaCardCount.Remove (6);
					}
				}
			}
			if (index == 16) {
				if (huaCardCount.ContainsKey (2) && huaCardCount[2]>0) {
					weave [1] = (weave [1] | 0x10);
					huaCardCount [2]--;
					if (huaCardCount [2] <= 0) {
						huaCardCount.Remove (2);
					}
				}
			}
			if (index == 21) {
				if (huaCardCount.ContainsKey (8) && huaCardCount[8]>0) {
					weave [1] = (weave [1] | 0x10);
					huaCardCount [8]--;
					if (huaCardCount [8] <= 0) {
						huaCardCount.Remove (8);
					}
				}
			}
		}

		// For index below 7, or 15 or 16, each non-hua card whose index matches one of the first
		// two cbLZReplace entries becomes 0x31. That entry is set to 255 so it is not matched
		// again, and the break lets each card use at most one entry.
		if(cbLZReplace!=null){
			if(index<7 || index==15 || index==16){
				for(int i=0; i<weave.Length; i++){
					byte tmpcbOp = (byte)weave[i];
					if(tmpcbOp>=0){
						for(int j=0; j<2; j++){
							if (cbLZReplace != null && cbLZReplace[j] == GameLogic.SwitchValue2Index (tmpcbOp) && !GameLogic.IsHuaCard (tmpcbOp)) {
								Debug.LogWarning ("替换");
								cbLZReplace [j] = 255;
								weave [i] = 0x31;
								break;
							}
						}
					}
				}
			}
		}
		DrawCards (weave);
	}

	/// <summary>
	/// Builds up to four values. CANG or KAIMAO gives four copies and KAN or DUI gives three. CHI
	/// or JU gives a three-card run in steps of 0x10, so 0x05, 0x15 and 0x25 all give 0x05, 0x15,
	/// 0x25. Any other kind leaves every slot at -1, so nothing is drawn.
	/// </summary>
	public void SetFls(int kind, byte CardValue, bool isGameEnd=false)
	{
		int[] weave = { -1, -1, -1, -1 };
		if (kind == GameLogic.FWEAVE_CANG || kind == GameLogic.FWEAVE_KAIMAO) {
			for (int i = 0; i < 4; i++) {
				weave [i] = CardValue;
			}
		}
		if (kind == GameLogic.FWEAVE_KAN || kind == GameLogic.FWEAVE_DUI) {
			for (int i = 0; i < 3; i++) {
				weave [i] = CardValue;
			}
		}
		if (kind == GameLogic.FWEAVE_CHI || kind == GameLogic.FWEAVE_JU) {
			byte cbCenter = 0;
			byte cbRight = 0;
			if (CardValue < 0x10) {
				cbCenter = (byte)(CardValue + 0x10);
				cbRight = (byte)(CardValue + 0x20);
				weave [0] = CardValue;
				weave [1] = (byte)cbCenter;
				weave [2] = (byte)cbRight;
			}else if (CardValue > 0x20) {
				cbCenter = (byte)(CardValue - 0x10);
				cbRight = (byte)(CardValue - 0x20);
				weave [0] = (byte)cbRight;
				weave [1] = (byte)cbCenter;
				weave [2] = CardValue;
			}else {
				cbCenter = (byte)(CardValue - 0x10);
				cbRight = (byte)(CardValue + 0x10);
				weave [0] = (byte)cbCenter;
				weave [1] = CardValue;
				weave [2] = (byte)cbRight;
			}
		}
		if (isGameEnd) {
			FLSGameEndDrawCards (weave, kind);
		} else {
			DrawCards (weave);
		}
	}

	/// <summary>
	/// indexs[i] goes to slot i, so at most five indexes fit. An even index 0 to 8 with a positive
	/// count draws its hua card and uses one unit of that count.
	/// </summary>
	public void SetYaKou(byte[] indexs, ref Dictionary<int, int> huaCardCount) {
		int[] weave = { -1, -1, -1, -1, -1 };
		for(int i=0; i<indexs.Length; i++){
			if (indexs [i] == 0 || indexs [i] == 2 || indexs [i] == 4 || indexs [i] == 6 || indexs [i] == 8) {
				if (huaCardCount.ContainsKey (indexs[i])&&huaCardCount[indexs[i]]>0) {
					int index = indexs[i];
					weave [i] = GameLogic.Switch2HuaCard (GameLogic.SwitchIndex2Value (indexs [i]));
					huaCardCount [index]--;
					if (huaCardCount [index] <= 0) {
						huaCardCount.Remove (index);
					}
				} else {
					weave [i] = GameLogic.SwitchIndex2Value (indexs[i]);
				}
			} else {
				weave [i] = GameLogic.SwitchIndex2Value (indexs[i]);
			}
		}
		DrawCards (weave);
	}

	/// <summary>
	/// Copies values as given, with no index conversion. At game end it passes 128 as the kind used
	/// to choose labels.
	/// </summary>
	public void SetYaKouFls(byte[] indexs, bool isGameEnd=false){
		int[] weave = { -1, -1, -1, -1, -1 };
		for (int i = 0; i < indexs.Length; i++) 
		{
			weave[i]=indexs[i];
		}
		if (isGameEnd) {
			FLSGameEndDrawCards(weave,128);
		} else
		{
			DrawCards(weave);
		}
	}

	//销毁后绘制
	private void DrawCards(int count, int huaCount, byte index) {
		int drawCount = 0;
		for (int i = 0; i < count - huaCount; i++) {
			Cards [i].Value = GameLogic.SwitchIndex2Value (index);
			Cards [i].EnableTouch (false);
			drawCount++;
		}
		for (int i = 0; i < huaCount; i++) {
			Cards [drawCount].Value = GameLogic.Switch2HuaCard (GameLogic.SwitchIndex2Value (index));
			Cards [drawCount].EnableTouch (false);
			drawCount++;
		}
		for (int i = Cards.Length; i > drawCount; i--) {
			Cards [i - 1].gameObject.SetActive (false);
		}
	}
	//组合搭配方式 要求下标正确 没有0x22此牌值
	private void DrawCards(int[] weave) {
		int drawCount = 0;
		foreach (int cbWeave in weave) {
			if (cbWeave > 0) {
				Cards [drawCount].Value = (byte)cbWeave;
				Cards [drawCount].EnableTouch (false);
				drawCount++;
			}
		}
		// Deactivates slots from the last one down to drawCount.
		for (int i = Cards.Length; i > drawCount; i--) {
			Cards [i - 1].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// //FLS结算时候绘制
	/// </summary>
	/// <param name="weave"></param>
	/// <param name="WeaveKind"></param>
	private void FLSGameEndDrawCards(int[] weave, int WeaveKind)
	{
		int drawCount = 0;
		foreach (int cbWeave in weave) {
			if (cbWeave > 0) {
				Cards [drawCount].Value = (byte)cbWeave;
				Cards [drawCount].EnableTouch (false);
				Cards [drawCount].transform.FindChild ("Sprite").gameObject.SetActive (true);
				if (WeaveKind == GameLogic.FWEAVE_CHI || WeaveKind == GameLogic.FWEAVE_JU) {
					Cards [drawCount].transform.FindChild ("Sprite").transform.FindChild ("Label").GetComponent<UILabel> ().text =
						"句";
				} else if (WeaveKind == GameLogic.FWEAVE_KAN) {
					Cards [drawCount].transform.FindChild ("Sprite").transform.FindChild ("Label").GetComponent<UILabel> ().text =
						"坎";
				} else if (WeaveKind == GameLogic.FWEAVE_DUI) {
					Cards [drawCount].transform.FindChild ("Sprite").transform.FindChild ("Label").GetComponent<UILabel> ().text =
						"对";
				} else if (WeaveKind == GameLogic.FWEAVE_CANG || WeaveKind == GameLogic.FWEAVE_KAIMAO) {
					Cards [drawCount].transform.FindChild ("Sprite").transform.FindChild ("Label").GetComponent<UILabel> ().text =
						"毛";
				} else if (WeaveKind == GameLogic.FWEAVE_YK) {
					Cards [drawCount].transform.FindChild ("Sprite").transform.FindChild ("Label").GetComponent<UILabel> ().text =
						"口";
				}
				drawCount++;
			}
		}
		for (int i = Cards.Length; i > drawCount; i--) {
			Cards [i - 1].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 绘制FLS手牌
	/// </summary>
	/// <param name="weave"></param>
	public void FLSGameEndDrawHandCards(byte[] weave)
	{
		int drawCount = 0;
		foreach (int cbWeave in weave) {
			if (cbWeave > 0) {
				Cards [drawCount].Value = (byte)cbWeave;
				Cards [drawCount].EnableTouch (false);
				drawCount++;
			}
		}
		for (int i = Cards.Length; i > drawCount; i--) {
			Cards [i - 1].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 绘制HU手牌
	/// </summary>
	/// <param name="weave"></param>
	public void HUGameEndDrawHandCards(byte[] weave)
	{
		int drawCount = 0;
		foreach (int cbWeave in weave) {
			if (cbWeave > 0) {
				Cards [drawCount].Value = (byte)cbWeave;
				Cards [drawCount].EnableTouch (false);
				drawCount++;
			}
		}
		for (int i = Cards.Length; i > drawCount; i--) {
			Cards [i - 1].gameObject.SetActive (false);
		}
	}
}
