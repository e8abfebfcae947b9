// Stand-in for ShareSDK (cn.sharesdk.unity3d): the game imports its namespace and calls nothing from it.
namespace cn.sharesdk.unity3d
{
    public class ShareSDK : UnityEngine.MonoBehaviour { }
}
