/// <summary>
/// 加载遮罩的自动关闭时间(秒)
/// </summary>
public class LoadingType
{
    /// <summary>
    /// Seconds, not milliseconds; 10 closes the mask after ten seconds.
    /// </summary>
    public const int WAIT_LOADING = 10;
}
