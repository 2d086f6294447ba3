// Stand-in for Unity's scene loading (see UnityEngine.cs): the scene loads in the next frame.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName)
    {
        if (Engine.scenes.ContainsKey(sceneName))
        {
            Engine.next = sceneName;
        }
        else
        {
            System.Console.WriteLine("error: scene '" + sceneName + "' is not in the build");
        }
    }
}
