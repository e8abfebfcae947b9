using UnityEngine;

/// <summary>
/// 开局发牌动画中的一张牌: 飞向第 index 个玩家的位置
/// </summary>
public class SendCard : MonoBehaviour
{
    public void MoveAnim(int index, Vector3 target, int count)
    {
        transform.localPosition = target;
        name = "SendCard" + index + "_" + count;
    }
}
