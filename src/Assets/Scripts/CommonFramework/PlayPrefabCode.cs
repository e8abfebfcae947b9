/// <summary>
/// Holds the string constants that other code uses as keys. Only the string value matters when data
/// is written or read back, so changing a value makes any data stored under the old string
/// unreachable through that member. Several values differ from their member names: PayEndIndex
/// holds EndStartIndex, ZhuJingJianBan holds ZhuJinJianBan, DaiMaoDaiKan holds MaoKan, FanGoldCard
/// holds GoldCard, HuaPaiGameType holds GameName and PatternType holds playerCardPatternType. When
/// tracing a key, search for the string rather than the member name. Every value here is distinct,
/// so no two members share a key.
/// </summary>
public class PlayPrefabCode {
	public const string UserName = "username";
	public const string UserPassword = "password";
	public const string MusicVolume = "MusicVolume";
	public const string SoundVolume = "SoundVolume";
	public const string RoomID = "roomid";
	public const string PatternType = "playerCardPatternType";
	public const string All_Round = "All_Round";
	public const string Cur_Round = "Cur_Round";
	public const string HuaPaiGameType = "GameName";
	public const string IsGanTa = "GanTa";
	public const string ZhuJingJianBan = "ZhuJinJianBan";
	public const string DaiMaoDaiKan = "MaoKan";
	public const string FLSGameType = "FLSGameType";
	//四川福禄寿麻将
	public const string SanShiYiHu = "SanShiYiHu";
	public const string ZiMoFanBei = "ZiMoFanBei";
	public const string FanGoldCard = "GoldCard";
	public const string SaveSanShiHuToLocal = "SaveSanShiHuToLocal";
	public const string SaveZiMoFanToLocal = "SaveZiMoFanToLocal";
	public const string SaveOneTreeToLocal = "SaveOneTreeToLocal";
	public const string SaveTwoSentenceToLocal = "SaveTwoSentenceToLocal";
	public const string SaveZiMoDaiHongToLocal = "SaveZiMoDaiHongToLocal";
	public const string SaveXueLiuPlayToLocal = "SaveXueLiuPlayToLocal";
	//河南麻将
	public const string SaveQiMao = "SaveQiMao";
	public const string SaveChaTing = "SaveChaTing";
	public const string SaveCheAnMao = "SaveCheAnMao";
	public const string BaoChong = "BaoChong";

	public const string OutCardType = "OutCardType";
	public const string RoundCount = "RoundCount";
	public const string BaseScore = "BaseScore";
	public const string PayDiamond = "PayDiamond";
	public const string ScoreType = "ScoreType";
	public const string FLSRoundCount = "FLSRoundCount";
	public const string FangPaoType = "FangPaoType";
	public const string QiRedCard = "QiRedCard";
	public const string YiPaoDuoXiang = "YiPaoDuoXiang";
	public const string HPBaoChong = "HPBaoChong";
	public const string HPJiaYiKanJing = "HPJiaYiKanJing";
	public const string PayStartIndex = "PayStartIndex";
	public const string PayEndIndex = "EndStartIndex";
	public const string PayMsg = "PayMsg";
	public const string VsLogPanel = "VsLogPanel";
}
