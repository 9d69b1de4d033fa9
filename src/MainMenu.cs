/*
 * Switches the main-menu panels and loads levels. Start shows only the main screen. The other
 * methods enable and disable panels along with MenuButton and BackButton. Each LevelN method loads
 * the scene with build index N, so level N must sit at index N in the build list, with the menu at
 * 0, the index that GameManager.MainMenu loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject SettingsScreen, MainMenuScreen, LevelScreen;
    public GameObject MenuButton;
    public GameObject BackButton;

    void Start()
    {
        SettingsScreen.SetActive(false);
        LevelScreen.SetActive(false);
        MainMenuScreen.SetActive(true);
        MenuButton.SetActive(false);
        BackButton.SetActive(false);
    }
    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Only swaps the main and settings panels; LevelScreen and both buttons keep their current
    /// state.
    /// </summary>
    public void Settings()
    {
        MainMenuScreen.SetActive(false);
        SettingsScreen.SetActive(true);
    }
    public void LevelSelect()
    {
        MainMenuScreen.SetActive(false);
        LevelScreen.SetActive(true);
        MenuButton.SetActive(true);
    }
    public void ReturnToMenu()
    {
        MainMenuScreen.SetActive(true);
        SettingsScreen.SetActive(false);
        LevelScreen.SetActive(false);
        MenuButton.SetActive(false);
        BackButton.SetActive(false);
    }

    /// <summary>
    /// Unlike ReturnToMenu, this hides every panel including the main screen, leaving only
    /// MenuButton visible.
    /// </summary>
    public void ReturnToGameModeScreen()
    {
        MainMenuScreen.SetActive(false);
        LevelScreen.SetActive(false);
        SettingsScreen.SetActive(false);
        BackButton.SetActive(false);
        MenuButton.SetActive(true);
    }

    public void Level1()
    {
        SceneManager.LoadScene(1);
    }

    public void Level2()
    {
        SceneManager.LoadScene(2);
    }

    public void Level3()
    {
        SceneManager.LoadScene(3);
    }

    public void Level4()
    {
        SceneManager.LoadScene(4);
    }

    public void Level5()
    {
        SceneManager.LoadScene(5);
    }

    public void Level6()
    {
        SceneManager.LoadScene(6);
    }

    public void Level7()
    {
        SceneManager.LoadScene(7);
    }

    public void Level8()
    {
        SceneManager.LoadScene(8);
    }

    public void Level9()
    {
        SceneManager.LoadScene(9);
    }

    public void Level10()
    {
        SceneManager.LoadScene(10);
    }

    public void Level11()
    {
        SceneManager.LoadScene(11);
    }

}
