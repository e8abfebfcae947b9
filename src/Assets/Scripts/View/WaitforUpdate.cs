/*
 * Hides this object's UI panel through UIManage when the object is clicked.
 */
using UnityEngine;

public class WaitforUpdate : MonoBehaviour
{
    void Start()
    {
        if (this.gameObject != null)
        {
            UIEventListener.Get(this.gameObject).onClick = SelfCallBack;
        }
    }

    void SelfCallBack(GameObject bt)
    {
        UIManage.Instance.HidePanel(this.gameObject);
    }
}
