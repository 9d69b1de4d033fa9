/*
 * Times the level run and stores the result as a high score. Awake publishes this component as the
 * static instance that PlayerCollision calls. Start begins a coroutine that adds scaled frame time
 * each frame and shows it as minutes, seconds and hundredths until EndTimer clears timerGoing.
 * newhighscore saves the elapsed time in whole milliseconds with the typed name, then hides the
 * input controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

public class TimerController : MonoBehaviour
{

    public static TimerController instance;
    public TextMeshProUGUI NamePlayer;
    public GameObject HighScoreTable;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        instance.BeginTimer();
        timeCounter.text = "Time: " + "00:00.00";
    }

    public TextMeshProUGUI timeCounter;
    public TimeSpan timePlaying;
    private bool timerGoing;
    private float elapsedTime;
    public GameObject SubmitButton, Inputfield;

    public void BeginTimer()
    {
        timerGoing = true;
        elapsedTime = 0f;

        StartCoroutine(UpdateTimer());
    }
    public void EndTimer()
    {
        timerGoing = false;
    }
    private IEnumerator UpdateTimer()
    {
        while (timerGoing)
        {
            elapsedTime += Time.deltaTime;
            timePlaying = TimeSpan.FromSeconds(elapsedTime);
            string timePlayingStr = "Time: " + timePlaying.ToString("mm' : 'ss' . 'ff");
            timeCounter.text = timePlayingStr;


            // The coroutine ticks once per frame and adds scaled time, so the clock stops while
            // timeScale is 0.
            yield return null;
        }
    }

    public void newhighscore()
    {
        string Name = NamePlayer.text.ToString();
        Debug.Log(Name);
        int Score = (int) timePlaying.TotalMilliseconds;
        HighScoreTable.GetComponent<HighScoreTable>().AddHighscoreEntry(Score, Name);
        Inputfield.SetActive(false);
        SubmitButton.SetActive(false);
    }
}
