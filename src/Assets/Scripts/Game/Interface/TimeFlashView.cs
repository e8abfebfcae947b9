/*
 * Lights one flash object for the player whose turn it is, and hides all of them when the game
 * ends. It is driven by two messages, registered in Awake and removed in OnDestroy. The acting
 * chair from the message body is mapped through GameLogic.GetPlayerNum to an index into ui_Flash.
 */
using UnityEngine;

public class TimeFlashView : MonoBehaviour, DFICommand
{
    [SerializeField] private GameObject[] ui_Flash;

    private string[] m_Messages = new string[]
    {
        "Game_Event_Change_Current_Action_User",
		"Game_Event_Game_End"
    };
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Game_Event_Change_Current_Action_User":
                {
                    // The body must be a boxed int, because the unboxing cast throws for any other
                    // type.
                    int CurrentUser = (int)message.Body;

                    // A value of 65535 for the chair or the mapped index leaves the current flash
                    // as it is.
                    if (CurrentUser == 65535)
                    {
                        return;
                    }
                    int CurrentPlay = GameLogic.GetPlayerNum((ushort)CurrentUser);
                    if (CurrentPlay == 65535)
                    {
                        return;
                    }
                    else
                    {
                        SetFlash(CurrentPlay);
                    }
                }
                break;
            case "Game_Event_Game_End":
                {
                    foreach (GameObject obj in ui_Flash)
                    {
                        obj.SetActive(false);
                    }
                }
                break;
            default:
                break;
        }
    }

    private void SetFlash(int play)
    {
		// For GameType.SDRSDZ nothing changes. Otherwise all flashes are hidden before one is
		// shown, so at most one stays lit, and play must be a valid index into ui_Flash.
		if (Global.CurGameType != GameType.SDRSDZ) {
			foreach (GameObject objTmp in ui_Flash)
			{
				objTmp.SetActive(false);
			}
			ui_Flash[play].SetActive(true);
		}
    }
}
