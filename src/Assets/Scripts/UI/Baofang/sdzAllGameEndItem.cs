/*
 * One player's row in the SDRSDZ final results, filled by sdzAllGameEndView through
 * SetSdzAllEndInfo: name, user ID, signed score, host mark, big-winner tag and a head image that
 * loads in the background.
 */
using UnityEngine;

public class sdzAllGameEndItem : MonoBehaviour
{

    public GameObject ui_HeadImg;
    public GameObject ui_WinTag;
    public GameObject lb_Name;
    public GameObject lb_UserID;
    public GameObject lb_ZScore;
    public GameObject lb_FScore;
    public GameObject ui_Host;

    // Use this for initialization
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only turns marks on and never hides them, so the prefab is expected to start with the host
    /// and winner marks hidden.
    /// </summary>
    public void SetSdzAllEndInfo(int userid, string name, int score, bool isBigWinner,int chair)
    {
        // Chair 0 is marked as the host.
        if (chair == 0)
        {
            ui_Host.SetActive(true);
        }

        lb_Name.GetComponent<UILabel>().text = name;

        Debug.LogWarning("------------score:"+score);          

        // Zero counts as a gain: 0 shows "+0" on the positive label, while -15 shows "-15" on the
        // negative one.
        if (score >= 0)
        {
            lb_FScore.SetActive(false);
            lb_ZScore.SetActive(true);
            lb_ZScore.GetComponent<UILabel>().text = "+" + score.ToString();
        }
        else
        {
            lb_ZScore.SetActive(false);
            lb_FScore.SetActive(true);
            lb_FScore.GetComponent<UILabel>().text = score.ToString();
        }

        lb_UserID.GetComponent<UILabel>().text = userid.ToString();

        // The head image loads in a coroutine run by this item, so it stops if the row is
        // destroyed.
        StartCoroutine(DownLoadManager.Instance.WaitLoadByID((uint)userid, ui_HeadImg));

        if (isBigWinner)
        {
            ui_WinTag.SetActive(true);
        }
    }
}
