/*
 * Holds room-creation settings for three rule sets. Each one carries round count, piao kind and
 * diamond payment bytes, plus its own uint options with default values. None of these classes
 * defines any behavior.
 */
using UnityEngine;

public class ThreeAndFiveGoldRule  
{
	public byte m_Round;//局数
	public byte m_PiaoKind;//飘类型
	public byte m_PayDiamond;

	public uint m_ScoreKind = 2;
	public uint m_DiScore = 1;
	public uint m_GanTaHu = 0;
	public uint m_BaoChong = 1;
	public uint m_YiKanJing = 1;
	public uint m_TableGoldHalve = 0;

}



public class SBGRule  
{
	public byte m_Round;//局数
	public byte m_PiaoKind;//飘类型
	public byte m_PayDiamond;

	public uint m_ScoreKind = 1;
	public uint m_FangPaoType=1;
	public uint m_DiScore = 1;

}



public class SDZRule  
{
	public byte m_Round;//局数
	public byte m_PiaoKind;//飘类型
	public byte m_PayDiamond;

	public uint m_DelRedCard = 1;
	public uint m_MutiPlayerHu = 1;

}
