/// <summary>
/// 定位错误码
/// </summary>
public enum LocationError
{
    ERROR_NONE = 0,
    ERROR_NOT_ENABLED = 1,
    ERROR_TIMEOUT = 2,
    ERROR_FAILED = 3,
}

/// <summary>
/// 定位信息
/// </summary>
public class LocationInfo
{
    /// <summary>
    /// A new LocationInfo has errcode ERROR_NONE and zero coordinates, so errcode alone cannot tell
    /// an unfilled reading from a real one.
    /// </summary>
    public LocationError errcode;
    public string error;
    public float latitude;
    public float longitude;
    public float altitude;
    public float horizontalAccuracy;
    public float verticalAccuracy;
    public double timestamp;
}
