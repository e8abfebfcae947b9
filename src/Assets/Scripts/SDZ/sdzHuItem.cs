/*
 * Shows a score with a plus sign only when it is positive (5 gives +5, while -3 and 0 stay as they
 * are), then destroys itself after showTime.
 */
using UnityEngine;

/// <summary>
/// 耍刁子胡牌分数 (飘字), 显示后自动消失
/// </summary>
public class sdzHuItem : MonoBehaviour
{
    public UILabel lb_Score;
    public float showTime = 2f;

    public void SetSdzScore(int score)
    {
        lb_Score.text = score > 0 ? "+" + score : score.ToString();
        Destroy(gameObject, showTime);
    }
}
