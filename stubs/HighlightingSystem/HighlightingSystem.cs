// Stand-in for the HighlightingSystem package: the game imports its namespace and calls nothing from it.
namespace HighlightingSystem
{
    public class Highlighter : UnityEngine.MonoBehaviour { }
}
