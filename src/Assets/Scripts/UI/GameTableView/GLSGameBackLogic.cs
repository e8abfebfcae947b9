using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 回放信息
/// </summary>
public class GLSGameBackLogic : MonoBehaviour
{


    #region 私有方法
    /// <summary>
    /// [删除一张牌]
    /// </summary>
    /// <param name="data"></param>
    /// <param name="deleteCard"></param>
    /// <returns></returns>
    public static List<byte> deleteCard(List<byte> data, byte deleteCard)
    {
        //检验删除牌的有效性
        if (data.Contains(deleteCard))
            data.Remove(deleteCard);
        // The caller's list itself is changed; Remove drops only the first matching card.
        return data;
    }
    /// <summary>
    /// [删除牌列表]
    /// </summary>
    /// <param name="data"></param>
    /// <param name="deletecards"></param>
    /// <returns></returns>
    public static List<int> deleteCards(List<int> data, int[] deletecards)
    {
        // Each entry removes one copy, so a card listed twice removes two; cards not present are
        // skipped.
        for (int i = 0; i < deletecards.Length; i++)
        {
            if (data.Contains(deletecards[i]))
                data.Remove(deletecards[i]);
        }
        return data;
    }
    /// <summary>
    /// [添加一张牌]
    /// </summary>
    /// <param name="data"></param>
    /// <param name="card"></param>
    /// <returns></returns>
    public static List<int> addCard(List<int> data, int card)
    {
        // Duplicates are allowed; the caller's list is changed and returned.
        data.Add(card);
        return data;
    }
    #endregion

}
