// Stand-ins for the namespaces that the game imports and calls nothing in: one empty type of
// each namespace's real name, so that the imports resolve.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
