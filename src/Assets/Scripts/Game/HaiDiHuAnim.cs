/*
 * Shows, in lb_Des, the given player name followed by a fixed suffix when HaiDiHuInfo is called.
 */
using UnityEngine;

public class HaiDiHuAnim : MonoBehaviour
{
    public UILabel lb_Des = null;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 海底胡一定不是自己
    /// </summary>
    /// <param name="name">胡牌玩家名字</param>
    public void HaiDiHuInfo(string name)
    {
        lb_Des.text = name + "玩家海底胡";
    }
}
