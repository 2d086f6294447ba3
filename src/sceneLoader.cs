/*
 * Loads the scene named in nextLevel, or quits the application, when its public methods are
 * called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class sceneLoader : MonoBehaviour
{
    public string nextLevel;
    
    public void moveScene()
    {
        SceneManager.LoadScene(nextLevel);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
