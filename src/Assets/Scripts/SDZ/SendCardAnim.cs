/*
 * Places the card at its target at once, then destroys its GameObject after showTime seconds.
 */
using UnityEngine;

/// <summary>
/// 摸牌动画: 牌飞向玩家位置后消失
/// </summary>
public class SendCardAnim : MonoBehaviour
{
    public float showTime = 0.5f;

    public void StartAnim(Vector3 target)
    {
        transform.localPosition = target;
        Destroy(gameObject, showTime);
    }
}
