// Stand-in for the game engine's scene management: src/ only imports its namespace.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
