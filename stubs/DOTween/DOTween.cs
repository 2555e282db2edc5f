// Stand-in for DOTween (DG.Tweening): the game's scripts only name the namespace in a using.
namespace DG.Tweening
{
}
