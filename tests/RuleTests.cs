/*
 * Checks one game rule per test. Each test starts inside level 1: PlayTest sets up the main menu,
 * then this constructor clicks Level1 and runs a frame.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the game rests on, each from the start of level 1.
public class RuleTests : PlayTest
{
    public RuleTests()
    {
        Play("click MainMenu Level1; frames 1");
    }

    [Fact]
    public void TableIsEmptyUntilSavedThenRanksFastestFirstWithTrophyColours()
    {
        Assert.DoesNotContain(Host.Objects, obj => obj.name == "HighScoreEntryTemplate(Clone)");
        foreach (int score in new[] { 4000, 1000, 3000, 2000, 5000 })
        {
            Obj("HighScoreTable").GetComponent<HighScoreTable>().AddHighscoreEntry(score, "N" + score);
        }
        // Entries added straight to the table show only after Restart reloads the scene. The
        // scores go in unsorted, and N1000 is expected first, so the lowest time ranks highest.
        Play("click GameManager Restart; frames 1");
        string[] ranks = { "1ST", "2ND", "3RD", "4TH", "5TH" };
        // Red channels of the first three trophies, each a hex byte divided by 255. Rows 3 and 4
        // keep red at 1 and have their trophy hidden.
        float[] trophyRed = { 0xE5 / 255f, 0xBA / 255f, 0xC3 / 255f };
        for (int row = 0; row < ranks.Length; row++)
        {
            Assert.Equal(ranks[row], Text(Row(row, "Text_PositionLeaderboard")));
            Assert.Equal("N" + (row + 1) * 1000, Text(Row(row, "Text_Name")));
            Assert.Equal(row == 0 ? Color.green : Color.white, Row(row, "Text_Time").GetComponent<TMP_Text>().color);
            // The background image is shown on even rows only, so rows alternate.
            Assert.Equal(row % 2 == 0, Row(row, "Image_Background").activeSelf);
            GameObject trophy = Row(row, "Image_Trophy");
            Assert.Equal(row < 3, trophy.activeSelf);
            Assert.Equal(row < 3 ? trophyRed[row] : 1f, trophy.GetComponent<Image>().color.r);
        }
    }

    [Fact]
    public void JumpInTheAirDoesNothing()
    {
        Play("press Space; frames 30; release Space; frames 1; press Space; frames 1");
        // A jump from the ground gives a speed of 14, so a speed below 5 shows that the second
        // press in the air did nothing.
        Assert.True(Obj("Player").GetComponent<Rigidbody2D>().velocity.y < 5f);
    }

    [Fact]
    public void TouchButtonsDoNothingWhileMobileModeIsOff()
    {
        Play("click Player PointerDownRight; click Player JumpButtonDown; frames 10");
        // With mobile mode off, touch input is ignored and the player stays at its spawn point (0,
        // 0.5).
        Assert.Equal(new Vector2(0f, 0.5f), (Vector2)Position("Player"));
        Assert.False(Shown("MobileButtons"));
    }

    [Fact]
    public void RestartIsBlockedAfterTheFinish()
    {
        RunToFinish();
        GameObject player = Obj("Player");
        // The same player object survives R, so no restart happened.
        Play("press R; frames 2; release R");
        Assert.True(player != null);
    }

    [Fact]
    public void HighScoreKeyTogglesAtMostOnceInACooldown()
    {
        Play("press F1; frames 1");
        Assert.True(Shown("HighScoreTable"));
        Play("frames 10");
        Assert.True(Shown("HighScoreTable"));
        Play("frames 10");
        // The key is held the whole time: it shows the table after 1 frame, has not toggled back
        // by frame 11, and has toggled it off by frame 21.
        Assert.False(Shown("HighScoreTable"));
    }

    [Fact]
    public void BarrelNamesCarryTheSpawnerAndTheOldestGo()
    {
        Play(string.Join("; ", Enumerable.Repeat("frames 155", 11)));
        string[] names = Host.Objects.Select(obj => obj.name).Where(name => name.StartsWith("BarrelClone ")).ToArray();
        // After 11 × 155 = 1705 frames only nine barrels remain, "BarrelClone 13" up to
        // "BarrelClone 111" in the order they were made, so barrels 11 and 12 are gone.
        Assert.Equal(Enumerable.Range(3, 9).Select(id => "BarrelClone 1" + id), names);
    }

    [Fact]
    public void NailsShootingRightFlyRight()
    {
        Host.LoadScene(1);
        // Reloading scene 1 here lets the shooter be switched to fire right before its first nail
        // appears; after 10 frames the nail is 0.6 units further right.
        Obj("NailShooter").GetComponent<NailShooter>().ShootingLeft = false;
        Play("frames 160");
        float start = Position("NailClone 11").x;
        Play("frames 10");
        Assert.Equal(start + 3f * 0.02f * 10, Position("NailClone 11").x, 3);
    }
}
