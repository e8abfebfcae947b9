/*
 * Runs a six-digit room-number keypad. Start wires each keypad child to OnNumberClick and refills
 * the display from the last saved room id. Digit presses then fill the display slots left to
 * right, with codeLength tracking the next free slot. The join button reads the slots back into
 * one string, saves it and sends it as a join message.
 */
using UnityEngine;

public class JoinGameRoomView : MonoBehaviour {
    [SerializeField]
    GameObject numberBtnGroup;
    [SerializeField]
    GameObject displayPanel;
    [SerializeField]
    GameObject closeBtn;
    [SerializeField]
    GameObject joinBtn;

    /// <summary>
    /// Count of filled display slots, 0 to 6, which is also the index of the next slot to write.
    /// </summary>
    private int codeLength;

    // Use this for initialization
    void Start () {
        codeLength = 0;
        for (int i = 0; i < numberBtnGroup.transform.childCount; i++) {
            // Every keypad child shares this one handler, and the child's GameObject name decides
            // the action.
            UIEventListener.Get(numberBtnGroup.transform.GetChild(i).gameObject).onClick = this.OnNumberClick;
        }

        for (int i = 0; i < displayPanel.transform.childCount; i++) {
            displayPanel.transform.GetChild(i).FindChild("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
        }

        UIEventListener.Get(closeBtn).onClick = delegate(GameObject go) {
            SoundManager.Instance.PlayButtonSound();
            UIManage.Instance.HidePanel(this.gameObject);
        };

        UIEventListener.Get(joinBtn).onClick = this.OnJoinBtnClick;
        string roomID = PlayerPrefs.GetString("roomid");
        // A saved id is restored only if it has exactly six characters. This sets codeLength to 6,
        // so more digits are ignored until Clear or Backspace.
        if(!string.IsNullOrEmpty(roomID) && roomID.Length == 6){
            codeLength = 6;
            for (int i = 0; i < 6; i++) {
                displayPanel.transform.GetChild(i).FindChild("Label").gameObject.GetComponent<UILabel>().text = roomID[i].ToString();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnNumberClick(GameObject go) {
        SoundManager.Instance.PlayButtonSound();
        try {
            // A button named with a digit adds that digit. Any other name makes int.Parse throw,
            // which falls through to the name switch below.
            this.AddNumber(int.Parse(go.name).ToString());
        }
        catch (System.Exception) {
            switch (go.name) {
                case "clear":
                    this.Clear();
                    break;
                case "backspace":
                    this.Backspace();
                    break;
                default:
                    break;
            }            
        }        
    }

    private void AddNumber(string number) {
        if (codeLength >= 6) {
            return;
        }
        displayPanel.transform.GetChild(codeLength).FindChild("Label").gameObject.GetComponent<UILabel>().text = number;
        codeLength++;
    }

    private void Clear() {
        for (int i = 0; i < displayPanel.transform.childCount; i++) {
            displayPanel.transform.GetChild(i).FindChild("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
        }
        codeLength = 0;
    }

    private void Backspace() {
        if (codeLength <= 0) {
            return;
        }
        // Decrementing first makes codeLength point at the last filled slot, which is then
        // emptied.
        codeLength--;
        displayPanel.transform.GetChild(codeLength).FindChild("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
    }

    private void OnJoinBtnClick(GameObject go) {
        SoundManager.Instance.PlayButtonSound();

        string roomid = string.Empty;
        for (int i = 0; i < displayPanel.transform.childCount; i++) {
            roomid += displayPanel.transform.GetChild(i).FindChild("Label").gameObject.GetComponent<UILabel>().text;
        }

        // Empty slots add nothing to the string, so four entered digits give a length of 4 and the
        // alert.
        if (roomid.Length != 6) {
            UIManage.Instance.ShowAlert("提示", "请输入正确的房间号", true, "确定", null);
            return;
        }

        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_JoinRoom", roomid);

        // Saved so the next Start prefills this id. The values parsed below only feed the log
        // line.
        PlayerPrefs.SetString("roomid", roomid);
        char[] code = roomid.ToCharArray();
        int game_id = int.Parse(code[0].ToString());
        int server_id = int.Parse(code[1].ToString());
        int table_id = int.Parse(code[2].ToString() + code[3].ToString());

        Debug.Log("game_id=" + game_id + " server_id=" + server_id + " table_id=" + table_id);
    }
}
