/*
 * Tracks the players in the current room, keyed by dwUserID. Players are added, replaced, removed
 * and looked up by user ID, or by table and chair through a linear scan of all players.
 * GetRoomPlayers hands out the map itself, so callers share its state.
 */
using System;
using System.Collections.Generic;

class RoomData
{
    private Dictionary<uint, GamePlayer> roomPlayers = null;

    public RoomData()
    {
        roomPlayers = new Dictionary<uint, GamePlayer>();
    }

    public Dictionary<uint, GamePlayer> GetRoomPlayers()
    {
        return roomPlayers;
    }

    public void AddPlayer(GamePlayer user)
    {
        // Dictionary.Add throws if a player with the same dwUserID is already present.
        roomPlayers.Add(user.dwUserID, user);
    }

    public void RemovePlayer(uint userID)
    {
        roomPlayers.Remove(userID);
    }

    public GamePlayer GetPlayer(uint userID)
    {
        if (roomPlayers.ContainsKey(userID))
        {
            return roomPlayers[userID];
        }
        else
        {
            return null;
        }
    }

    public GamePlayer GetPlayer(ushort table, ushort chair)
    {
        foreach (GamePlayer player in roomPlayers.Values)
        {
            // The first player matching both table and chair is returned, or null when none match.
            if (player.wTableID == table && player.wChairID == chair)
            {
                return player;
            }
        }
        return null;
    }

    public void SetPlayer(uint userID, GamePlayer userInfo)
    {
        // Unknown IDs are ignored, so this never inserts a player.
        if (roomPlayers.ContainsKey(userID))
        {
            roomPlayers[userID] = userInfo;
        }
    }

    public void ClearPlayer()
    {
        roomPlayers.Clear();
    }

    public int GetPlayerCount()
    {
        return roomPlayers.Count;
    }

    private void Show()
    {
        Log.Debug("-----RoomData-----" + roomPlayers.Count);
        List<uint> lst = new List<uint>(roomPlayers.Keys);
        foreach (uint userID in lst)
        {
            Log.Debug("-----RoomData-----dwUserID:" + roomPlayers[userID].dwUserID);
            Log.Debug("-----RoomData-----cbUserStatus:" + roomPlayers[userID].cbUserStatus);
        }
    }
}
