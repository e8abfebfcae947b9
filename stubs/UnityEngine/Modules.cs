// Stand-in for Unity's modules whose namespaces the game imports without calling into them:
// UnityEngine.UI, UnityEngine.SceneManagement, UnityEngine.Networking, UnityStandardAssets.ImageEffects.
namespace UnityEngine.UI { public class Text : UnityEngine.Behaviour { public string text; } }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace UnityEngine.Networking { public class UnityWebRequest { } }
namespace UnityStandardAssets.ImageEffects { public class BlurOptimized : UnityEngine.MonoBehaviour { } }
