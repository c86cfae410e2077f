/*
 * Menu button handlers: start the next scene in build order, quit, toggle the help panel, or
 * continue from a save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    [SerializeField] GameObject helpTips;
    public void playGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void quitGame()
    {
        Application.Quit();
    }

    public void openHelp()
    {
        helpTips.SetActive(true);
    }
    public void closeHelp()
    {
        helpTips.SetActive(false);
    }

    public void loadScene()
    {
        // Overwrites the scene data asset from PlayerPrefs first; scene loading is skipped when
        // SCENENAME comes back empty.
        SaveManager.instance.LoadSceneData();
        if (SceneController.instance.sceneStats.SCENENAME != "")
        {
            SceneManager.LoadScene(SceneController.instance.sceneStats.SCENENAME);
        }
    }
}
