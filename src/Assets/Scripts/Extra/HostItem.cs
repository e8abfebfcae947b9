/*
 * One row of the host list; SetInfo copies the detail, time and payment strings straight into its
 * three labels.
 */
using HighlightingSystem;
using UnityEngine;
using DG.Tweening;

public class HostItem : MonoBehaviour
{
    public UILabel lb_Detile;
    public UILabel lb_Time;
    public UILabel lb_Pay;

    public void SetInfo(string detile, string time, string pay)
    {
        lb_Detile.text = detile;
        lb_Time.text = time;
        lb_Pay.text = pay;
    }
}
