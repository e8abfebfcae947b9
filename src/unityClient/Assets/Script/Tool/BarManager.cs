/*
 * SetBar writes a 0 to 1 fraction to the slider and to the percent label, cut to a whole number,
 * so 0.456 shows 45%; HideSelf destroys the bar.
 */
using UnityEngine;

/// <summary>
/// 下载进度条 (LoadBar 预设)
/// </summary>
public class BarManager : MonoBehaviour
{
    public static BarManager Instance { get; private set; }

    public UISlider bar;
    public UILabel lb_Progress;

    void Awake()
    {
        Instance = this;
    }

    public void SetBar(float progress)
    {
        bar.value = progress;
        lb_Progress.text = (int)(progress * 100) + "%";
    }

    public void HideSelf()
    {
        NGUITools.Destroy(gameObject);
    }
}
