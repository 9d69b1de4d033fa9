/*
 * Stores and shows a high-score list for each scene. Entries are kept as JSON in PlayerPrefs under
 * a key ending in the scene's build index. AddHighscoreEntry appends and saves. Awake loads the
 * list, sorts it ascending by score (a time in milliseconds, so lower ranks higher) and clones a
 * hidden row template once per entry. Rows are built only in Awake, so entries added later appear
 * only after the scene reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using CodeMonkey.Utils;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HighScoreTable : MonoBehaviour
{
    private Transform entryContainer;
    private Transform entryTemplate;
    public GameObject Highscorescreen;
    private int SceneID;
    private List<HighScoreEntry> highScoreEntryList;

    /// <summary>
    /// JsonUtility serializes an object's fields rather than a bare list, so the list is wrapped in
    /// this class.
    /// </summary>
    private class Highscores
    {
        public List<HighScoreEntry> highScoreEntryList = new List<HighScoreEntry>();
    }

    [System.Serializable]
    private class HighScoreEntry
    {
        public int score;
        public string name;
    }

    private List<Transform> highScoreEntryTransformList;
    private void Awake()
    {
        SceneID = SceneManager.GetActiveScene().buildIndex;

        entryContainer = transform.Find("HighScoreEntryContainer");
        entryTemplate = entryContainer.Find("HighScoreEntryTemplate");

        entryTemplate.gameObject.SetActive(false);

        // The key includes the scene build index, so each level keeps a separate table.
        string jsonstring = PlayerPrefs.GetString("highscoreTable" + SceneID);
        if (jsonstring == null)
        {
            jsonstring = "";
        }
        Highscores highscores = JsonUtility.FromJson<Highscores>(jsonstring);
        
            if (highscores != null)
            {

            // Exchange sort: for each position i, any later entry with a smaller score is swapped
            // in, so the list ends ascending; equal scores are not swapped. Scores 5000, 3000,
            // 4000 become 3000, 5000, 4000 after i=0, then 3000, 4000, 5000 after i=1.
            for (int i = 0; i < highscores.highScoreEntryList.Count; i++)
            {
                for (int j = i + 1; j < highscores.highScoreEntryList.Count; j++)
                {
                    if (highscores.highScoreEntryList[j].score < highscores.highScoreEntryList[i].score)
                    {
                        HighScoreEntry tmp = highscores.highScoreEntryList[i];
                        highscores.highScoreEntryList[i] = highscores.highScoreEntryList[j];
                        highscores.highScoreEntryList[j] = tmp;
                    }
                }
            }

            highScoreEntryTransformList = new List<Transform>();
            foreach (HighScoreEntry highScoreEntry in highscores.highScoreEntryList)
            {
                CreatHighScoreEntryTransform(highScoreEntry, entryContainer, highScoreEntryTransformList);
            }
        }
    }

    private void CreatHighScoreEntryTransform(HighScoreEntry highScoreEntry, Transform container, List<Transform> transformList)
    {
        // Rows sit 60 units apart: with n rows already placed, the new row goes to y = -60n - 100,
        // so the third row (n=2) lands at -220.
        float templateHeight = 60f;

        Transform entryTransform = Instantiate(entryTemplate, container);
        RectTransform entryRectTransform = entryTransform.GetComponent<RectTransform>();
        entryRectTransform.anchoredPosition = new Vector2(-100, -templateHeight * transformList.Count - 100);
        entryTransform.gameObject.SetActive(true);

        // Rank is derived from the number of rows already created, so rows must be created in
        // sorted order. The default branch covers ranks 4 and above, giving for example 4TH.
        int rank = transformList.Count + 1;
        string rankString;
        switch (rank)
        {

            default:
                rankString = rank + "TH"; break;
            case 1: rankString = "1ST"; break;
            case 2: rankString = "2ND"; break;
            case 3: rankString = "3RD"; break;
        }

        entryTransform.Find("Text_PositionLeaderboard").GetComponent<TMP_Text>().text = rankString;

        // The score is read as milliseconds: 65250 shows as 00:01:05.2500000.
        TimeSpan timeSpan = TimeSpan.FromMilliseconds(highScoreEntry.score);
        entryTransform.Find("Text_Time").GetComponent<TMP_Text>().text = timeSpan.ToString();

        string name = highScoreEntry.name;
        entryTransform.Find("Text_Name").GetComponent<TMP_Text>().text = name;

        // The background shows on odd ranks only, which stripes the rows.
        entryTransform.Find("Image_Background").gameObject.SetActive((rank % 2) == 1);

        if (rank == 1)
        {
            entryTransform.Find("Text_PositionLeaderboard").GetComponent<TMP_Text>().color = Color.green;
            entryTransform.Find("Text_Time").GetComponent<TMP_Text>().color = Color.green;
            entryTransform.Find("Text_Name").GetComponent<TMP_Text>().color = Color.green;

        }

        // Ranks 1 to 3 tint the trophy from a hex color string; every other rank hides it.
        switch (rank)
        {
            default:
                entryTransform.Find("Image_Trophy").gameObject.SetActive(false);
                    break;
            case 1:
                entryTransform.Find("Image_Trophy").GetComponent<Image>().color = UtilsClass.GetColorFromString("E5C413");
                break;
            case 2:
                entryTransform.Find("Image_Trophy").GetComponent<Image>().color = UtilsClass.GetColorFromString("BABABA");
                break;
            case 3:
                entryTransform.Find("Image_Trophy").GetComponent<Image>().color = UtilsClass.GetColorFromString("C37C1E");
                break;
        }
        // Adding the row last keeps transformList.Count equal to the rows placed, which the next
        // call uses for position and rank.
        transformList.Add(entryTransform);
    }

    public void AddHighscoreEntry(int score, string name)
    {
        HighScoreEntry highScoreEntry = new HighScoreEntry { score = score, name = name};
        string jsonstring = PlayerPrefs.GetString("highscoreTable" + SceneID);
        Highscores highscores = JsonUtility.FromJson<Highscores>(jsonstring);

        if (highscores == null)
        {
            highscores = new Highscores();
        }

        // The entry is appended unsorted; order is set only when Awake sorts the list on load.
        highscores.highScoreEntryList.Add(highScoreEntry);

        string json = JsonUtility.ToJson(highscores);
        PlayerPrefs.SetString("highscoreTable" + SceneID, json);
        PlayerPrefs.Save();
    }
    public void ClearHighScore()
    {
        // DeleteAll wipes every PlayerPrefs key, including the tables for other scenes.
        PlayerPrefs.DeleteAll();
    }
    private void Update()
    {
        // GetKey repeats on every frame F9 is held, and rows already on screen are not removed.
        if (Input.GetKey(KeyCode.F9))
        {
            ClearHighScore();
        }
    }

    /// <summary>
    /// Flips Highscorescreen between shown and hidden.
    /// </summary>
    public void ShowHighscores()
    {
        if (Highscorescreen.activeSelf)
        {
            Highscorescreen.SetActive(false);
            Debug.Log(Highscorescreen);
            Debug.Log("Highscorescreen = false");
        }
        else
        {
            if (!Highscorescreen.activeSelf)
            {
                Highscorescreen.SetActive(true);
                Debug.Log(Highscorescreen);
                Debug.Log("Highscorescreen = true");
            }
        }
    }
}
