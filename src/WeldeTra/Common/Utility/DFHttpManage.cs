/*
 * Provides coroutine helpers for HTTP GET and POST through Unity's WWW, and the caller must run
 * the returned IEnumerator with StartCoroutine. Each helper builds the request, yields until the
 * request finishes, records its progress, and reports (success, text) to the callback. On success,
 * the response text is first cut at the last "<script" by DeleteDvert. The constructor sets the
 * static Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DFHttpManage
{
	//类实例
	static DFHttpManage _instance;
	
	private float m_Progress = 0.0f;
	
	public float Progress
	{
		get{ return m_Progress;}
	}

	public DFHttpManage()
	{
		_instance = this;
	}
	
	public static DFHttpManage Instance
	{
		get
		{ 
			return _instance; 
		}
	}
	//GetMethod
	public IEnumerator GetEnumerator(string url,Dictionary<string,string> parameters,System.Action<bool,string> callback)
	{
		string strParams = string.Empty;
		bool first = true;
		if(parameters != null && parameters.Count > 0)
		{
			// Keys and values are joined without URL-encoding, in the dictionary's enumeration
			// order. For example, {a:1, b:2} gives "?a=1&b=2".
			strParams += "?";
			foreach (KeyValuePair<string,string> param in parameters) 
			{
				if(first)
				{
					first = false;
				} 
				else 
				{
					strParams += "&";
				}
				strParams += param.Key + "=" + param.Value;
			}
		}
		else
		{
			strParams = string.Empty;
		}
		
		WWW www = new WWW(url + strParams);
		Log.Debug("get url:" + url + strParams);
		yield return www;
		m_Progress = www.progress;
		if(!www.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		bool sucess;
		string content;
		// When there is no error and the request is not done, neither branch runs and the callback
		// is never called.
		if (www.error != null)
		{
			sucess = false;
			content = www.error.ToString();
			if (callback != null) 
			{
				callback(sucess, content);
			}
		}
		else if (www.isDone)
		{
			sucess = true;
			content = www.text;
			//因为有些设备返回的数据体不规范，把后面的<script>部分过滤掉
			content = DeleteDvert(content);

			if (callback != null) 
			{
				callback(sucess, content);
			}
		}
		Debug.Log(www.text);
	}
	//PostMethod
	public IEnumerator PostEnumerator(string url,Dictionary<string,string> parameters,System.Action<bool,string> callback)
	{
		WWWForm form = new WWWForm();
		// Unlike the GET helper, this helper needs parameters to be non-null, because foreach
		// throws on null.
		foreach (KeyValuePair<string,string> param in parameters) 
		{
			form.AddField(param.Key, param.Value);
		}

		WWW www = new WWW(url, form);
		yield return www;
		m_Progress = www.progress;
		bool sucess;
		string content;
		if (www.error != null)
		{
			sucess = false;
			content = www.error.ToString();
			if (callback != null) 
			{
				callback(sucess, content);
			}
		}
		else if (www.isDone)
		{
			sucess = true;
			content = www.text;
			//因为有些设备返回的数据体不规范，把后面的<script>部分过滤掉
			content = DeleteDvert(content);
			if (callback != null) 
			{
				callback(sucess, content);
			}
		}

	}

	//去除下载的网页字符串后部的垃圾信息。
	public string DeleteDvert(string content)
	{
		int location = -1;//<script 的起始索引
		// The loop stops when fewer than 7 characters remain and keeps scanning after a match, so
		// location ends at the last "<script". For example, "a<script>b<script>c" gives location
		// 10 and returns "a<script>b". The match is case-sensitive, and a null content throws.
		for (int i = 0;i + 6 < content.Length; i++) {
			if (content[i] == '<' &&
			    content[i + 1] == 's' && 
			    content[i + 2] == 'c' && 
			    content[i + 3] == 'r' && 
			    content[i + 4] == 'i' && 
			    content[i + 5] == 'p' && 
			    content[i + 6] == 't') {
				location = i;
			}
		}

		if (location == -1) {
			return content;
		} else {
			return content.Substring (0, location);
		}
	}
}
