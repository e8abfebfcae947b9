/*
 * Shows the create-room screen for the club's current game kind and highlights the chosen option
 * tab. Start looks up ClubMainManager.m_KindID in GameKindID, writes the matching name to both
 * labels and shows only the panel at that index. OnBtnClick shows the label and background of the
 * pressed button and hides the rest. Awake publishes this object through Instance.
 */
using UnityEngine;

public class ClubCreateRoom : MonoBehaviour {

	/// <summary>
	///  初始化
	/// </summary>
    public GameObject lb_GameNameV;
    public GameObject lb_GameNameU;

    public GameObject[] btn_Group;
    public GameObject[] Vlb_Group;
    public GameObject[] Bg_Group;
    public GameObject[] panel_Group;

    //血流，晃晃，卡五
    uint[] GameKindID = { 501, 312, 602 };
    /// <summary>
    /// GameName runs parallel to GameKindID, so index n names kind GameKindID[n]; panel_Group uses
    /// the same indices.
    /// </summary>
    string[] GameName = { "血流", "晃晃", "卡五" };
	

	//单例
	private static ClubCreateRoom _instance = null;
	
	public static ClubCreateRoom Instance{
		get{return _instance;}
	}

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {

        Debug.LogWarning("ClubMainManager.m_KindID = " + ClubMainManager.m_KindID);
        // i is the kind count (3), so panel_Group needs at least three entries. If m_KindID
        // matches no kind, the labels and panels keep their editor state. Example: m_KindID 312
        // matches n = 1, so panel_Group[1] is shown and panels 0 and 2 are hidden.
        for (int i = GameKindID.Length, n = 0; n < i; n++)
        {
            if (ClubMainManager.m_KindID == GameKindID[n])
            {
                lb_GameNameV.GetComponent <UILabel>().text = GameName[n];
                lb_GameNameU.GetComponent<UILabel>().text = GameName[n];
                for (int j = 0; j < i; j++)
                {
                    if (j == n)
                    {
                        panel_Group[j].SetActive(true);
                    }
                    else
                    {
                        panel_Group[j].SetActive(false);
                    }
                }
            }
        }



	}

    public void OnBtnClick(GameObject btn)
    {
        Debug.LogWarning("--" + btn.name);
        // Vlb_Group and Bg_Group are indexed by the button's position in btn_Group, so each must
        // be at least as long as btn_Group.
        for (int i = 0; i < btn_Group.Length; i++)
        {
			
            if (btn_Group[i] == btn)
            {
                Vlb_Group[i].SetActive(true);
                Bg_Group[i].SetActive(true);
                
            }
            else
            {
                Vlb_Group[i].SetActive(false);
                Bg_Group[i].SetActive(false);
            }
        }
		
		
    }
		

}
