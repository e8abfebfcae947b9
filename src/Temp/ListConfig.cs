/*
 * ListConfig is empty. WareaItem pairs a GameObject with a card byte and an operate code.
 */
using UnityEngine;

public class ListConfig
{

}

public class WareaItem
{
    public GameObject m_GameObject;

    public byte m_Card;
    public int m_OperateCode;
}
