/*
 * Shows one chat line in a label and destroys its own game object three seconds after Start; Awake
 * stores the newest bubble in a static field.
 */
using UnityEngine;

public class ChatBubbleManager : MonoBehaviour
{
    [SerializeField]
    int m_Chair;
    [SerializeField]
    UILabel m_Label;

    void Start()
    {
        Invoke("Hide", 3);
    }

    void Hide()
    {
        NGUITools.Destroy(this.gameObject);
    }

    static ChatBubbleManager _instance;

    public static ChatBubbleManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {

    }
    public void SetInfo(string info)
    {
        m_Label.text = info;
    }
}
