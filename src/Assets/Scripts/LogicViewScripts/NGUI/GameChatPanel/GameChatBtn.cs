/*
 * Each click on this object flips the chat panel between active and inactive.
 */
using UnityEngine;

public class GameChatBtn : MonoBehaviour
{
    [SerializeField]
    GameObject ChatPanel;

    #region Unity回调
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = (go) => { ChatPanel.SetActive(!ChatPanel.activeSelf); };
    }
    void Update()
    {

    }
    #endregion
}
