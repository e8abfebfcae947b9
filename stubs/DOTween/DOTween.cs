// Stand-in for DOTween (DG.Tweening): the game imports its namespace and calls nothing from it.
namespace DG.Tweening
{
    public static class DOTween { }
}
