/*
 * Holds the four labels of one transfer-log row. SetInfo writes the account, time, ID and count
 * texts as given, so blank strings give an empty row.
 */
using UnityEngine;

public class DiamondLoadItem : MonoBehaviour {
    public GameObject Time;
    public GameObject ID;
    public GameObject Count;
    public GameObject Account;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetInfo(string time,string id,string count,string account)
    {
        Account.GetComponent<UILabel>().text = account;
        Time.GetComponent<UILabel>().text = time;
        ID.GetComponent<UILabel>().text = id;
        Count.GetComponent<UILabel>().text = count;
        Log.Debug("SetInfo" + time + id + count);
    }
}
