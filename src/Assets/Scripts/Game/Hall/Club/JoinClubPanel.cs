/*
 * Dialog that asks for a club owner's ID and sends an HTTP join request. OK reads the input,
 * alerts on an empty value, and otherwise calls ClubJoinClubinfo.aspx on Define.Web_server with
 * the user ID, token, owner ID, type 1 and the current kind ID. The callback parses the JSON
 * reply. On code 0 it destroys the open club list views and requests the club list again. Any
 * reply that arrives shows the server's msg and destroys the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class JoinClubPanel : MonoBehaviour {

	//初始化
	public UIInput ui_Input;
	public GameObject btn_OK;
	public GameObject btn_Cancel;
	
	void Start () {
		UIEventListener.Get (btn_OK).onClick = OnBtnOKClick;
		UIEventListener.Get (btn_Cancel).onClick = OnBtnCancelClick;
	}

	void OnBtnOKClick(GameObject go)
	{
		string ownerID = ui_Input.value;
		// Only null or empty input is rejected; any other text is sent unchanged.
		if (string.IsNullOrEmpty(ownerID) == true)
		{
			UIManage.Instance.ShowAlert( string.Empty,"请输入主席ID",true,"确定",null );
			return ;
		}

		//加群操作
		string http = Define.Web_server + "/webservice/ClubJoinClubinfo.aspx";
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("userid",DataManager.Instance.UserData.userID.ToString());
		parameters.Add("qunzhuID",ownerID);
		parameters.Add("type","1");
		parameters.Add("kindid",ClubMainManager.m_KindID.ToString());
		parameters.Add("token",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get(http,parameters,JoinClubHttpFinish);
	}

	/// <summary>
	/// 加入俱乐部http回调
	/// </summary>
	/// <param name="success"></param>
	/// <param name="content"></param>
	void JoinClubHttpFinish ( bool success, string content )
	{
		Debug.LogWarning ("content:" + content);

		// A network failure shows a generic alert and closes the dialog without parsing content.
		if ( success == false )
		{
			UIManage.Instance.ShowAlert( string.Empty,"网络异常，请稍后重试",true,"确定",null );
			NGUITools.Destroy( this.gameObject );
			return ;
		}

		JsonData data = JsonMapper.ToObject( content );

		// The reply must hold a numeric code and a string msg; the casts throw if either is
		// missing or of another type.
		int code = (int)data["code"];
		if ( code == 0 )
		{

			List<int> listKey = new List<int>(DataManager.Instance.listGameClub.Keys);

			// Each view is located by its instantiated clone name and destroyed before the club
			// list is requested again.
			if (GameObject.Find("ClubNumberPanel(Clone)") != null)
			{

				NGUITools.Destroy( GameObject.Find("ClubNumberPanel(Clone)") );
			}

			if (GameObject.Find("MyClubListPanel(Clone)") != null)
			{

				NGUITools.Destroy( GameObject.Find("MyClubListPanel(Clone)") );
			}

			if (GameObject.Find("MyClubView(Clone)") != null)
			{

				NGUITools.Destroy( GameObject.Find("MyClubView(Clone)") );
			}
			SendUtilsPlatform.SendReqClubList( ClubMainManager.m_KindID );

		}

		// Runs for every code, so the server's msg is shown whether or not the join succeeded.
		UIManage.Instance.ShowAlert( string.Empty,(string)data["msg"],true,"确定",null );

		NGUITools.Destroy( this.gameObject );
	}
	void OnBtnCancelClick(GameObject go)
	{
		// Cancel hides the dialog through UIManage, while the callback paths destroy it.
		UIManage.Instance.HidePrefabs( this.gameObject );
	}
}
