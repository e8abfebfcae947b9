using UnityEngine;

/// <summary>
/// 出牌面板
/// </summary>
public class OutCard : MonoBehaviour 
{
    [SerializeField] private Card m_Card;
    public Card Card
    {
        get { return m_Card; }
    }

    /// <summary>
    /// Reads and writes the UIPanel on this object, so one must be present.
    /// </summary>
    public int Depth
    {
        get { return this.GetComponent<UIPanel>().depth; }
        set { this.GetComponent<UIPanel>().depth = value; }
    }
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
