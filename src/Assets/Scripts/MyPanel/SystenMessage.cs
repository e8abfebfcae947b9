/*
 * Shows a notice in a UITextList. After a 0.1 second wait it downloads a text file, decodes it
 * with Utility.GetPlatfromEncodingString, strips newlines and adds each '#'-separated piece as its
 * own line. The exit button plays a sound and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class SystenMessage : MonoBehaviour {
	public UITextList UI_Message;
	public GameObject btn_Exit;
	// Use this for initialization
	void Start () {
		if(btn_Exit != null)
			UIEventListener.Get(btn_Exit).onClick = ExitEvent;

		StartCoroutine(setUrl());
	}

	IEnumerator setUrl()
	{
		yield return new WaitForSeconds(0.1f);
		string url = "http://down.game.example/hpclub/notice.txt";
		WWW www = new WWW (url);
		yield return www;
		byte[] tex = www.bytes;
		string Content = Utility.GetPlatfromEncodingString(tex);
		// Newlines are removed so only '#' splits lines, and text ending in '#' yields an empty
		// last line.
		Content = Content.Replace("\n",string.Empty);
		UI_Message.Clear();
		string[] content = Content.Split('#');
		for (int i = 0; i < content.Length; i++) {
			UI_Message.Add(content[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ExitEvent(GameObject btn) {
		SoundManager.Instance.PlayButtonSound ();
		NGUITools.Destroy(gameObject);
	}
}
