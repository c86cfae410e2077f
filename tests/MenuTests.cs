/*
 * Checks the main menu buttons, saving and continuing, and the managers that persist across scene
 * loads. The per-test prefs file keeps a save across Boot calls within one test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

public class MenuTests : Game
{
    /// <summary>
    /// Right after playGame the menu scene is still active; the load happens on the next frame,
    /// into build index 1.
    /// </summary>
    [Fact]
    public void PlayLoadsTheNextSceneAtTheEndOfTheFrame()
    {
        Boot();
        menu.SendMessage("playGame");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(hero);
        Assert.False(menu);
    }

    [Fact]
    public void HelpOpensAndCloses()
    {
        Boot();
        menu.SendMessage("openHelp");
        Assert.True(help.activeSelf);
        menu.SendMessage("closeHelp");
        Assert.False(help.activeSelf);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Boot();
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        menu.SendMessage("quitGame");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    /// <summary>
    /// Boot leaves sceneData empty even though the prefs hold Level1, so the saved name is read
    /// when loadScene runs.
    /// </summary>
    [Fact]
    public void ContinueLoadsTheSceneSavedInAnEarlierRunAndNothingWhenNothingIsSaved()
    {
        Boot();
        menu.SendMessage("loadScene");
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Level(WithTotem);
        totem.gameObject.SetActive(true);
        totem.gameObject.SendMessage("save");
        Boot();
        Assert.Equal("", sceneData.sceneName);
        menu.SendMessage("loadScene");
        Engine.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TotemSaveStoresTheCurrentSceneName()
    {
        Level(WithTotem);
        totem.gameObject.SetActive(true);
        totem.gameObject.SendMessage("save");
        Assert.Equal("Level1", sceneData.sceneName);
        Assert.Contains("Level1", PlayerPrefs.GetString("SceneData"));
    }

    /// <summary>
    /// Both manager instances survive a load of MainMenu while the hero does not. A timeScale of 0
    /// is back to 1 after the load.
    /// </summary>
    [Fact]
    public void ManagersOutliveALoadAndTimeRunsAgain()
    {
        Level();
        var controller = SceneController.instance;
        var save = SaveManager.instance;
        Time.timeScale = 0;
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Engine.Frame();
        Assert.False(hero);
        Assert.True(controller);
        Assert.True(save);
        Assert.Equal(1, Time.timeScale);
    }
}
