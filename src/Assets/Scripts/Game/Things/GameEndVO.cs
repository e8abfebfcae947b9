/*
 * Plain data holders and constants for the end of a round. GameEndVO pairs an untyped game-end
 * command with the table's players, and TablePlayer holds one seat's identity and name. GameConst
 * fixes the player count and picks a card sprite-name table by game type.
 */
using UnityEngine;

public class GameEndVO {
    public object m_Cmd;
    public TablePlayer[] m_Players;

    public GameEndVO(object cmd, TablePlayer[] players) {
        m_Cmd = cmd;
        m_Players = players;
    }
}

public class TablePlayer {
    public uint UserID;
    public string Nickname;
    public int cbGender;
    public ushort ChairID;
    public uint UserIP;
}

public class GameConst {
    public const int GAME_PLAYER = 3;        //福禄寿玩家人数
    public const int GAME_PLAYER_FLS = GAME_PLAYER;
    public static readonly string[] CardSpriteName_357 = { "Yi", "Er", "San", "Si", "Wu", "Liu", "Qi", "Ba", "Jiu", "Shi", "Kong",
        "Ji", "Shang", "Da", "Ren", "Tu", "Hua", "Qian", "Ke", "Zhi", "Li", "Zi", "Laizi" };

    public static readonly string[] CardSpriteName_FLS = { "0x00", "f_Kong", "f_Shang", "f_Hua", "f_Er", "f_Jia", "f_Fu", "f_Qi", "f_Ba", "0x09",
        "0x0A", "0x0B", "0x0C", "0x0D", "0x0E", "0x0F", "0x10", "f_Yi", "f_Da", "f_San", "f_Xiao", "f_Zuo", "f_Lu", "f_Shi", "f_Jiu",
        "0x19", "0x1A", "0x1B", "0x1C", "0x1D", "0x1E", "0x1F", "0x20", "f_Ji", "f_Ren", "f_Qian", "f_Sheng", "f_Renn", "f_Shou", "f_Tu", "f_Zi",
        "0x29", "0x2A", "0x2B", "0x2C", "0x2D", "0x2E", "0x2F"
    };

    /// <summary>
    /// Checked on every read, so a change of Global.CurGameType changes which table is returned:
    /// the FLS table for FLS, and the 357 table for any other game type.
    /// </summary>
    public static string[] CardSpriteName {
        get {
            if (Global.CurGameType == GameType.FLS) {
                return CardSpriteName_FLS;
            } else {
                return CardSpriteName_357;
            }
        }
    }
}
