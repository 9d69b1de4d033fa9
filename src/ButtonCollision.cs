/*
 * Makes a trigger area act as a finish button, a box spawner or both, chosen by two inspector
 * flags. While the player stays in a finish button it calls the player's level-complete handler.
 * When the player enters a spawner it creates a named box at SpawnerVector and shows a message
 * that a coroutine hides four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ButtonCollision : MonoBehaviour
{
    int CloneID = 0;
    [SerializeField] GameObject Box;
    [SerializeField] bool BoxSpawner;
    [SerializeField] bool FinishButton;
    [SerializeField] GameObject MessageObject;
    [SerializeField] TextMeshProUGUI MessageText;
    public Vector3 SpawnerVector;
    private void Awake()
    {
        MessageObject.SetActive(false);
    }
    void OnTriggerStay2D(Collider2D collisionStay)
    {
        if (collisionStay.gameObject.CompareTag("Player") && FinishButton)
        {
            // Trigger-stay fires on each physics step the player remains inside, so
            // RightButtonPressed runs repeatedly rather than once.
            collisionStay.GetComponent<PlayerCollision>().RightButtonPressed();
        }
        Debug.Log(Input.GetButton("UseButton"));
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && BoxSpawner)
        {
            SpawnBox();
            MessageText.text = "BoxSpawned";
            MessageObject.SetActive(true);
            StartCoroutine(Wait(4, MessageObject));
        }
    }
    public void SpawnBox()
    {
        string CloneName = "BoxClone ";
        GameObject NewBox = Instantiate(Box, SpawnerVector, transform.rotation);
        NewBox.name = CloneName + CloneID;
        CloneID = CloneID + 1;
    }
    /// <summary>
    /// Hides the message after the given seconds of scaled time.
    /// </summary>
    static IEnumerator Wait(int seconds, GameObject obj)
    {
        yield return new WaitForSeconds(seconds);
        obj.SetActive(false);
    }
}
