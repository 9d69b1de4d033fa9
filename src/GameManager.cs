/*
 * Controls the in-level pause, settings and high-score panels and scene loading. Pause freezes
 * scaled time by setting timeScale to 0 and Resume restores it to 1. Start also resets timeScale
 * to 1, so a level loaded while paused begins running. Settings and ReturnToPauseScreen swap
 * panels without touching time. Update polls P, Escape and F1 every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject PauseScreen;
    [SerializeField] private GameObject SettingsScreen;
    public GameObject BackButton;
    public GameObject ExitButton;
    public GameObject highScoreScreen;
    public bool LevelPlaying;
    private float time;

    private void Start()
    {
        Time.timeScale = 1f;
        PauseScreen.SetActive(false);
        highScoreScreen.SetActive(false);
        SettingsScreen.SetActive(false);
        BackButton.SetActive(false);
        ExitButton.SetActive(false);
        LevelPlaying = true;
    }
    public void Pause()
    {
        Time.timeScale = 0f;
        PauseScreen.SetActive(true);
        ExitButton.SetActive(true);
        LevelPlaying = false;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        PauseScreen.SetActive(false);
        SettingsScreen.SetActive(false);
        BackButton.SetActive(false);
        ExitButton.SetActive(false);
        LevelPlaying = true;
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        LevelPlaying = false;
    }

    public void Settings()
    {
        PauseScreen.SetActive(false);
        SettingsScreen.SetActive(true);
        BackButton.SetActive(true);
        LevelPlaying = false;
    }

    public void ReturnToPauseScreen()
    {
        Debug.Log("ReturnToPauseScreen");
        SettingsScreen.SetActive(false);
        PauseScreen.SetActive(true);
        BackButton.SetActive(false);
        LevelPlaying = false;
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        LevelPlaying = true;
    }
    public void LevelEnded()
    {
        LevelPlaying = false;
    }

    private void Update()
    {
        // The cooldown counts down in unscaled seconds, so F1 still works while the game is
        // paused.
        if (time > 0)
            time = time - Time.unscaledDeltaTime;

        // GetKey is true on every held frame, so holding P or Escape reapplies the state each
        // frame; if both are held, Resume runs second and wins.
        if (Input.GetKey(KeyCode.P))
        {
            Pause();
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Resume();
        }
        // Without the 0.3 second cooldown, a held F1 would toggle the panel on and off every
        // frame.
        if (Input.GetKey(KeyCode.F1) && time <= 0)
        {
            if (highScoreScreen.activeSelf)
            {
                highScoreScreen.SetActive(false);
            }
            else
            {
                highScoreScreen.SetActive(true);
            }
            time = 0.3f;
        }

    }
}
