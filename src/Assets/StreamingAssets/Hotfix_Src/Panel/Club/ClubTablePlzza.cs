using UnityEngine;

/// <summary>
/// Title bar showing the current club's name, decoded with the platform encoding. The exit button
/// destroys it.
/// </summary>
public class ClubTablePlzza : MonoBehaviour
{
    public UILabel lb_Title;
    public GameObject btn_Exit;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        lb_Title.text = Utility.GetPlatfromEncodingString(ClubMainManager.m_GameClub.szClubName);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(gameObject);
    }
}
