/*
 * Handles the main menu buttons: opening the level list, showing or hiding the exit panel,
 * quitting, and starting a level. Each LevelN method stores its number in LevelNum, shows the
 * loading panel, and two seconds later LoadingScreen loads the GamePlay scene. Most handlers first
 * notify IntegrationManager when one exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection: MonoBehaviour
{

    public GameObject levelSelection;
    /// <summary>
    /// Static, so the value set by Level1 to Level6 is kept across the scene load.
    /// </summary>
    public static int LevelNum;
    public GameObject loading;
    public GameObject ExitPanel;

    public void SplashScene()
    {
       
        Application.LoadLevel("MainMenuGame");
    }
    public void PlayButtonClicked()
    {
       
        // Unity's object truth test skips the call when no IntegrationManager instance exists.
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }

        levelSelection.SetActive(true);
    }
    public void ExitButtonClicked()
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ExitGamePanel();
        }

        Application.Quit();


    }
    public void ExitPannelClicked()
    {
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.ExitGamePanel();
        }

        // This only shows the panel; ExitNoBtnClicked hides it again.
        ExitPanel.SetActive(true);
    }
    public void ExitNoBtnClicked()
    {
        ExitPanel.SetActive(false);
    }
    public void Level1()
    {
        LevelNum = 1;
        loading.SetActive(true);
        // Invoke finds LoadingScreen by its name string, so renaming that method stops the load
        // without a compile error; the 2 second delay lets the loading panel show first.
        Invoke("LoadingScreen",2f);

        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }
    }
    public void Level2()
    {
        LevelNum=2;
        loading.SetActive(true);
        Invoke("LoadingScreen", 2f);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }


    }
    public void Level3()
    {
        LevelNum = 3;
        loading.SetActive(true);
        Invoke("LoadingScreen", 2f);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }
    }
    public void Level4()
    {
        LevelNum = 4;
        loading.SetActive(true);
        Invoke("LoadingScreen", 2f);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }
    }
    public void Level5()
    {
        LevelNum = 5;
        loading.SetActive(true);
        Invoke("LoadingScreen", 2f);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }
    }
    public void Level6()
    {
        LevelNum = 6;
        loading.SetActive(true);
        Invoke("LoadingScreen", 2f);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }
    }
    /// <summary>
    /// Reached through the delayed Invoke calls in the LevelN methods.
    /// </summary>
    void LoadingScreen()
    {
        Application.LoadLevel("GamePlay");
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.HomeButton();
        }
    }

}
