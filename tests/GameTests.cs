// The BearGame scene's jobs, each through the start's commands, then the rules they rest on.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    /// <summary>
    /// Find uses First, so a name that matches no object throws rather than giving null.
    /// </summary>
    static Rigidbody2D Body(string name) => Find(name).GetComponent<Rigidbody2D>();

    /// <summary>
    /// Writes each score under the key plus its index. For example, ("recordCount", 50, 40, 30)
    /// sets recordCount0 to 50, recordCount1 to 40 and recordCount2 to 30, and leaves later slots
    /// unset.
    /// </summary>
    static void Table(string keys, params int[] scores)
    {
        for (int i = 0; i < scores.Length; i++) PlayerPrefs.SetInt(keys + i, scores[i]);
    }

    [Fact]
    public void AClickFlapsTheDragonLiftsAPauseAndDropsTheFireForAWhile()
    {
        Play();
        // The click must both end the pause and flap, so a single input does two jobs here.
        Run("press GameUI.Pause", "click");
        Assert.Equal(1, Time.timeScale);
        // The expected speed is the starting forceUp of 280 (see the reset check in
        // RestartStartsAFreshGame) applied over one PhysicsStep, compared to 3 decimals.
        Assert.Equal(280 * Rigidbody2D.PhysicsStep, Lead.rb2d.velocity.y, 3);
        Assert.Equal(3, Body("Fire1").gravityScale);
        // Fire1's gravity goes up to 3 at the flap and must be back to 0 after half a second.
        Run("wait 0.5");
        Assert.Equal(0, Body("Fire1").gravityScale);
    }

    [Fact]
    public void WithMouseYOnlyTheMouseAxisMovesTheDragon()
    {
        // The first ChangeControl press gives type 0 (see MenuTests), so two presses leave
        // ControlType at 1. The expected speed is the mouse command's y of 2 times 15 times
        // PhysicsStep.
        Run("press MenuUI.ChangeControl", "press MenuUI.ChangeControl", "press MenuUI.StartBear", "mouse 0 2", "wait 0.5");
        Assert.Equal(2 * 15 * Rigidbody2D.PhysicsStep, Lead.rb2d.velocity.y, 3);
    }

    [Fact]
    public void NoInputIsTakenOverClickBTOrWhileDead()
    {
        Play();
        // With "over on", the click lands on a UI button area, so timeScale stays 0 and the pause
        // menu stays open.
        Run("press GameUI.Pause", "over on", "click");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseMenu").activeSelf);
        // After the ground kills the lead, a click must neither unpause nor flap, so velocity
        // stays 0.
        Run("over off", "ground", "click");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Lead.rb2d.velocity.y);
    }

    [Fact]
    public void APassScoresAndRampsTheDifficulty()
    {
        Play();
        // At difficulty 0 a pass adds 1. Spawn drops from 3 by 3/200 and speed rises from 1.5 by
        // 1.5/200, both 1/200 of their own value. ForceDragon goes from 0.5 to 0.505 (1%), and
        // forceUp stays 280.
        Run("pass");
        Assert.Equal(1, Game.score);
        Assert.Equal("1", TextOf("Score"));
        Assert.Equal(3 - 3 / 200f, ColumnPool.spawn, 5);
        Assert.Equal(1.5f + 1.5f / 200, ColumnPool.speed, 5);
        Assert.Equal(-ColumnPool.speed, Game.scrollSpeed, 5);
        Assert.Equal(0.505f, Bird.ForceDragon, 5);
        Assert.Equal(280, Bird.forceUp);
    }

    [Fact]
    public void APassIsWorthOnePlusTheDifficulty()
    {
        // This relies on the menu press setting the game difficulty to 1, so one pass adds 1 + 1 =
        // 2.
        Run("press MenuUI.ChangeRecordDif 1");
        Play();
        Run("pass");
        Assert.Equal(2, Game.score);
    }

    [Fact]
    public void TheRampsChangeAtTheirThresholds()
    {
        Play();
        // Score 149 plus one pass makes 150. There the spawn step becomes 1/220, the speed step
        // 1/300 and forceUp gains 1 (200 to 201), while ForceDragon still grows 1% (1.5 to 1.515).
        Game.score = 149;
        ColumnPool.spawn = 1;
        ColumnPool.speed = 1;
        Bird.forceUp = 200;
        Bird.ForceDragon = 1.5f;
        Run("pass");
        Assert.Equal(1 - 1 / 220f, ColumnPool.spawn, 5);
        Assert.Equal(1 + 1 / 300f, ColumnPool.speed, 5);
        Assert.Equal(201, Bird.forceUp, 3);
        Assert.Equal(1.515f, Bird.ForceDragon, 5);
        // Score 59 plus one pass makes 60. A spawn of 0.7 and a ForceDragon of 2 are left as they
        // are, and forceUp is not raised, but speed still grows by a factor of 1.005.
        Game.score = 59;
        ColumnPool.spawn = 0.7f;
        Bird.ForceDragon = 2;
        Run("pass");
        Assert.Equal(0.7f, ColumnPool.spawn);
        Assert.Equal((1 + 1 / 300f) * 1.005f, ColumnPool.speed, 5);
        Assert.Equal(201, Bird.forceUp, 3);
        Assert.Equal(2, Bird.ForceDragon);
    }

    [Fact]
    public void NothingIsScoredAfterGameOverOrWithNoLivesLeft()
    {
        Play();
        // Each Play ends in a Restart, so the second half starts from score 0 again with only the
        // lives forced to 0.
        Game.gameOver = true;
        Run("pass");
        Assert.Equal(0, Game.score);
        Play();
        Bird.live = 0;
        Run("pass");
        Assert.Equal(0, Game.score);
    }

    [Fact]
    public void EveryTwentyPassesADragonJoinsUpToFive()
    {
        Play();
        // The dragon joins on the 20th pass, not the 19th. That pass plays the Walker1 animation
        // and exactly one sound, "Pickup".
        Passes(19);
        Assert.False(Find("Follower1").activeSelf);
        Run("pass");
        Assert.True(Find("Follower1").activeSelf);
        Assert.True(Find("Walker1").GetComponent<Animation>().isPlaying);
        Assert.Equal(new[] { "Pickup" }, Runtime.played);
        // Starting at the cap of 5, another 20 passes, which reach score 40, must not add a sixth
        // dragon, and every entry in Lead.Dragon stays active.
        Bird.countDragon = 5;
        Passes(20);
        Assert.Equal(5, Bird.countDragon);
        Assert.All(Lead.Dragon, d => Assert.True(d.activeSelf));
    }

    [Fact]
    public void EveryFiftyPassesALifeReturnsUpToThree()
    {
        Play();
        // One hit leaves 2 lives. The 50 passes give dragons at 20 and 40 and a life at 50, which
        // makes the three "Pickup" sounds.
        Run("hit");
        Passes(50);
        Assert.Equal(3, Bird.live);
        Assert.Equal(3, Runtime.played.Count(sound => sound == "Pickup"));
        // At 3 lives, the pass to 100 adds no life and leaves plusLive at 0.
        Passes(50);
        Assert.Equal(3, Bird.live);
        Assert.Equal(0, GameControl.plusLive);
    }

    [Fact]
    public void AnObstacleTakesOneLifeOnceAndTheGroundTakesAll()
    {
        Play();
        // The second hit right after the first gets "no contact", so lives stay at 2 and only one
        // "Hit" sound plays.
        Run("hit");
        Assert.Equal("no contact", Run("hit"));
        Assert.Equal(2, Bird.live);
        Assert.Equal(new[] { "Hit" }, Runtime.played);
        // The ground takes all remaining lives at once, ends the game and plays the second "Hit".
        // Later hits answer "" and change nothing.
        Run("wait 3.05", "ground");
        Assert.Equal(0, Bird.live);
        Assert.True(Lead.isDead && Game.gameOver);
        Assert.Equal("", Run("hit"));
        Assert.Equal(0, Bird.live);
        Assert.Equal(new[] { "Hit", "Hit" }, Runtime.played);
        // The dead lead is still present 2.9 s after the ground and gone by 3.1 s.
        Run("wait 2.9");
        Assert.NotNull(Lead);
        Run("wait 0.2");
        Assert.Null(Lead);
    }

    [Fact]
    public void AFollowerThatIsHitActsForTheWholeFlock()
    {
        Play();
        // A countDragon of 2 makes Follower1 fly; the 0.017 s wait lets it join before it is hit.
        Bird.countDragon = 2;
        Run("wait 0.017", "hit 1");
        Assert.Equal(2, Bird.live);
        Run("wait 3.05", "ground 1");
        Assert.True(Lead.isDead && Game.gameOver);
        // Once the flock is dead, the follower's collider stops being a trigger.
        Assert.False(Find("Follower1").GetComponent<PolygonCollider2D>().isTrigger);
        Assert.Equal("", Run("hit 1"));
        Assert.Equal(0, Bird.live);
    }

    [Fact]
    public void ALostLifeIconFlashesForTwoSecondsThenHides()
    {
        Play();
        // Going from 3 to 2 lives flashes Life3. It is still shown at 1.9 s and hidden by 2.1 s,
        // while Life2 stays.
        Run("hit");
        Assert.True(Find("Life3").GetComponent<Animation>().isPlaying);
        Run("wait 1.9");
        Assert.True(Find("Life3").activeSelf);
        Run("wait 0.2");
        Assert.False(Find("Life3").activeSelf);
        Assert.True(Find("Life2").activeSelf);
    }

    [Fact]
    public void ColumnsComeInEverySpawnSecondsAndScrollUntilGameOver()
    {
        Play();
        // With spawn starting at 3, the first column appears by 3.05 s, with x in 9.5 to 10, y in
        // -1 to 3.5 and moving left at speed.
        Run("wait 3.05");
        Vector3 at = Find("Column1").transform.position;
        Assert.InRange(at.x, 9.5f, 10f);
        Assert.InRange(at.y, -1f, 3.5f);
        Assert.Equal(-ColumnPool.speed, Body("Column1").velocity.x, 4);
        // NoAdvert ends the game (it brings up the end screen in the record tests). After it,
        // Column1 stops, and Column2 is expected beyond -15 on x.
        Run("press GameControl.NoAdvert", "wait 3.1");
        Assert.Equal(0, Body("Column1").velocity.x);
        Assert.True(Find("Column2").transform.position.x < -15);
    }

    [Fact]
    public void AColumnComesBackWholeAndMovingColumnsKeepTheirBoundsAndZone()
    {
        Play();
        // Whatever the hit did, Column1 must come back after 3.05 s with every child collider
        // enabled.
        Run("hit", "wait 3.05");
        Assert.All(Find("Column1").GetComponentsInChildren<Collider2D>(), c => Assert.True(c.enabled));
        Transform moving = Find("Column2").transform;
        // Placed at the top (3.1), a moving column must head down within 0.5 s; placed at the
        // bottom (-1), it must head up.
        moving.position = new Vector3(0, 3.1f);
        Run("wait 0.5");
        Assert.True(moving.position.y < 3.1f);
        moving.position = new Vector3(0, -1);
        Run("wait 0.5");
        Assert.True(moving.position.y > -1);
        // ReloadColumnZone reads ColumnZone and moves the upper part to +3 and the lower part to
        // -3.
        PlayerPrefs.SetInt("ColumnZone", 3);
        Run("press GameControl.ReloadColumnZone");
        Assert.Equal(3, moving.GetComponent<ColumnMove>().columnUp.localPosition.y);
        Assert.Equal(-3, moving.GetComponent<ColumnMove>().columnDown.localPosition.y);
    }

    [Fact]
    public void AGroundTileThatLeavesOnTheLeftComesBackOnTheRight()
    {
        Play();
        // Just past -20, one frame later the tile must sit between 19.9 and 20. That is a jump of
        // about 40 units, less one frame of scrolling.
        Find("Ground1").transform.position = new Vector3(-20.01f, -4.5f);
        Run("wait 0.017");
        Assert.InRange(Find("Ground1").transform.position.x, 19.9f, 20f);
    }

    [Fact]
    public void TheSoundButtonMutesTheDragonAndTheMusic()
    {
        Play();
        // Muting turns off both the lead's AudioSource and the camera's, so a hit then plays
        // nothing.
        Run("press GameUI.Sound");
        Assert.False(Lead.GetComponent<AudioSource>().enabled || Find("Main Camera").GetComponent<AudioSource>().enabled);
        Assert.True(Find("SoundOff").activeSelf && !Find("SoundOn").activeSelf);
        Run("hit");
        Assert.Empty(Runtime.played);
        Run("press GameUI.Sound");
        Assert.True(Lead.GetComponent<AudioSource>().enabled && Find("Main Camera").GetComponent<AudioSource>().enabled);
        Assert.True(Find("SoundOn").activeSelf && !Find("SoundOff").activeSelf);
    }

    [Fact]
    public void PauseAndHelpCloseOnAKeyWhichResumesAndTheHintHidesAfterThreeSeconds()
    {
        Play();
        // The wait of 5 s happens while paused, and the hint is still shown, so its 3-second timer
        // does not run during the pause.
        Run("press GameUI.Pause", "press GameUI.BtInfo", "wait 5");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseMenu").activeSelf && Find("Info").activeSelf && !Find("PauseButton").activeSelf);
        Assert.True(Find("HelpHint").activeSelf);
        // A key closes both the pause menu and help, brings back the pause button and resumes.
        // Only then does the hint hide, after 3.1 s.
        Run("key");
        Assert.False(Find("PauseMenu").activeSelf || Find("Info").activeSelf);
        Assert.True(Find("PauseButton").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run("wait 3.1");
        Assert.False(Find("HelpHint").activeSelf);
    }

    [Fact]
    public void AScoreThatBeatsASlotIsEnteredAtItsPlace()
    {
        // 45 beats slot 1 (40), so it goes in at index 1 and pushes 40 and 30 down to indices 2
        // and 3. The table shows slots counted from 1, so index 1 appears as Name2.
        Table("recordCount", 50, 40, 30);
        Play();
        Game.score = 45;
        Run("press GameControl.NoAdvert");
        Assert.True(Find("NewRecord").activeSelf);
        Assert.Equal("45", TextOf("EndScore"));
        Run("type Ann", "press GameUI.SavePlayerRecord");
        Assert.Equal("Ann", PlayerPrefs.GetString("recordName1"));
        Assert.Equal(new[] { 50, 45, 40, 30 }, Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("recordCount" + i)));
        Assert.True(Find("RecordTable").activeSelf);
        Assert.Equal("Ann", TextOf("Name2"));
        // The hard table was never filled, so its first row shows 0.
        Run("press GameUI.ChangeRecordDif 1");
        Assert.Equal("0", TextOf("Points1"));
    }

    [Fact]
    public void ATieGoesBelowZeroNeverQualifiesAndEachDifficultyHasItsOwnTable()
    {
        // A score of 40 ties slot 1 and is entered below it, at index 2. That moves 30 to index 3
        // and leaves the normal table's names empty.
        Table("recordCountHard", 50, 40, 30);
        Run("press MenuUI.ChangeRecordDif 1");
        Play();
        Game.score = 40;
        Run("press GameControl.NoAdvert", "type Bo", "press GameUI.SavePlayerRecord");
        Assert.Equal("Bo", PlayerPrefs.GetString("recordNameHard2"));
        Assert.Equal(30, PlayerPrefs.GetInt("recordCountHard3"));
        Assert.Equal("", PlayerPrefs.GetString("recordName2"));
        // After Restart the score is 0, which gives no new-record entry, so only the table is
        // shown.
        Run("press GameUI.ChangeRecordDif 0", "press GameUI.Restart", "press GameControl.NoAdvert");
        Assert.False(Find("NewRecord").activeSelf);
        Assert.True(Find("RecordTable").activeSelf);
    }

    [Fact]
    public void RestartStartsAFreshGameAndExitQuits()
    {
        Play();
        GameControl first = Game;
        // After 20 passes Follower1 flies, so Restart must also hide it and reset every static
        // value to its start.
        Passes(20);
        Run("hit", "press GameUI.Restart");
        Assert.NotSame(first, Game);
        Assert.Equal(0, Game.score);
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal((3, 1, 0, 0), (Bird.live, Bird.countDragon, Bird.scoreDragon, GameControl.plusLive));
        Assert.Equal((1.5f, 3f, 0.5f, 280f), (ColumnPool.speed, ColumnPool.spawn, Bird.ForceDragon, Bird.forceUp));
        Assert.False(Find("Follower1").activeSelf);
        Run("press GameUI.Exit");
        Assert.True(Runtime.quit);
    }

    [Fact]
    public void DecorationsChangeAfterThirtyFiveSeconds()
    {
        Play();
        // Nothing changes at 34.9 s. By 35.1 s the star's color and the moon's rotation must both
        // have changed.
        Run("wait 34.9");
        Assert.Equal(Color.white, Find("Star").GetComponent<SpriteRenderer>().color);
        Assert.Equal(0, Find("Moon").transform.eulerAngles.z);
        Run("wait 0.2");
        Assert.NotEqual(Color.white, Find("Star").GetComponent<SpriteRenderer>().color);
        Assert.True(Find("Moon").transform.eulerAngles.z > 0);
    }

    [Fact]
    public void TheHintShowsTheEntryOfTheSystemLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // The current UI culture is changed for the whole process, so the finally block restores
        // it for the other tests. Tests do not run in parallel here.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        try
        {
            Play();
            // Under de-DE, the hint's text must equal entry 9 of its Language component's LG.
            Assert.Equal(Find("HelpHint").GetComponent<Language>().LG[9], TextOf("HelpHint"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
