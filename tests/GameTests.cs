/*
 * Plays the game through the PlayTest helpers, one test per feature: each Play call sends text
 * commands (click, press, release, type, frames) to the example's Program.Run, and the asserts
 * then read scene objects by name: whether they are active, where they are, their text, the
 * player's Rigidbody2D, Time.timeScale, PlayerPrefs and Host.QuitCalled. Every test starts on the
 * main menu set up by PlayTest's constructor, with no keys held and nothing saved. The expected
 * numbers treat one frame as 0.02 seconds, as the nail and jump formulas show.
 */
using CodeMonkey;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test for each part of the game, played the way a player goes.
public class GameTests : PlayTest
{
    [Fact]
    public void MainMenuSwitchesPanelsAndExits()
    {
        Assert.True(Shown("MainMenuScreen") && !Shown("LevelScreen"));
        Play("click MainMenu Settings");
        Assert.True(Shown("SettingsScreen") && !Shown("MainMenuScreen"));
        Play("click MainMenu LevelSelect");
        Assert.True(Shown("LevelScreen") && Shown("MenuButton"));
        Play("click MainMenu ReturnToMenu");
        Assert.True(Shown("MainMenuScreen") && !Shown("SettingsScreen") && !Shown("LevelScreen") && !Shown("MenuButton"));
        Play("click MainMenu ReturnToGameModeScreen");
        Assert.True(Shown("MenuButton") && !Shown("MainMenuScreen"));
        Play("click MainMenu Exit");
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void LevelSelectLoadsEachLevel()
    {
        // Each pass goes back to the main menu at the end, so the next pass starts from the same
        // screen; a level's number is also its build index.
        for (int level = 1; level <= 11; level++)
        {
            Play("click MainMenu LevelSelect; click MainMenu Level" + level + "; frames 1");
            Assert.Equal(level, SceneManager.GetActiveScene().buildIndex);
            Play("click GameManager MainMenu; frames 1");
        }
    }

    [Fact]
    public void ArrowsRunAndSpaceJumps()
    {
        Play("click MainMenu Level1; frames 1; press RightArrow; frames 11");
        Assert.Equal(1.6f, Position("Player").x, 3);
        Assert.NotEqual(0f, Obj("Wheel1").transform.rotation.eulerAngles.z);
        Play("release RightArrow; press LeftArrow; frames 1; release LeftArrow");
        // One frame of LeftArrow is enough to flip the player's x scale to -1, turning the sprite
        // to face left.
        Assert.Equal(-1f, Obj("Player").transform.localScale.x);

        Rigidbody2D body = Obj("Player").GetComponent<Rigidbody2D>();
        Play("press Space; frames 5");
        float rising = body.velocity.y;
        Play("release Space; frames 1");
        // One frame of gravity at scale 2 comes off before the 0.7 cut: a rising speed of 10 gives
        // (10 - 0.3924) × 0.7 ≈ 6.725.
        Assert.Equal((rising - 9.81f * 2f * 0.02f) * 0.7f, body.velocity.y, 3);
        Play("frames 30");
        // Thirty frames later the player is falling, and gravity scale has gone up from the 2 used
        // while rising to 4.
        Assert.True(body.velocity.y < 0f && body.gravityScale == 4f);
    }

    [Fact]
    public void MobileButtonsMoveAndJump()
    {
        Play("click MainMenu Level1; frames 1; click Player MobileToggle; frames 1");
        Assert.True(Shown("MobileButtons"));
        Play("click Player PointerDownRight; frames 11; click Player PointerUpRight; frames 1");
        Assert.Equal(1.76f, Position("Player").x, 3);
        Play("click Player PointerDownLeft; frames 5; click Player PointerUpLeft");
        Assert.True(Position("Player").x < 1.76f);
        Rigidbody2D body = Obj("Player").GetComponent<Rigidbody2D>();
        Play("click Player JumpButtonDown");
        // The jump button sets vertical speed to exactly 14 without running a frame, and releasing
        // it cuts that to 70%, or 9.8.
        Assert.Equal(14f, body.velocity.y);
        Play("click Player JumpButtonUp");
        Assert.Equal(14f * 0.7f, body.velocity.y, 3);
    }

    [Fact]
    public void PauseMenu()
    {
        Play("click MainMenu Level1; frames 1; press P; frames 1; release P");
        Assert.True(Time.timeScale == 0f && Shown("PauseScreen") && Shown("ExitButton"));
        string frozen = Text("TimeCounter");
        Play("frames 20; click GameManager Settings");
        // The timer text does not change over 20 frames while timeScale is 0.
        Assert.Equal(frozen, Text("TimeCounter"));
        Assert.True(Shown("SettingsScreen") && Shown("BackButton") && !Shown("PauseScreen"));
        Play("click GameManager ReturnToPauseScreen");
        Assert.True(Shown("PauseScreen") && !Shown("SettingsScreen") && !Shown("BackButton"));
        // Escape resumes the game, setting timeScale back to 1, and F1 then opens the high-score
        // table.
        Play("press Escape; frames 1; release Escape; press F1; frames 1");
        Assert.True(Time.timeScale == 1f && !Shown("PauseScreen") && Shown("HighScoreTable"));

        GameObject player = Obj("Player");
        Play("click GameManager Restart; frames 1; click GameManager ExitGame");
        // After Restart the old player reads as null because it was destroyed, and a new Player
        // exists in the reloaded scene.
        Assert.True(player == null && Obj("Player") != null && Host.QuitCalled);
        Host.QuitCalled = false;
        Play("click GameManager MainMenu; frames 1");
        // The MainMenu button loads build index 0.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DeathsPutThePlayerBackAtTheStart()
    {
        Play("click MainMenu Level1; frames 1; press RightArrow; frames 50; release RightArrow");
        Assert.Equal("You died, try to avoid the obstacles", Text("DiedMessage"));
        // A death on an obstacle puts the player back near the start (x below 2), and the message
        // hides again within 200 frames.
        Assert.True(Shown("DiedMessage") && Position("Player").x < 2f);
        Play("frames 200");
        Assert.False(Shown("DiedMessage"));

        GameObject player = Obj("Player");
        Play("press R; frames 1; release R; frames 1; press LeftArrow; frames 100; release LeftArrow");
        // Restart destroys the player it held, so this reference reads as null; running left for
        // 100 frames then goes off the map.
        Assert.True(player == null);
        Assert.Equal("You died, don't go off the map", Text("DiedMessage"));

        // A barrel falling on the player kills; once landed it only blocks the way.
        Play("press R; frames 1; release R; frames 1; press LeftArrow; frames 25; release LeftArrow; frames 250");
        Assert.Equal("You died, try to avoid the obstacles", Text("DiedMessage"));
        // The player is put back exactly at x 0.
        Assert.Equal(0f, Position("Player").x);
        Play("frames 200; press LeftArrow; frames 40; release LeftArrow");
        Assert.False(Shown("DiedMessage"));
        // Once the barrel has landed, walking left stops at x -3 against it with no death.
        Assert.Equal(-3f, Position("Player").x, 3);
    }

    [Fact]
    public void BarrelsFallAndStopOnGroundOrBarrels()
    {
        Play("click MainMenu Level1; frames 160");
        Barrel first = Obj("BarrelClone 11").GetComponent<Barrel>();
        Assert.True(first.IsMoving);
        // After 160 frames the first barrel has spawned at x -4 and is still falling.
        Assert.Equal(-4f, first.transform.position.x);
        Play("frames 300");
        Barrel second = Obj("BarrelClone 12").GetComponent<Barrel>();
        Assert.False(first.IsMoving || second.IsMoving);
        // The first barrel rests on the ground at y 0.5, and the second lands on top of it at 1.5,
        // one unit higher.
        Assert.Equal(0.5f, first.transform.position.y, 3);
        Assert.Equal(1.5f, second.transform.position.y, 3);
    }

    [Fact]
    public void NailsFlyUntilTheyHitSomething()
    {
        Play("click MainMenu Level1; frames 155");
        float start = Position("NailClone 11").x;
        Assert.InRange(start, 27.7f, 28f);
        Play("frames 10");
        // The nail flies left at 3 units a second: 10 frames × 0.02 s × 3 = 0.6 units. Within 330
        // more frames it hits something and is removed.
        Assert.Equal(start - 3f * 0.02f * 10, Position("NailClone 11").x, 3);
        Play("frames 330");
        Assert.Null(Obj("NailClone 11"));
    }

    [Fact]
    public void MovingBeamGoesBackAndForth()
    {
        Play("click MainMenu Level1; frames 51");
        // From 22 to 18 in 100 frames is 4 units in 2 s; being back at 20 fifty frames later shows
        // the beam has turned round.
        Assert.Equal(22f, Position("MovingBeam").x, 0.1f);
        Play("frames 100");
        Assert.Equal(18f, Position("MovingBeam").x, 0.1f);
        Play("frames 50");
        Assert.Equal(20f, Position("MovingBeam").x, 0.1f);
    }

    [Fact]
    public void BoxButtonAndBoxSpawnerDropBoxes()
    {
        Play("click MainMenu Level1; frames 1; click BoxSpawner SpawnBox");
        // SpawnBox places BoxClone 0 at (-2, 6); the cast to Vector2 drops z before comparing.
        Assert.Equal(new Vector2(-2f, 6f), (Vector2)Position("BoxClone 0"));
        Play("press RightArrow; frames 16; release RightArrow; frames 1");
        Assert.True(Shown("BoxMessage") && Text("BoxMessage") == "BoxSpawned");
        // Walking 16 frames right reaches the box button, which shows "BoxSpawned" and leaves
        // BoxClone 0 at x 12. The message hides within 200 frames.
        Assert.Contains(Host.Objects, obj => obj.name == "BoxClone 0" && obj.transform.position.x == 12f);
        Play("frames 200");
        Assert.False(Shown("BoxMessage"));
    }

    [Fact]
    public void FinishStopsTheTimerAndShowsTheResult()
    {
        Play("click MainMenu Level1; frames 51");
        // 51 frames of 0.02 s is 1.02 s, which prints as 00 : 01 . 02.
        Assert.Matches(@"^Time: 00 : 01 \. 0\d$", Text("TimeCounter"));
        RunToFinish();
        Assert.True(!Shown("TimeCounter") && Shown("LevelComplete"));
        Assert.Equal("Deaths: 0", Text("DeadCountMessage"));
        string time = Text("TimeMessage");
        Assert.Matches(@"^Time: 00 : 0\d \. \d\d$", time);
        Play("frames 50");
        // Fifty frames after the finish, the counter still matches the saved time, which shows the
        // timer stopped.
        Assert.Equal(time, Text("TimeCounter"));
    }

    [Fact]
    public void HighScoresAreSavedListedShownAndCleared()
    {
        Play("click MainMenu Level1; frames 1");
        RunToFinish();
        // Submitting a name hides the input field and the submit button. The row appears only
        // after Restart rebuilds the table.
        Play("type NameText Alice; click TimerController newhighscore");
        Assert.False(Shown("NameInput") || Shown("SubmitButton"));
        Play("click GameManager Restart; frames 1");
        Assert.Equal("1ST Alice", Text(Row(0, "Text_PositionLeaderboard")) + " " + Text(Row(0, "Text_Name")));
        Play("click HighScoreTable ShowHighscores; press F9; frames 1; release F9");
        // F9 clears the saved table, so the "highscoreTable1" key reads as an empty string.
        Assert.True(Shown("HighScoreTable") && PlayerPrefs.GetString("highscoreTable1") == "");
        Play("click HighScoreTable ShowHighscores");
        // A second ShowHighscores hides the table again.
        Assert.False(Shown("HighScoreTable"));
    }

    [Fact]
    public void AssetsLoadOnceFromResources()
    {
        Assets assets = Assets.i;
        Assert.True(assets.name == "CodeMonkeyAssets(Clone)" && assets.s_White != null);
        // A second read of Assets.i gives the same instance as the first, so the resource is
        // loaded once.
        Assert.Same(assets, Assets.i);
    }
}
