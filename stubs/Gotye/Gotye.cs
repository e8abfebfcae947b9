// Stand-in for the Gotye voice and IM SDK (global names, as the game calls them): there is no Gotye service here. GotyeAPI logs in
// locally (IsOnLine answers 1 after Login) and hands each event to GotyeDelegateImp, whose handlers do
// nothing unless a subclass overrides them. GotyeManager is the SDK's Unity component the game adds.
using System.Collections.Generic;
using UnityEngine;

    public enum GotyeStatusCode { CodeOK = 0, CodeTimeout = 1, CodeNetworkDisConnected = 2 }
    public enum GotyeChatTargetType { GotyeChatTargetTypeUser = 0, GotyeChatTargetTypeRoom = 1, GotyeChatTargetTypeGroup = 2 }
    public enum GotyeGroupMsgConfig { Accept = 0, NotAccept = 1 }
    public enum GotyeEventCode
    {
        AddBlocked, AddFriend, ChangeGroupOwner, CreateGroup, DecodeFinished, DismissGroup, DownloadMedia, DownloadMessage, EnterRoom, GetBlockedList, GetFriendList, GetGroupInfo, GetGroupList, GetGroupMsgConfig, GetGroupUserList, GetHistoryMessageList, GetLastMessage, GetLocalRoomList, GetNotifyList, GetOfflineMessageList, GetOfflineMessages, GetProfile, GetRoomDetail, GetRoomList, GetRoomRealtimeSupport, GetRoomStatus, GetSessionList, GetTotalUnreadMessageCount, GetTotalUnreadMessageCountOfTypes, GetUnreadMessageCount, GetUnreadNotifyCount, GetUserInfo, GetUserList, JoinGroup, KickoutUser, LeaveGroup, LeaveRoom, Login, Logout, ModifyGroupInfo, ModifyUserInfo, PlayStart, PlayStop, Playing, RealPlayStart, ReceiveMessage, ReceiveNotify, Reconnecting, RemoveBlocked, RemoveFriend, Report, SearchGroup, SearchUserList, SendMessage, SendNotify, SetGroupMsgConfig, StartAPNS, StartTalk, StopAPNS, StopTalk, UpdateUnreadMessageCount, UserDismissGroup, UserJoinGroup, UserKickedFromGroup, UserLeaveGroup
    }

    public class GotyeChatTarget { public long Id; public string name; public GotyeChatTargetType type; }
    public class GotyeUser : GotyeChatTarget { public GotyeUser() { } public GotyeUser(string name) { this.name = name; } }
    public class GotyeRoom : GotyeChatTarget { public GotyeRoom() { } public GotyeRoom(long id) { Id = id; type = GotyeChatTargetType.GotyeChatTargetTypeRoom; } }
    public class GotyeGroup : GotyeChatTarget { }
    public class GotyeMedia { public string path; }
    public class GotyeMessage { public long id; public GotyeChatTarget sender, receiver; public string text; public GotyeMedia media; }
    public class GotyeNotify { public long id; public string text; }

    public class GotyeDelegateImp
    {
        public virtual void onAddBlocked(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onAddFriend(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onChangeGroupOwner(GotyeStatusCode code, GotyeGroup arg1, GotyeUser arg2) { }
        public virtual void onCreateGroup(GotyeStatusCode code, GotyeGroup arg1) { }
        public virtual void onDecodeMessage(GotyeStatusCode code, GotyeMessage arg1) { }
        public virtual void onDismissGroup(GotyeStatusCode code, GotyeGroup arg1) { }
        public virtual void onDownloadMedia(GotyeStatusCode code, GotyeMedia arg1) { }
        public virtual void onDownloadMediaInMessage(GotyeStatusCode code, GotyeMessage arg1) { }
        public virtual void onEnterRoom(GotyeStatusCode code, GotyeRoom arg1) { }
        public virtual void onGetBlockedList(GotyeStatusCode code, List<GotyeUser> arg1) { }
        public virtual void onGetFriendList(GotyeStatusCode code, List<GotyeUser> arg1) { }
        public virtual void onGetGroupDetail(GotyeStatusCode code, GotyeGroup arg1) { }
        public virtual void onGetGroupList(GotyeStatusCode code, List<GotyeGroup> arg1) { }
        public virtual void onGetGroupMemberList(GotyeStatusCode code, GotyeGroup arg1, int arg2, List<GotyeUser> arg3, List<GotyeUser> arg4) { }
        public virtual void onGetGroupMsgConfig(GotyeStatusCode code, GotyeGroup arg1, GotyeGroupMsgConfig arg2) { }
        public virtual void onGetHistoryMessageList(GotyeStatusCode code, List<GotyeMessage> arg1) { }
        public virtual void onGetLastMessage(GotyeChatTarget arg0, GotyeMessage arg1) { }
        public virtual void onGetLocalRoomList(List<GotyeRoom> arg0) { }
        public virtual void onGetMessageList(GotyeStatusCode code, List<GotyeMessage> arg1) { }
        public virtual void onGetNotifyList(List<GotyeNotify> arg0) { }
        public virtual void onGetOfflineMessageList(GotyeStatusCode code, List<GotyeMessage> arg1) { }
        public virtual void onGetProfile(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onGetRoomDetail(GotyeStatusCode code, GotyeRoom arg1) { }
        public virtual void onGetRoomList(GotyeStatusCode code, int arg1, List<GotyeRoom> arg2, List<GotyeRoom> arg3) { }
        public virtual void onGetRoomMemberList(GotyeStatusCode code, GotyeRoom arg1, int arg2, List<GotyeUser> arg3, List<GotyeUser> arg4) { }
        public virtual void onGetRoomRealtimeStatus(GotyeRoom arg0, bool arg1) { }
        public virtual void onGetRoomStatus(GotyeRoom arg0, bool arg1) { }
        public virtual void onGetSessionList(List<GotyeChatTarget> arg0) { }
        public virtual void onGetTotalUnreadMessageCount(int arg0) { }
        public virtual void onGetTotalUnreadMessageCountOfTypes(List<GotyeChatTargetType> arg0, int arg1) { }
        public virtual void onGetUnreadMessageCount(GotyeChatTarget arg0, int arg1) { }
        public virtual void onGetUnreadNotifyCount(int arg0) { }
        public virtual void onGetUserDetail(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onJoinGroup(GotyeStatusCode code, GotyeGroup arg1) { }
        public virtual void onKickoutGroupMember(GotyeStatusCode code, GotyeGroup arg1, GotyeUser arg2) { }
        public virtual void onLeaveGroup(GotyeStatusCode code, GotyeGroup arg1) { }
        public virtual void onLeaveRoom(GotyeStatusCode code, GotyeRoom arg1) { }
        public virtual void onLogin(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onLogout(GotyeStatusCode code) { }
        public virtual void onModifyGroupInfo(GotyeStatusCode code, GotyeGroup arg1) { }
        public virtual void onModifyUserInfo(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onPlayStart(GotyeStatusCode code, GotyeMessage arg1) { }
        public virtual void onPlayStartReal(GotyeStatusCode code, GotyeRoom arg1, GotyeUser arg2) { }
        public virtual void onPlayStop() { }
        public virtual void onPlaying(GotyeStatusCode code, int arg1) { }
        public virtual void onReceiveMessage(GotyeMessage arg0) { }
        public virtual void onReceiveNotify(GotyeStatusCode code, GotyeNotify arg1) { }
        public virtual void onReconnecting(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onRemoveBlocked(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onRemoveFriend(GotyeStatusCode code, GotyeUser arg1) { }
        public virtual void onReport(GotyeStatusCode code, GotyeMessage arg1) { }
        public virtual void onSearchGroupList(GotyeStatusCode code, int arg1, List<GotyeGroup> arg2, List<GotyeGroup> arg3) { }
        public virtual void onSearchUserList(GotyeStatusCode code, int arg1, List<GotyeUser> arg2, List<GotyeUser> arg3) { }
        public virtual void onSendMessage(GotyeStatusCode code, GotyeMessage arg1) { }
        public virtual void onSendNotify(GotyeStatusCode code, GotyeNotify arg1) { }
        public virtual void onSetGroupMsgConfig(GotyeStatusCode code, GotyeGroup arg1, GotyeGroupMsgConfig arg2) { }
        public virtual void onStartAPNS(GotyeStatusCode code) { }
        public virtual void onStartTalk(GotyeStatusCode code, GotyeChatTarget arg1, bool arg2) { }
        public virtual void onStopAPNS(GotyeStatusCode code) { }
        public virtual void onStopTalk(GotyeStatusCode code, bool realtime, GotyeMessage message) { }
        public virtual void onUpdateUnreadMessageCount(GotyeStatusCode code) { }
        public virtual void onUserDismissGroup(GotyeGroup arg0, GotyeUser arg1) { }
        public virtual void onUserJoinGroup(GotyeGroup arg0, GotyeUser arg1) { }
        public virtual void onUserKickedFromGroup(GotyeGroup arg0, GotyeUser arg1, GotyeUser arg2) { }
        public virtual void onUserLeaveGroup(GotyeGroup arg0, GotyeUser arg1) { }
    }

    public class GotyeAPI
    {
        static GotyeAPI s_Instance;
        public GotyeDelegateImp delegateImpl;
        string m_User;
        GotyeRoom m_Room;

        public static GotyeAPI GetInstance() { return s_Instance ?? (s_Instance = new GotyeAPI()); }
        public int IsOnLine() { return m_User != null ? 1 : 0; }
        /// <summary>
        /// Any name succeeds here: the password is ignored, and onLogin runs with CodeOK before
        /// Login returns, unlike the real SDK, which logs in through its service.
        /// </summary>
        public GotyeStatusCode Login(string username, string password)
        {
            m_User = username;
            Debug.Log("[Gotye] login " + username);
            if (delegateImpl != null) delegateImpl.onLogin(GotyeStatusCode.CodeOK, new GotyeUser(username));
            return GotyeStatusCode.CodeOK;
        }
        public GotyeStatusCode Logout() { Debug.Log("[Gotye] logout " + m_User); m_User = null; return GotyeStatusCode.CodeOK; }
        /// <summary>
        /// Entering only records the room; no onEnterRoom reaches the delegate in this stub,
        /// whereas the real SDK reports the outcome through that callback.
        /// </summary>
        public GotyeStatusCode EnterRoom(GotyeRoom room) { m_Room = room; Debug.Log("[Gotye] enter room " + room.Id); return GotyeStatusCode.CodeOK; }
        public GotyeStatusCode LeaveRoom(GotyeRoom room) { Debug.Log("[Gotye] leave room " + (room == null ? 0 : room.Id)); m_Room = null; return GotyeStatusCode.CodeOK; }
        public GotyeRoom CurrentRoom { get { return m_Room; } }
        public void ClearCache() { }
    }

    /// <summary>The SDK's component: logs in, leaves the room, clears the cache.</summary>
    public class GotyeManager : MonoBehaviour
    {
        public static GotyeManager Instance { get; private set; }
        public GotyeAPI api { get { return GotyeAPI.GetInstance(); } }
        void Awake() { Instance = this; }
        public void Login(string username) { api.Login(username, null); }
        public void LeaveRoom() { api.LeaveRoom(api.CurrentRoom); }
        public void ClearCache() { api.ClearCache(); }
    }
