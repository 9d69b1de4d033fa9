/*
 * Handles player deaths and level completion. Hitting an Obstacle, a DeathZone or a still-moving
 * Barrel counts a death, shows a message that is hidden four seconds later, and returns the player
 * to the position it had in Start. RightButtonPressed stops the TimerController timer and fills
 * the completion screen with the death count and the displayed time. It also clears LevelPlaying,
 * which disables the R restart key.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerCollision : MonoBehaviour
{
    public bool LevelPlaying = true;
    /// <summary>
    /// Start overwrites this with the scene position, so the literal only applies before Start
    /// runs.
    /// </summary>
    private Vector3 StartPosition = new Vector3(-120, -70, 0);
    public GameObject player;
    public GameObject GameManagerObject;
    public GameObject LevelCompleteScreen;
    public GameObject DiedMessage;
    public TMP_Text DiedMessageText;
    public GameObject TimerObject;
    public TextMeshProUGUI Timer;
    public TextMeshProUGUI DeadCountMessage, TimeMessage;
    int DeadCount;

    private void Start()
    {
        LevelPlaying = true;
        StartPosition = transform.position;
        DiedMessage.SetActive(false);
        LevelCompleteScreen.SetActive(false);
    }

    private void OnCollisionEnter2D(Collision2D collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Obstacle"))
        {
            DeadCount++;
            DiedMessageText.text = "You died, try to avoid the obstacles";
            DiedMessage.SetActive(true);
            // Stopping earlier Wait coroutines keeps an older timer from hiding this new message
            // early.
            StopAllCoroutines();
            StartCoroutine(Wait(4, DiedMessage));
            Debug.Log("Obstacle");
            player.transform.position = StartPosition;
        }
        if (collisionInfo.gameObject.CompareTag("DeathZone"))
        {
            DeadCount++;
            DiedMessageText.text = "You died, don't go off the map";
            DiedMessage.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(Wait(4, DiedMessage));
            Debug.Log("Obstacle");
            player.transform.position = StartPosition;
        }
        // Only a barrel whose IsMoving is still true counts as a death; contact with a landed
        // barrel does nothing here.
        if (collisionInfo.gameObject.CompareTag("Barrel") && collisionInfo.gameObject.GetComponent<Barrel>().IsMoving)
        {
            DeadCount++;
            DiedMessageText.text = "You died, try to avoid the obstacles";
            DiedMessage.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(Wait(4, DiedMessage));
            Debug.Log("Barrel");
            player.transform.position = StartPosition;
        }
    }
    /// <summary>
    /// Hides the message after the given seconds of scaled time.
    /// </summary>
    static IEnumerator Wait(int seconds, GameObject obj)
    {
        yield return new WaitForSeconds(seconds);
        obj.SetActive(false);
    }
    public void RightButtonPressed()
    {
        TimerObject.SetActive(false);
        LevelPlaying = false;
        Debug.Log("Button pressed");
        LevelCompleteScreen.SetActive(true);
        TimerController.instance.EndTimer();
        DeadCountMessage.text = "Deaths: " + DeadCount;
        // This copies the on-screen text, which stops updating once EndTimer has cleared the timer
        // flag.
        TimeMessage.text = Timer.text;
    }

    public void Update()
    {
        // GetKeyDown fires once per press, and restarts are refused after the level is finished.
        if(Input.GetKeyDown(KeyCode.R) && LevelPlaying)
        {
            GameManagerObject.GetComponent<GameManager>().Restart();
            Debug.Log("Restart");
        }
    }
    /// <summary>
    /// Performs the same death handling as a barrel collision, for callers outside this class.
    /// </summary>
    public void BarrelHit()
    {
        DeadCount++;
        DiedMessageText.text = "You died, try to avoid the obstacles";
        DiedMessage.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Wait(4, DiedMessage));
        Debug.Log("Barrel");
        player.transform.position = StartPosition;
    }
}
