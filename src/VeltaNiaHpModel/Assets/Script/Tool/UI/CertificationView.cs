/*
 * Collects a name and an ID number from two NGUI inputs and submits them to a web service for
 * identity validation. Start wires the OK and exit buttons. OK rejects empty fields with an alert,
 * then sends a GET through HttpManage carrying the user id, the token and both field values.
 * HttpFinish shows a network-failure alert on failure, or else the JSON reply's "msg" field, and
 * then closes the panel. Exit closes the panel without sending anything.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 实名认证
/// </summary>
public class CertificationView : MonoBehaviour {

	public GameObject btn_exit;
	public GameObject btn_ok;

	public UIInput ui_Name;
	public UIInput ui_BodID;

	// Use this for initialization
	void Start () {
		// Either button may be left unassigned on the prefab; it then simply gets no click
		// handler.
		if (btn_ok != null) {
			UIEventListener.Get(btn_ok).onClick = this.BtnOkOnClick;
		}

		if (btn_exit != null) {
			UIEventListener.Get(btn_exit).onClick = this.BtnExitOnClick;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void BtnOkOnClick (GameObject btn) {
		// The name is checked before the ID, so with both empty only the name alert appears.
		// Whitespace-only text is not empty and passes.
		if (string.IsNullOrEmpty(ui_Name.value)) {
			UIManage.Instance.ShowAlert (string.Empty, "姓名不能为空！", true, "确定");
			return;
		}

		if (string.IsNullOrEmpty(ui_BodID.value)) {
			UIManage.Instance.ShowAlert (string.Empty, "身份证不能为空！", true, "确定");
			return;
		}

		string url = Define.Web_server + "/webservice/IDCardValidation.aspx";
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add ("userid", DataManager.Instance.UserData.userID.ToString());
		param.Add ("name", ui_Name.value);
		param.Add ("id", ui_BodID.value);
		param.Add ("token", DataManager.Instance.UserData.token);

		HttpManage.Instance.Get (url, param, this.HttpFinish);
	}

	void HttpFinish (bool success, string content) {
		Debug.LogWarning ("-----content:" + content);
		if (success == false) {
			UIManage.Instance.ShowAlert (string.Empty, "对不起由于网络原因，实名认证失败，请重新再试，"+content, true, "确定");
			return;
		}
		
		JsonData json = JsonMapper.ToObject (content);

		// The panel is destroyed whatever "msg" says, so a rejected validation closes it too.
		UIManage.Instance.ShowAlert (string.Empty, (string)json["msg"], true, "确定");

		NGUITools.Destroy (this.gameObject);
	}

	void BtnExitOnClick (GameObject btn) {
		NGUITools.Destroy (this.gameObject);
	}
}
