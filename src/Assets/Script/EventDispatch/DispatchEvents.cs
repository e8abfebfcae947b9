/*
 * Routes the results of asynchronous IM operations to the handler held by GotyeAPI.
 * WorkerUserState carries a positional object array. onDispatchEvents reads Args[0] as the status
 * code, chooses the handler method by event code and casts the remaining slots to the types that
 * handler expects. The code that fills the array and this switch must agree on every event's slot
 * layout, because a wrong type or a short array throws at the cast or the index. Event codes
 * without a case are dropped and no handler is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace gotye
{
	// 用来强制转换 本地多线程参数为对象
	public class WorkerUserState
	{
		/// <summary>
		/// Positional payload: slot 0 holds the status code as a boxed int for every event, and
		/// later slots hold event-specific values in the order the matching case reads them.
		/// </summary>
		public object[] Args;
		/// <summary>
		/// Stores the array and returns the same instance, so creating and filling fit in one
		/// expression; e.g. new WorkerUserState().SetArgs(0, user) gives Args[0] = 0 and Args[1] =
		/// user.
		/// </summary>
		public WorkerUserState SetArgs(params object[] args){
			this.Args = args;
			return this;
		}
	}
	
	// 用来转发回调状态
	public class DispatchEvents
	{
		/// <summary>
		/// Runs the chosen handler synchronously, so handler code executes on whichever thread
		/// calls this method.
		/// </summary>
		public static void onDispatchEvents(GotyeEventCode eventCode, WorkerUserState userState)
		{
			// Unboxing with (int) requires Args[0] to be boxed as an int or an int-based enum; a
			// boxed long or short throws InvalidCastException. This read happens before the
			// switch, so even events whose handler takes no status code need slot 0 filled.
			GotyeStatusCode code = (GotyeStatusCode)(int)userState.Args[0];
			GotyeDelegateImp api = GotyeAPI.GetInstance().delegateImpl;
			// If no delegate is set on GotyeAPI, a new GotyeDelegateImp receives this one event.
			// It is not stored back, so each such dispatch gets a fresh instance.
			if(api == null)
				api = new GotyeDelegateImp();
			// There is no default branch: an event code without a case falls through and nothing
			// is called.
			switch(eventCode)
			{
			case GotyeEventCode.Login:
				api.onLogin(code, (GotyeUser)userState.Args[1]);
				break;
			case GotyeEventCode.Logout:
				api.onLogout(code);
				break;
			case GotyeEventCode.GetProfile: 
				api.onGetProfile(code, (GotyeUser)userState.Args[1]);
				break;
			case GotyeEventCode.GetUserInfo:
				api.onGetUserDetail(code, (GotyeUser)userState.Args[1]);
				break;
			case GotyeEventCode.ModifyUserInfo:
				api.onModifyUserInfo(code, (GotyeUser)userState.Args[1]);
				break;

				// 好友
			case GotyeEventCode.GetFriendList:
				api.onGetFriendList(code, (List<GotyeUser>)userState.Args[1]);
				break;
			case GotyeEventCode.GetBlockedList:
				api.onGetBlockedList(code, (List<GotyeUser>)userState.Args[1]);
				break;
			case GotyeEventCode.SearchUserList:
				// Layout: Args[1] is an int, and Args[2] and Args[3] are user lists, passed to the
				// handler in that order.
				if(api != null)
					api.onSearchUserList(code, (int)userState.Args[1], (List<GotyeUser>)userState.Args[2], (List<GotyeUser>)userState.Args[3]);
				break;
			case GotyeEventCode.AddFriend:
				if(api != null)
					api.onAddFriend(code, (GotyeUser)userState.Args[1]);
				break;
			case GotyeEventCode.AddBlocked:
				if(api != null)
					api.onAddBlocked(code, (GotyeUser)userState.Args[1]);
				break;
			case GotyeEventCode.RemoveFriend:
				if(api != null)
					api.onRemoveFriend(code, (GotyeUser)userState.Args[1]);
				break;
			case GotyeEventCode.RemoveBlocked:
				if(api != null)
					api.onRemoveBlocked(code, (GotyeUser)userState.Args[1]);
				break;

				// 聊天室
			case GotyeEventCode.GetRoomList:
				if(api != null)
					api.onGetRoomList(code, (int)userState.Args[1], (List<GotyeRoom>)userState.Args[2], (List<GotyeRoom>)userState.Args[3]);
				break;
			case GotyeEventCode.EnterRoom:
				if(api != null)
					api.onEnterRoom(code, (GotyeRoom)userState.Args[1]);
				break;
			case GotyeEventCode.LeaveRoom:
				if(api != null)
					api.onLeaveRoom(code, (GotyeRoom)userState.Args[1]);
				break;
			case GotyeEventCode.GetUserList:
				// Uses five slots after the status: the room, an int, then two user lists, so Args
				// needs at least five elements.
				if(api != null)
					api.onGetRoomMemberList(code, (GotyeRoom)userState.Args[1], (int)userState.Args[2], (List<GotyeUser>)userState.Args[3], (List<GotyeUser>)userState.Args[4]);
				break;
			case GotyeEventCode.GetHistoryMessageList:
				// The history handler and the general message-list handler receive the same list
				// object, history first, so any change the first makes to the list is seen by the
				// second.
				if(api != null)
					api.onGetHistoryMessageList(code, (List<GotyeMessage>)userState.Args[1]);
				if(api != null)
					api.onGetMessageList(code, (List<GotyeMessage>)userState.Args[1]);
				break;

				// 群组
			case GotyeEventCode.SearchGroup:
				// The slot order differs from SearchUserList: the two group lists sit at Args[1]
				// and Args[2] and the int at Args[3], while the handler takes the int first.
				if(api != null)
					api.onSearchGroupList(code, (int)userState.Args[3], (List<GotyeGroup>)userState.Args[1], (List<GotyeGroup>)userState.Args[2]);
				break;
			case GotyeEventCode.CreateGroup:
				if(api != null)
					api.onCreateGroup(code, (GotyeGroup)userState.Args[1]);
				break;
			case GotyeEventCode.JoinGroup:
				if(api != null)
					api.onJoinGroup(code, (GotyeGroup)userState.Args[1]);
				break;
			case GotyeEventCode.LeaveGroup:
				if(api != null)
					api.onLeaveGroup(code, (GotyeGroup)userState.Args[1]);
				break;
			case GotyeEventCode.DismissGroup:
				if(api != null)
					api.onDismissGroup(code, (GotyeGroup)userState.Args[1]);
				break;
			case GotyeEventCode.KickoutUser:
				if(api != null)
					api.onKickoutGroupMember(code, (GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
				break;
			case GotyeEventCode.ChangeGroupOwner:
				if(api != null)
					api.onChangeGroupOwner(code, (GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
				break;
			// This case and the three after it pass no status code to their handlers; slot 0 is
			// read above only to fill code.
			case GotyeEventCode.UserJoinGroup:
				if(api != null)
					api.onUserJoinGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
				break;
			case GotyeEventCode.UserLeaveGroup:
				if(api != null)
					api.onUserLeaveGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
				break;
			case GotyeEventCode.UserDismissGroup:
				if(api != null)
					api.onUserDismissGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
				break;
			// Three slots follow the status: the group, then two users, passed to the handler in
			// that order.
			case GotyeEventCode.UserKickedFromGroup:
				if(api != null)
					api.onUserKickedFromGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2], (GotyeUser)userState.Args[3]);
				break;
			case GotyeEventCode.GetGroupList:
				if(api != null)
					api.onGetGroupList(code, (List<GotyeGroup>)userState.Args[1]);
				break;
			case GotyeEventCode.ModifyGroupInfo:
				if(api != null)
					api.onModifyGroupInfo(code, (GotyeGroup)userState.Args[1]);
				break;
			case GotyeEventCode.GetGroupInfo:
				if(api != null)
					api.onGetGroupDetail(code, (GotyeGroup)userState.Args[1]);
				break;
			case GotyeEventCode.GetGroupUserList:
				if(api != null)
					api.onGetGroupMemberList(code, (GotyeGroup)userState.Args[1], (int)userState.Args[2], (List<GotyeUser>)userState.Args[3], (List<GotyeUser>)userState.Args[4]);
				break;

				// 消息
			case GotyeEventCode.ReceiveNotify:
				if(api != null)
					api.onReceiveNotify(code, (GotyeNotify)userState.Args[1]);
				break;
			// Both this code and GetOfflineMessages below reach onGetOfflineMessageList with the
			// same slot layout.
			case GotyeEventCode.GetOfflineMessageList:
				if(api != null)
					api.onGetOfflineMessageList(code, (List<GotyeMessage>)userState.Args[1]);
				break;

				// 收发消息
			case GotyeEventCode.SendMessage:
				if(api != null)
					api.onSendMessage(code, (GotyeMessage)userState.Args[1]);
				break;
			case GotyeEventCode.ReceiveMessage:
				if(api != null)
					api.onReceiveMessage((GotyeMessage)userState.Args[1]);
				break;
			case GotyeEventCode.DownloadMessage:
				if(api != null)
					api.onDownloadMediaInMessage(code, (GotyeMessage)userState.Args[1]);
				break;

				// 语音消息
			case GotyeEventCode.StartTalk:
				if(api != null)
					api.onStartTalk(code, (GotyeChatTarget)userState.Args[1], (bool)userState.Args[2]);
				break;
			case GotyeEventCode.StopTalk:
				{
					// Both slots may hold null: a null Args[1] becomes false and a null Args[2]
					// becomes a null message. Args must still have at least three elements, or the
					// index throws.
					if(api != null) {
						object playingVol = userState.Args[1];
						object msg1 = userState.Args[2];
						
						GotyeMessage playingMsg = null;
						bool playVoiceIVol = false;
						if(msg1 != null) {
							playingMsg = (GotyeMessage)msg1;
						}
						if(playingVol != null) {
							playVoiceIVol = (bool)playingVol;
						}
						
						api.onStopTalk(code, playVoiceIVol, playingMsg);
					}
				}
				break;
			case GotyeEventCode.DownloadMedia:
				if(api != null)
					api.onDownloadMedia(code, (GotyeMedia)userState.Args[1]);
				break;
			case GotyeEventCode.PlayStart:
				if(api != null)
					api.onPlayStart(code, (GotyeMessage)userState.Args[1]);
				break;
			case GotyeEventCode.RealPlayStart:
				if (api != null)
					api.onPlayStartReal (code, (GotyeRoom)userState.Args [1], (GotyeUser)userState.Args [2]);
				break;
			case GotyeEventCode.Playing:
				if(api != null)
					api.onPlaying(code, (int)userState.Args[1]);
				break;
			case GotyeEventCode.PlayStop:
				if(api != null)
					api.onPlayStop();
				break;
			case GotyeEventCode.Report:
				if (api != null)
					api.onReport(code, (GotyeMessage)userState.Args[1]);
				break;
			case GotyeEventCode.DecodeFinished:
				if (api != null)
					api.onDecodeMessage (code, (GotyeMessage)userState.Args [1]);
				break;

			case GotyeEventCode.SendNotify:
				if(api != null)
					api.onSendNotify(code, (GotyeNotify)userState.Args[1]);
				break;
			case GotyeEventCode.Reconnecting:
				if (api != null)
					api.onReconnecting(code, (GotyeUser)userState.Args[1]);
				break;
			// Args[2] must be a boxed int, which is then converted to GotyeGroupMsgConfig; an int
			// with no named member still converts without error.
			case GotyeEventCode.SetGroupMsgConfig:
				if(api != null) 
					api.onSetGroupMsgConfig(code, (GotyeGroup)userState.Args[1], (GotyeGroupMsgConfig)(int)userState.Args[2]);
				break;
			case GotyeEventCode.GetGroupMsgConfig:
				if(api != null)
					api.onGetGroupMsgConfig(code, (GotyeGroup)userState.Args[1], (GotyeGroupMsgConfig)(int)userState.Args[2]);
				break;
			case GotyeEventCode.GetOfflineMessages:
				if (api != null)
					api.onGetOfflineMessageList(code, (List<GotyeMessage>)userState.Args[1]);
				break;
			case GotyeEventCode.StartAPNS:
				if (api != null)
					api.onStartAPNS(code);
				break;
			case GotyeEventCode.StopAPNS:
				if(api != null)
					api.onStopAPNS(code);
				break;
			case GotyeEventCode.UpdateUnreadMessageCount:
				if(api != null) 
					api.onUpdateUnreadMessageCount(code);
				break;
			case GotyeEventCode.GetLocalRoomList:
				if(api != null) 
					api.onGetLocalRoomList((List<GotyeRoom>)(userState.Args[1]));
				break;
			case GotyeEventCode.GetRoomDetail:
				if(api != null) 
					api.onGetRoomDetail(code, (GotyeRoom)userState.Args[1]);
				break;
			case GotyeEventCode.GetRoomStatus:
				if(api != null)
					api.onGetRoomStatus((GotyeRoom)userState.Args[1], (bool)userState.Args[2]);
				break;
			case GotyeEventCode.GetRoomRealtimeSupport: // 支持房间语音 2014.12.15
				if(api != null)
					api.onGetRoomRealtimeStatus((GotyeRoom)userState.Args[1],(bool)userState.Args[2]);
				break;
		case GotyeEventCode.GetUnreadNotifyCount:
			if(api != null)
				api.onGetUnreadNotifyCount((int)userState.Args[1]);
			break;
		case GotyeEventCode.GetNotifyList:
			if(api != null)
				api.onGetNotifyList((List<GotyeNotify>)userState.Args[1]);
			break;
		case GotyeEventCode.GetLastMessage:
			if(api != null)
				api.onGetLastMessage((GotyeChatTarget)userState.Args[1],(GotyeMessage)userState.Args[2]);
			break;
		case GotyeEventCode.GetSessionList:
			if(api != null)
				api.onGetSessionList((List<GotyeChatTarget>)userState.Args[1]);
			break;

		case GotyeEventCode.GetUnreadMessageCount:
			if (api != null)
				api.onGetUnreadMessageCount ((GotyeChatTarget)userState.Args [1], (int)userState.Args [2]);
			break;
		case GotyeEventCode.GetTotalUnreadMessageCount:
			if (api != null)
				api.onGetTotalUnreadMessageCount ((int)userState.Args [1]);
			break;
		// Args[1] must be a List<GotyeChatTargetType> and Args[2] a boxed int, handed to the
		// handler in that order.
		case GotyeEventCode.GetTotalUnreadMessageCountOfTypes:
			if (api != null)
				api.onGetTotalUnreadMessageCountOfTypes ((List<GotyeChatTargetType>)userState.Args [1], (int)userState.Args [2]);
			break;
			}
		}
	}
}
