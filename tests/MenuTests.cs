/*
 * Plays the menu with the same typed commands the start takes, then checks prefs, sprite tints,
 * printed lines and the engine's error count. Launch writes saved values after Play.Launch has
 * loaded scene 0 but before any frame runs. Find returns the last object of a name in
 * Engine.Live(), and Colour reads that object's tint. Tappable keeps only the final "tappable:"
 * line, which reflects the latest "show". Most tests end by asserting that no engine error was
 * logged, so an exception inside any menu script fails them even when the visible checks pass.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The jobs of scene 0 and the menu (scene 1), played through the start's set-ups and commands.</summary>
public class MenuTests
{
    /// <summary>A new launch whose saved progress holds these values (set before the first frame reads them).</summary>
    static void Launch(params (string key, int value)[] saved)
    {
        Play.Launch();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Last rather than First because a name can match several live objects. Last throws when
    /// nothing matches, so a missing object fails the test at this call.
    /// </summary>
    static GameObject Find(string name) => Engine.Live().Last(o => o.name == name);
    /// <summary>
    /// The menu marks the chosen and unchosen words with these tints, white for the chosen one and
    /// grey for the other, as the difficulty test checks.
    /// </summary>
    static Color Colour(string name) => Find(name).GetComponent<SpriteRenderer>().color;
    /// <summary>
    /// One Do call can print several listings. Taking the last "tappable:" line judges the state
    /// after the final command.
    /// </summary>
    static string Tappable(string output) => output.Split('\n').Last(l => l.Contains("tappable:"));

    [Fact]
    public void LaunchSeedsAFreshPlayerAndOpensTheMenu()
    {
        Play.Launch();
        // A few frames let scene 0 hand over to scene 1 before "prefs" prints every key.
        string shown = Play.Do("wait 0.02", "prefs");
        Assert.Contains("Scene 1 loaded", shown);
        // A fresh player has each of these keys written as 0. Only the two free-squid counters
        // start non-zero (10 and 20).
        foreach (string key in new[] { "Gem", "Skilled", "Beginner", "BeginnerCo", "Character", "CharacterII", "FreeSquidCode", "FreeSquidCodeII", "Skilledd", "DashInOneGo" })
            Assert.Contains(key + " = 0", shown);
        Assert.Contains("FreeSquid = 10", shown);
        Assert.Contains("FreeSquidDistant = 20", shown);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void SplashOnceThenQuitPromptRateAboutAndQuit()
    {
        Launch(("Appeared", 2));
        // Four seconds in, Rate cannot be tapped yet. Half a second later it can, so the button
        // appears between 4 and 4.5 s.
        Assert.Contains("nothing tagged Rate", Play.Do("wait 4", "tap Rate"));
        Assert.Contains("tap Rate: hit", Play.Do("wait 0.5", "tap Rate"));
        Assert.Contains("Support text: Support us", Play.Do("wait 0.3", "show"));
        // BigGap closes the support panel. About then shows the credits, which the next show lists
        // and a second BigGap tap removes.
        Assert.DoesNotContain("Support text", Play.Do("tap BigGap", "tap About", "wait 2", "show"));
        Assert.Contains("Credits: Credits", Play.Do("show"));
        Assert.DoesNotContain("Credits", Play.Do("tap BigGap", "show"));
        // A menu loaded again skips the splash: its buttons are there after one frame.
        Play.Do("tap Market", "tap MainMenu", "wait 0.02");
        // The splash logo object must be absent, not merely hidden.
        Assert.Null(Engine.Live().FirstOrDefault(o => o.name == "Splash logo"));
        // Escape raises the quit prompt after half a second. In that prompt Magnet dismisses it,
        // and ExtraHealth quits, which the engine records in Engine.quit.
        Assert.Contains("Quit prompt: Quit?", Play.Do("tap Rate", "key Escape", "wait 0.5", "show"));
        Assert.DoesNotContain("Quit prompt", Play.Do("tap Magnet", "show"));
        Assert.Contains("Application.Quit", Play.Do("key Escape", "wait 0.5", "tap ExtraHealth"));
        Assert.True(Engine.quit);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void DifficultyChoicesRepaintTheWordsOnceTheGuardHasPassed()
    {
        Launch(("Appeared", 2), ("Tutorial", 1));
        // With Tutorial 1 saved, Hard writes 3. Later Easy writes 1 and TutorialDone writes 2.
        Play.Do("wait 1", "tap Hard");
        Assert.Equal(3, Play.Pref("Tutorial"));
        Assert.Equal((Color.white, Color.grey), (Colour("Hard"), Colour("Easy")));
        // This Easy tap comes less than 0.2 s after the Hard tap, so the guard drops it and
        // Tutorial stays 3.
        Play.Do("tap Easy");
        Assert.Equal(3, Play.Pref("Tutorial"));
        // Preloader, kept across scenes, clears the 0.2 s guard.
        Play.Do("wait 0.3", "tap Easy");
        Assert.Equal(1, Play.Pref("Tutorial"));
        // The chosen word turns white and the other turns grey.
        Assert.Equal((Color.grey, Color.white), (Colour("Hard"), Colour("Easy")));
        Play.Do("wait 0.3", "tap TutorialDone");
        Assert.Equal(2, Play.Pref("Tutorial"));
        // TutorialDone whitens the "Tutorial" word and greys Easy.
        Assert.Equal((Color.white, Color.grey), (Colour("Tutorial"), Colour("Easy")));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void SettingsToggleMusicSoundTrackAndSideBar()
    {
        Launch(("Appeared", 2));
        // Each settings tap flips one flag. SoundEffects clears Retry.soundEffects and silences
        // the click. BgMusic sets Preloader.bgMusic and deactivates the menu music object.
        Play.Do("wait 5", "tap SoundEffects", "tap BgMusic");
        AudioSource click = Find("Click sound").GetComponent<AudioSource>();
        Assert.False(Retry.soundEffects);
        Assert.False(click.isPlaying);
        Assert.True(Preloader.bgMusic);
        Assert.False(Find("Menu music").activeSelf);
        // A second SoundEffects tap turns effects back on, and the click plays at once.
        Play.Do("tap SoundEffects");
        Assert.True(click.isPlaying);
        // Music opens the track list, and "Track 3" stores 3 in Preloader.audiooo. A Coins tap
        // then closes the list within 1.5 s.
        Assert.Contains("Track", Play.Do("tap Music", "wait 1", "tap Track 3", "show"));
        Assert.Equal(3, Preloader.audiooo);
        Assert.DoesNotContain("Track", Play.Do("tap Coins", "wait 1.5", "show"));
        // The side-bar toggle is kept in a static on Retry, which the run reads later.
        Play.Do("tap SideBar");
        Assert.True(Retry.sideBar);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void FirstRunGiftIsSavedShrinksAwayAndNeverComesBack()
    {
        // No "Appeared" is seeded here, so the first-run gift is drawn.
        Play.Launch();
        // The gift's number n is read from its panel and saved twice: as Index n and as
        // FreeSquidCode 10^(n−9). For example, gift 12 gives Index 12 and FreeSquidCode 1000.
        Match gift = Regex.Match(Play.Do("wait 1", "show"), @"Gift name: Free squid (\d+)");
        int index = int.Parse(gift.Groups[1].Value);
        Assert.Equal(index, Play.Pref("Index"));
        Assert.Equal((int)System.Math.Pow(10, index - 9), Play.Pref("FreeSquidCode"));
        Assert.DoesNotContain("Gift name", Play.Do("tap FreeGift", "wait 1", "show"));
        // Relaunching on the same data folder keeps the saved prefs, so the gift is not drawn
        // again.
        Play.Launch(Play.Data);
        Assert.DoesNotContain("Gift name", Play.Do("wait 1", "show"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void InternetWarningStaysHiddenWhenThePingAnswersAndShowsWhenItCannot()
    {
        Launch(("Appeared", 2));
        // Play.Launch points the ping at the local machine, so after six seconds the warning is
        // still hidden and InternetManager reports a connection.
        Assert.DoesNotContain("No internet", Play.Do("wait 6", "show"));
        Assert.True(Object.FindObjectOfType<InternetManager>().internetConnectBool);
        Assert.Equal(0, Engine.Errors);

        // 198.51.100.1 is a documentation address that never answers.
        var start = new ProcessStartInfo("dotnet", Path.Combine(Path.GetDirectoryName(typeof(Play).Assembly.Location), "Host.dll"))
        {
            // A separate host process gets its own environment with a ping address that never
            // answers. This process's statics and launch state stay as they are.
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PING_ADDRESS"] = "198.51.100.1";
        // A new temporary folder makes the host start as a fresh player.
        start.Environment["PERSISTENT_DATA_PATH"] = Directory.CreateTempSubdirectory("squid").FullName;
        using Process host = Process.Start(start);
        // Commands go in on standard input. Closing it ends the command list, and ReadToEnd
        // returns once the host closes its output.
        host.StandardInput.Write("wait 5.1\nshow\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        Assert.Contains("No internet: No internet connection", output);
    }

    [Fact]
    public void CharacterStoreBuysSelectsSwipesAndCloses()
    {
        Launch(("Appeared", 2), ("TotalCoins", 10000), ("Gem", 20));
        // Lock on the first locked squid opens a coin purchase prompt for Squid 1.
        Assert.Contains("Purchase Squid 1 ?", Play.Do("wait 5", "tap Character", "wait 0.1", "tap Lock", "wait 0.3", "show"));
        Play.Do("tap Purchase");
        // Purchase takes 5000 of the 10000 coins, selects squid 1 and records it in Character's
        // ones digit, then removes the lock object.
        Assert.Equal((5000, 1, 1), (Play.Pref("TotalCoins"), Play.Pref("Character"), Play.Pref("Index")));
        Assert.Null(Engine.Live().FirstOrDefault(o => o.name == "Lock 1"));
        // GemPlusCharacter buys squid 2 and its trail for 10 gems. Gem goes from 20 to 10,
        // Character gains the tens digit (1 → 11), BoughtTrail becomes 10 and Index becomes 2.
        Play.Do("tap GoBack", "tap Lock", "wait 0.3", "tap GemPlusCharacter", "tap GoBack");
        Assert.Equal((10, 11, 10, 2), (Play.Pref("Gem"), Play.Pref("Character"), Play.Pref("BoughtTrail"), Play.Pref("Index")));
        // Tapping Character in the store shows and selects the default squid, index 0.
        Assert.Contains("Description: Squid 0  /  Character 0", Play.Do("tap Character", "show"));
        Assert.Equal(0, Play.Pref("Index"));
        // SpeedIncrease can only be tapped while the panel that Coins opens is up. Tapping it
        // closes that panel.
        Assert.Contains("SpeedIncrease", Tappable(Play.Do("tap Coins", "wait 2", "show")));
        Assert.DoesNotContain("SpeedIncrease", Tappable(Play.Do("tap SpeedIncrease", "wait 2", "show")));
        Assert.Contains("OpenURL: https://developers.facebook.com/", Play.Do("tap Death"));
        // Escape leaves the store for the menu, where Retry can be tapped again.
        Assert.Contains("tappable: Retry", Play.Do("key Escape", "wait 0.1", "show"));
        // Opened again, the store offers the trail of the squid bought with coins.
        Play.Do("wait 0.2", "tap Character", "wait 0.1", "tap Trail", "wait 0.3", "tap Gem", "tap GoBack");
        Assert.Equal((0, 11), (Play.Pref("Gem"), Play.Pref("BoughtTrail")));
        // Try on the locked trail starts a run in scene 2. It marks trail 3 in TriedTrail's third
        // digit (100), sets Preloader.tried3 and sets tryIndex to 3.
        Assert.Contains("Scene 2 loaded", Play.Do("tap Lock", "wait 0.3", "tap Try", "wait 0.1"));
        Assert.Equal(100, Play.Pref("TriedTrail"));
        Assert.True(Preloader.tried3);
        Assert.Equal(3, Preloader.tryIndex);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void UnderFiveThousandCoinsNothingIsBoughtNorTried()
    {
        Launch(("Appeared", 2), ("TotalCoins", 4999));
        // At 4999 coins the purchase is refused and no Try button is offered.
        string shown = Play.Do("wait 5", "tap Character", "wait 0.1", "tap Lock", "wait 0.3", "tap Purchase", "show");
        Assert.DoesNotContain("Try", Tappable(shown));
        Assert.Equal((4999, 0), (Play.Pref("TotalCoins"), Play.Pref("Character")));
        Assert.Contains("tap Previous", Play.Do("tap GoBack", "tap Previous"));
        // After going back, the menu's own camera is Camera.main again.
        Assert.Equal(Find("Main Camera").GetComponent<Camera>(), Camera.main);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void NumberPadGivesTenGemsOnlyForTheRightSixTaps()
    {
        Launch(("Appeared", 2), ("Gem", 15));
        // Wrong order, with Barrier before ToCollect: no gems are given, FreeGems is never written
        // and the pad closes.
        Play.Do("wait 5", "tap Character", "wait 0.1", "tap BuyGems", "wait 0.3",
            "tap Barrier", "tap ToCollect", "tap WasteProduct", "tap Dash", "tap Magnet", "tap Coins", "wait 0.5");
        Assert.False(PlayerPrefs.HasKey("FreeGems"));
        Assert.Contains("nothing tagged ToCollect", Play.Do("tap ToCollect"));
        // The right order of six taps gives 10 gems (15 → 25) and sets FreeGems to 1. After that,
        // BuyGems no longer opens the pad.
        Play.Do("tap BuyGems", "wait 0.3", "tap ToCollect", "tap Barrier", "tap WasteProduct", "tap Dash", "tap Magnet", "tap Coins", "wait 0.5");
        Assert.Equal((25, 1), (Play.Pref("Gem"), Play.Pref("FreeGems")));
        Assert.Contains("nothing tagged ToCollect", Play.Do("tap BuyGems", "wait 0.3", "tap ToCollect"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void RareSquidStoreShowsTheFreeSquidsAndSelectsOne()
    {
        // Index 0, the default squid, has nothing to preview in this store.
        Launch(("Appeared", 2), ("FreeSquidCode", 1001), ("FreeSquidCodeII", 1), ("Index", 0));
        Play.Do("wait 5", "tap SquidUnlock", "wait 0.1");
        Assert.Equal(0, Engine.Errors);
        Assert.True(Preloader.freesquid1 && Preloader.freesquid4 && Preloader.freesquidII1 && !Preloader.freesquid2);
        // After these taps Index is 12, and at least one of the two names finds nothing tappable.
        Assert.Contains("nothing tagged FreeSquid", Play.Do("tap FreeSquid 3", "tap FreeSquid 4"));
        Assert.Equal(12, Play.Pref("Index"));
        Assert.Contains("tappable: Retry", Play.Do("tap SquidUnlockBack", "wait 0.1", "show"));
        // Back there, Escape asks to quit.
        Assert.Contains("Quit prompt: Quit?", Play.Do("key Escape", "wait 0.5", "show"));
        // Magnet dismisses the quit prompt and leaves the menu running.
        Play.Do("tap Magnet");
        // Escape inside the rare squid store goes back to the menu instead of prompting.
        Assert.Contains("tappable: Retry", Play.Do("tap SquidUnlock", "wait 0.1", "key Escape", "wait 0.1", "show"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void AchievementsShowEarnedRowsAndPayEachClaimOnce()
    {
        // Achievements 1 and 2 ("Skilled"), 12 and 13 ("Skilledd"), beginner 1; fewer than five super dashes.
        Launch(("Appeared", 2), ("Skilled", 11), ("Skilledd", 10100), ("Beginner", 1), ("TotalCoins", 1000));
        // Opening the list shows rows only for earned entries. Skilled, seeded as 11, reads 1
        // afterwards.
        string shown = Play.Do("wait 5", "tap Achievements", "wait 0.1", "show");
        Assert.Contains("Row text 0: 施展了一次4连冲", shown);
        Assert.Contains("Row text 9: 获得70分", shown);
        Assert.DoesNotContain("Row text 1:", shown);
        Assert.Equal(1, Play.Pref("Skilled"));
        // Another reward can be claimed once the popup is closed.
        Play.Do("tap Lock", "tap Player", "wait 3", "tap Lock", "tap Player", "wait 1");
        Assert.Equal((1, 1300), (Play.Pref("Collected"), Play.Pref("TotalCoins")));
        // The 70-point reward pays the 50-coin tier.
        Play.Do("tap Lock", "tap Player", "wait 3", "tap Player", "wait 1");
        Assert.Equal((11100, 1350), (Play.Pref("Skilledd"), Play.Pref("TotalCoins")));
        // The beginner reward sets BeginnerCo to 1 and pays another 50 coins (1350 → 1400).
        Play.Do("tap Lock", "tap Player", "wait 3", "tap Player", "wait 1");
        Assert.Equal((1, 1400), (Play.Pref("BeginnerCo"), Play.Pref("TotalCoins")));
        // The five-dash reward is kept in "Skilledd" only.
        Play.Do("tap Lock", "tap Player", "wait 3", "key Escape", "wait 1");
        Assert.Equal((111100, 1, 1700), (Play.Pref("Skilledd"), Play.Pref("Collected"), Play.Pref("TotalCoins")));
        Assert.Contains("nothing tagged Lock", Play.Do("tap Lock"));
        float y = Find("Achievement list").transform.position.y;
        // Dash scrolls the list down by more than 8 units within three seconds.
        Play.Do("tap Dash", "wait 3");
        Assert.True(Find("Achievement list").transform.position.y < y - 8);
        // Reopening the list after leaving it leaves Skilled at 1, so paid rewards are not counted
        // again.
        Play.Do("wait 4", "key Escape", "wait 0.3", "tap Achievements", "wait 0.1");
        Assert.Equal(1, Play.Pref("Skilled"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void CoinBoostCountsDownTenMinutesFromTheGiftAndLabelsBoostedGames()
    {
        // No Appeared is set, so the first-run gift starts a ten-minute boost with three boosted
        // games left.
        Launch(("Boosted", 3));
        Assert.Matches(@"Boost timer: 0h (10m 00s|09m 5\ds)", Play.Do("wait 1", "show"));
        // A relaunch on the same data keeps counting down from the saved start instead of starting
        // again at ten minutes.
        Play.Launch(Play.Data);
        string shown = Play.Do("wait 1", "show");
        Assert.Matches(@"Boost timer: 0h (10m 00s|09m [45]\ds)", shown);
        Assert.Contains("Games left: 3 left", shown);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void MenuOddsAndEnds()
    {
        Launch(("Appeared", 2), ("Skilled", 1));
        // A waiting reward is flagged directly, so the achievements button shows the yellow badge.
        Preloader.canCollect = true;
        Play.Do("wait 5");
        Assert.Equal(Color.yellow, Colour("Reward badge"));
        Assert.Contains("Bug text: Report a bug", Play.Do("tap BugReport", "show"));
        // Death closes the bug-report panel.
        Assert.DoesNotContain("Bug text", Play.Do("tap Death", "wait 0.1", "show"));
        // Web asks first. Answering Yes prints a line and then opens the link.
        Assert.Contains("Yes\nOpenURL: https://example.com/", Play.Do("tap Web"));
        Play.Do("tap SideBar");
        // The side-bar line flashes a non-white tint for under 0.2 s and then turns white again.
        Assert.NotEqual(Color.white, Colour("Side bar line"));
        Play.Do("wait 0.2");
        Assert.Equal(Color.white, Colour("Side bar line"));
        Assert.Contains("New badge", Play.Do("show"));
        // The "New" badge stays until the character store has been opened once.
        Assert.DoesNotContain("New badge", Play.Do("tap Character", "wait 0.1", "tap Previous", "wait 0.1", "show"));
        // A claimed reward clears the highlight.
        Play.Do("tap Achievements", "wait 0.1", "tap Lock", "wait 0.1");
        Assert.Equal(Color.white, Colour("Reward badge"));
        // After the claim and the list closing, Market switches to the market's own camera and a
        // fade overlay.
        Play.Do("tap Player", "wait 3", "tap Player", "wait 4", "key Escape", "wait 0.3", "tap Market");
        Assert.Equal("Market camera", Camera.main.gameObject.name);
        // Assert.Equal with precision 3 rounds both values to three decimals, so the alpha must
        // read 0.133.
        Assert.Equal(8f / 60, Colour("Fade(Clone)").a, 3);
        Assert.Contains("Scene 1 loaded", Play.Do("tap MainMenu"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void PlayLoadsTheRun()
    {
        Play.Launch();
        // Retry on the menu loads the run scene.
        Assert.Contains("Scene 2 loaded", Play.Do("wait 1", "tap Retry", "wait 0.02"));
        Assert.Equal(2, Engine.Scene);
        Assert.Equal(0, Engine.Errors);
    }
}
