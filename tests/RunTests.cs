// Scene 2, the run: each job played from the start (scene 0, the menu, Retry) with the start's
// commands. A returning player's saved progress is seeded before the launch that plays it; a
// helper taps when a dash clears the ice ahead, as a player would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// The usual start: one second in the menu, Retry, then half a second of the run scene.
    /// </summary>
    static readonly string[] Go = { "wait 1", "tap Retry", "wait 0.5" };

    /// <summary>
    /// Looks up the squid again on every read, so after a scene reload it returns the new squid.
    /// This is why the tests reassign m after each Retry.
    /// </summary>
    static Movement M => UnityEngine.Object.FindObjectOfType<Movement>();

    /// <summary>A launch with the prefs a former launch saved (past the tutorial and the first-run gift unless they say otherwise).</summary>
    static void Launch(int seed, params (string key, int value)[] prefs)
    {
        // The first launch only creates a data folder and writes the prefs there.
        Play.Launch();
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("Appeared", 2);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        // Save writes the prefs into Play.Data so the second launch, which resets the engine,
        // reads them back from its first frame.
        PlayerPrefs.Save();
        Play.Launch(Play.Data, seed);
    }

    /// <summary>Launch, then the menu's play button.</summary>
    static string Normal(int seed = 1, params (string key, int value)[] prefs)
    {
        Launch(seed, prefs);
        return Start(seed);
    }

    /// <summary>The menu's play button; the run's gates follow the seed whatever the menu drew before it.</summary>
    static string Start(int seed)
    {
        string shown = Play.Do("wait 1", "tap Retry");
        // The menu's random draws happen during "wait 1". Reseeding right after the tap, before
        // the run's first frames, fixes the gate layout to the seed.
        UnityEngine.Random.InitState(seed);
        return shown + Play.Do("wait 0.5");
    }

    static void Until(Func<bool> done, float seconds = 10)
    {
        // Steps in 0.016 s frames, about 60 per second, and checks done before each one. For
        // example, seconds 3 allows up to 180 frames. Time running out is not reported, so callers
        // assert afterwards.
        for (int i = 0; i < seconds * 60 && !done(); i++) Play.Do("wait 0.016");
    }

    /// <summary>
    /// moveSpeed above 1 rules out the stopped (0) and held (0.1) states seen in these tests. dash
    /// 0 means no dash is under way.
    /// </summary>
    static bool Live(Movement m) => m.moveSpeed > 1 && m.dash == 0;

    /// <summary>Taps once a dash at the squid's height would clear the ice ahead, then waits for the landing.</summary>
    static void Pass()
    {
        Movement m = M;
        // A dash covers 4 units, so the squid waits until the lane from 0.4 behind to 4.5 ahead is
        // clear at its height. A gate already being passed is not hit.
        Until(() => Live(m) && !Ice(m, -0.4f, 4.5f), 3);
        Play.Do("tap");
        Until(() => m.dash == 0, 1);
    }

    /// <summary>Dashes into the gate ahead where it is shut, and waits for the jerk back (or the end).</summary>
    static float Crash()
    {
        Movement m = M;
        float x = 0;
        // Each try remembers the health. The loop ends on a lost heart, on the run stopping, or
        // after 9 tries, so a run that keeps dodging cannot loop forever.
        for (int health = Movement.health, i = 0; Movement.health == health && m.moveSpeed != 0 && i < 9; i++)
        {
            // The squid taps when ice sits 1.5 to 2.5 ahead in close line (±0.2). It also taps
            // when that band has no ice at any height (±20), so a dash moves it on toward the next
            // gate.
            Until(() => Live(m) && (Ice(m, 1.5f, 2.5f, 0.2f) || !Ice(m, 1.5f, 2.5f, 20)), 5);
            // The tap's x is returned, because a crash throws the squid back to where it dashed
            // from.
            x = m.transform.position.x;
            Play.Do("tap");
            Until(() => m.dash == 0 || m.moveSpeed == 0, 2);
        }
        return x;
    }

    /// <summary>Crashes (once a shield is over) until the end screen is up.</summary>
    static void End()
    {
        Movement m = M;
        // Health is above 2 only while a shield (100) is up. Waiting for it to fall below 3, or
        // for the run to stop, lets crashes cost hearts.
        Until(() => Movement.health < 3 || m.moveSpeed == 0, 15);
        while (m.moveSpeed != 0 && Movement.health < 3) Crash();
        Until(() => m.moveSpeed == 0, 2);
        // 1.5 s more for the end screen to appear.
        Play.Do("wait 1.5");
    }

    /// <summary>Ice or a barrier between x+from and x+to at the squid's height.</summary>
    static bool Ice(Movement m, float from, float to, float reach = 0.45f)
    {
        Vector3 p = m.transform.position;
        return Engine.Colliders().Any(c =>
        {
            if (c.tag != "IceBlock" && c.tag != "Barrier") return false;
            c.Bounds(out Vector2 min, out Vector2 max);
            // This is a box overlap test with strict bounds, so edges that merely touch don't
            // count. For example, ice spanning x 5..6 with the squid at x 2 and a band of 1.5..2.5
            // gives 3.5..4.5, which has no overlap.
            return min.x < p.x + to && max.x > p.x + from && min.y < p.y + reach && max.y > p.y - reach;
        });
    }

    /// <summary>Puts a scene object in the squid's way, as Movement's spawner does, and runs a frame.</summary>
    static void Touch(GameObject pickup)
    {
        // Placing the pickup at the squid's own position makes the next frame's collision check
        // meet it.
        pickup.transform.position = M.transform.position;
        pickup.SetActive(true);
        Play.Do("wait 0.016");
    }

    /// <summary>Puts a special pickup on the top wall (y 4) where the squid is, as Movement's spawner does, and waits for a bounce there.</summary>
    static void OnTop(GameObject pickup)
    {
        // The x is taken once, here, and 1.2 s allows a bounce up to the wall at that spot.
        pickup.transform.position = new Vector2(M.transform.position.x, 4f);
        pickup.SetActive(true);
        Play.Do("wait 1.2");
    }

    /// <summary>Taps n times at once when the first n-1 gates ahead share a height the squid is at.</summary>
    static void Combo(int n)
    {
        Movement m = M;
        // n−1 gates are taken because the nth dash in a combo does not pass a gate.
        var gates = m.sixIceBlocks.Take(n - 1).Select(g => g.transform.position.y).ToArray();
        // This gives the heights within 1 unit of every gate. For example, gates at 0.5 and 1.0
        // give the window 0..1.5. The assert fails when the gates are 2 or more apart, since then
        // no window exists.
        float low = gates.Max() - 1, high = gates.Min() + 1;
        Assert.True(low < high);
        Until(() => Live(m) && m.transform.position.y > low && m.transform.position.y < high, 3);
        // The taps go in back to back with no wait, so they land as one combo.
        for (int i = 0; i < n; i++) Play.Do("tap");
    }

    static bool Active(GameObject go) => go != null && go.activeInHierarchy;

    [Fact]
    public void RunStartDressesTheSquidInTheSavedSkinOrTheTrialOne()
    {
        // The saved squid is index 3 with its trail bought (BoughtTrail digit 3 = 100). One trial
        // round of squid 5 is left.
        Launch(1, ("Index", 3), ("BoughtTrail", 100), ("TriedRounds", 1), ("TryTenRound", 5));
        Retry.sideBar = true; // the menu's side-bar toggle
        Play.Do(Go);
        Movement m = M;
        CamFollow follow = UnityEngine.Object.FindObjectOfType<CamFollow>();
        // A trial round: its skin and trail, one round used; the saved skin's extras wait.
        Assert.Equal("Skin5", m.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 10).Where(i => follow.trails[i].activeSelf));
        Assert.Equal(0, Play.Pref("TriedRounds"));
        Assert.False(follow.line.activeSelf);
        End();
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        follow = UnityEngine.Object.FindObjectOfType<CamFollow>();
        // With no trial rounds left, the next run falls back to the saved skin 3 and its trail,
        // and the side-bar line shows.
        Assert.Equal("Skin3", m.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 10).Where(i => follow.trails[i].activeSelf));
        Assert.True(follow.line.activeSelf);
        End();
        // A trail tried in the store (its Try button sets these, LockManager.cs:521-522): this run only.
        Preloader.tryTrail = true;
        Preloader.tryIndex = 7;
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        follow = UnityEngine.Object.FindObjectOfType<CamFollow>();
        // The store's try is worn for one run: the flag is cleared at run start, trail 3 is off
        // and a revive is allowed.
        Assert.Equal("Skin7", m.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(follow.trails[7].activeSelf && !follow.trails[3].activeSelf && m.allowRevive);
        Assert.False(Preloader.tryTrail);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void TapsDashBetweenTheWallsThroughGatesFromThePools()
    {
        Normal(3);
        Movement m = M;
        float low = 0, high = 0;
        // About 1.3 s of frames with no tap. The squid swings wall to wall (below −4 and above 3)
        // but stays at x 0, because only dashes move it forward.
        for (int i = 0; i < 80; i++, Play.Do("wait 0.016"))
        {
            low = Math.Min(low, m.transform.position.y);
            high = Math.Max(high, m.transform.position.y);
        }
        Assert.True(low < -4 && high > 3, $"{low} {high}");
        Assert.Equal(0, m.transform.position.x);
        Until(() => Live(m) && !Ice(m, -0.4f, 4.5f));
        // Each background piece steps back on the dash.
        var rocks = Engine.Live().Select(o => o.GetComponent<Parallaxing>()).Where(p => p != null).ToList();
        var xs = rocks.Select(r => r.transform.position.x).ToList();
        // One dash moves the squid from x 0 to 4 and scores 1. Each of the three background pieces
        // shifts back by 0.2 to 0.5 units.
        Play.Do("tap", "wait 0.5");
        Assert.Equal(3, rocks.Count);
        Assert.All(rocks.Zip(xs), r => Assert.InRange(r.Second - r.First.transform.position.x, 0.2f, 0.5f));
        Assert.Equal(4.1f, m.dashPos);
        Assert.Equal(4, m.transform.position.x, 3);
        Assert.Equal(1, m.score);
        // A pooled gate stands active at x 18.
        Assert.Contains(m.sixIceBlocks, g => g.activeSelf && Math.Abs(g.transform.position.x - 18) < 0.01f);
        float destroyer = m.destroyer.position.x;
        while (m.score < 40) Pass();
        Play.Do("wait 0.7");
        Assert.Equal(4.2f, m.moveSpeed);
        Assert.Equal("" + m.score, m.showScore.text);
        Assert.True(m.destroyer.position.x > destroyer + 10);
        // The camera keeps 2.5 to 4.5 units ahead of the squid.
        Assert.InRange(Camera.main.transform.position.x - m.transform.position.x, 2.5f, 4.5f);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void PickupsDoWhatTheirTagsSay()
    {
        Normal(1);
        Movement m = M;
        // A blue squid pays 5 coins and is deactivated when collected.
        Touch(m.allBlueSquids[0]);
        Until(() => !m.allBlueSquids[0].activeSelf, 3);
        Assert.Equal(5, Movement.coinCount);
        Crash();
        Assert.False(m.secHealth.activeSelf);
        // The health pickup restores the second heart (health 2) and writes Beginner's fifth digit
        // (10000).
        Touch(m.preHealth);
        Assert.True(m.secHealth.activeSelf && Movement.health == 2);
        Assert.Equal(10000, Play.Pref("Beginner"));
        float x = m.transform.position.x;
        int score = m.score;
        // A super dash pickup moves the squid 20 units, five 4-unit gate spacings, so the score
        // rises by 5.
        Touch(m.preDash);
        Play.Do("wait 0.7");
        Assert.Equal(x + 20, m.transform.position.x, 1);
        Assert.Equal(score + 5, m.score);
        // The big-gap pickup gives the gates under blockParent a Lerping, which moves them.
        Touch(m.preBigGap);
        Assert.True(m.gapBig);
        Assert.Contains(Engine.Live(), g => g.transform.parent?.parent == m.blockParent && g.GetComponent<Lerping>() != null);
        Touch(m.preMagnet);
        Assert.True(m.magnet.activeSelf && Movement.magnetized);
        GameObject blue = m.allBlueSquids[1];
        // A blue squid placed 2.5 ahead at the squid's height is pulled toward the magnet within
        // 0.1 s.
        blue.transform.position = new Vector3(m.transform.position.x + 2.5f, m.transform.position.y, 0);
        blue.SetActive(true);
        Play.Do("wait 0.1");
        Assert.Equal(m.magnet.transform, blue.GetComponent<Lerping>().target);
        // The coin boost pickup saves Boosted 5 and Appeared 1, and shows the Double button for
        // the end screen.
        Touch(m.doubleBoost);
        Assert.Equal(5, Play.Pref("Boosted"));
        Assert.Equal(1, Play.Pref("Appeared"));
        Assert.True(m.doubleButton.activeSelf && CoinBoost.collected);
        Touch(m.specialVid);
        Assert.True(m.adButton.activeSelf && m.adDescription.activeSelf && !m.specialVid.activeSelf);
        Touch(m.specialReward);
        Assert.True(Movement.receivedTask);
        Touch(m.specialBandage);
        Assert.True(m.allowRevive);
        int coins = Movement.coinCount;
        // A cage pays 5 coins over a few frames, so the test waits up to 3 s.
        Touch(m.cages[0]);
        Until(() => Movement.coinCount == coins + 5, 3);
        Assert.Equal(coins + 5, Movement.coinCount);
        Touch(m.allCoins[0]);
        Assert.Equal(coins + 6, Movement.coinCount);
        Assert.Equal("" + (coins + 6), m.showCoins.text);
        Assert.Contains(m.eightCoinEffects, Active);
        // Invincibility sets health to 100 with a timer bar. Twelve seconds later health is back
        // to 2 and the big gap is over too.
        Touch(m.invincible);
        Assert.Equal(100, Movement.health);
        Assert.True(m.timerBar.transform.parent.gameObject.activeSelf);
        Play.Do("wait 12");
        Assert.Equal(2, Movement.health);
        Assert.False(m.gapBig);
        Assert.Equal(0, Engine.Errors);
    }

    /// <summary>Puts a challenge piece where the next gate is, in its stead, as Movement does.</summary>
    static GameObject Piece(GameObject prefab)
    {
        Movement m = M;
        Until(() => Live(m) && !Ice(m, -0.4f, 4.5f), 3);
        Vector3 p = m.transform.position;
        // Gates exactly 2 units ahead (±0.1) are switched off, so the squid meets only the piece.
        foreach (Transform gate in m.blockParent.children.Where(g => Math.Abs(g.position.x - p.x - 2) < 0.1f)) gate.gameObject.SetActive(false);
        GameObject piece = UnityEngine.Object.Instantiate(prefab, new Vector3(p.x + 2, p.y, 0), Quaternion.identity);
        Play.Do("wait 0.016");
        return piece;
    }

    [Fact]
    public void HazardsCostHeartsThrowBackSlowTeleportAndTheDestroyerEndsTheRun()
    {
        Normal(2);
        Movement m = M;
        // The crash throws the squid back to the x of the crashing tap and takes one heart,
        // leaving health 1.
        float x = Crash();
        Assert.Equal(x, m.transform.position.x, 2);
        Assert.True(Movement.health == 1 && !m.secHealth.activeSelf);
        // Child 2 is the part of the barrier that moves.
        Transform barrier = Piece(m.barrier).transform.GetChild(2);
        float y = barrier.position.y;
        // Dashing into the barrier throws the squid back and lifts the barrier by about 7. Once
        // barrierHitCount returns to 0, the barrier slides back down.
        Play.Do("tap", "wait 0.5");
        Assert.Equal(x, m.transform.position.x, 2);
        Assert.InRange(barrier.position.y - y, 6.9f, 7.1f);
        Until(() => m.barrierHitCount == 0, 3);
        Play.Do("wait 0.5");
        Assert.InRange(barrier.position.y - y, -0.1f, 0.1f);
        // Waste slows the squid while it is inside; a super dash out of it gives all the speed back.
        Touch(UnityEngine.Object.Instantiate(m.waste, Vector3.zero, Quaternion.identity));
        Assert.Equal(2.6f, m.moveSpeed, 3);
        Until(() => !m.slow, 3);
        Assert.Equal(3.8f, m.moveSpeed, 3);
        // A super dash taken while inside the waste ends the slow state at full speed.
        Touch(UnityEngine.Object.Instantiate(m.waste, Vector3.zero, Quaternion.identity));
        Touch(m.preDash);
        Play.Do("wait 0.7");
        Assert.Equal(3.8f, m.moveSpeed, 3);
        Assert.False(m.slow);
        Teleport teleport = Piece(m.iceTeleport).GetComponentInChildren<Teleport>();
        // A dash through the teleport lands at the teleport's height, past the piece.
        Play.Do("tap");
        Until(() => m.dash == 0, 1);
        Assert.Equal(teleport.teleportPos, m.transform.position.y, 3);
        Assert.True(m.transform.position.x > teleport.transform.position.x);
        // A moving gate the destroyer takes inside the score shade leaves the shade as it goes.
        Transform moving = m.blockParent.children.First(g => g.gameObject.activeSelf);
        // The gate is placed 3 units behind the squid so the destroyer reaches it well before the
        // squid.
        moving.position = new Vector3(m.transform.position.x - 3, moving.position.y, 0);
        moving.gameObject.AddComponent<MovvingIce>();
        SpriteRenderer ice = moving.GetChild(0).GetComponent<SpriteRenderer>();
        // Inside the score shade, the moving gate's ice is drawn at alpha 0.5. After the destroyer
        // takes the gate, the alpha is 1 again.
        Until(() => ice.color.a == 0.5f, 3);
        Assert.Equal(0.5f, ice.color.a);
        // Up to 30 s for the destroyer to catch the squid. It ends within 1.5 behind to 1 ahead of
        // it.
        Until(() => m.moveSpeed == 0, 30);
        Assert.True(moving == null && ice.color.a == 1);
        Assert.True(m.texts.activeSelf);
        Assert.InRange(m.destroyer.position.x - m.transform.position.x, -1.5f, 1);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ThreeTapsToAWallSuperDashAndFourAlsoShield()
    {
        // Seed 24 lines up three gates so a triple tap lands on the wall.
        Normal(24);
        Movement m = M;
        Combo(3);
        Until(() => m.combo == 0, 3);
        Assert.True(m.comments.activeSelf && !m.fourComments.activeSelf);
        int gates = m.blockParent.childCount;
        Play.Do("wait 0.5");
        // A three-tap super dash lands at x 32 and scores 8. Four new gates follow, 4 apart, from
        // x 34 (34, 38, 42, 46), and no shield is given.
        Assert.Equal(32, m.transform.position.x, 1);
        Assert.Equal(8, m.score);
        Assert.Equal(gates + 4, m.blockParent.childCount);
        Assert.Equal(Enumerable.Range(0, 4).Select(i => 34f + 4 * i), m.blockParent.children.Skip(gates).Select(g => g.position.x));
        Assert.NotEqual(100, Movement.health);
        Normal(10);
        m = M;
        // With four taps the banner reads the four-dash text, a shield (health 100) comes with its
        // timer bar, and the landing is 4 units further, at 36.
        Combo(4);
        Until(() => m.combo == 0, 3);
        Assert.True(m.fourComments.activeSelf && m.fourCommentsText.text == "4-Dash-Combo");
        Assert.Equal(100, Movement.health);
        Assert.True(m.timerBar.transform.parent.gameObject.activeSelf);
        Play.Do("wait 0.5");
        Assert.Equal(36, m.transform.position.x, 1);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void AFourDashComboEarnsItsAchievementOnceWithTheBanner()
    {
        Normal(14);
        Movement m = M;
        Combo(4);
        Until(() => m.combo == 0, 3);
        // The first four-dash combo sets Skilled's ones digit, flags a reward to collect and shows
        // the banner.
        Assert.Equal(1, Play.Pref("Skilled"));
        Assert.True(Preloader.canCollect && m.notification.activeSelf);
        Play.Do("wait 1");
        // After one second the banner has slid to y 10.7.
        Assert.Equal(10.7f, m.notification.transform.localPosition.y, 2);
        Assert.True(m.achievementText.gameObject.activeSelf);
        Assert.Equal("第一次施展了4连冲", m.achievementText.text);
        // Back in the menu, the achievements button shows that a reward waits.
        End();
        Play.Do("tap MainMenu", "wait 5");
        Assert.Equal(Color.yellow, Engine.Live().Single(o => o.name == "Reward badge").GetComponent<SpriteRenderer>().color);
        // A relaunch on the same data runs the same seed again. The combo is repeated, but Skilled
        // stays 1 and no banner shows.
        Play.Launch(Play.Data, 14);
        Start(14);
        m = M;
        Combo(4);
        Until(() => m.combo == 0, 3);
        Assert.Equal(1, Play.Pref("Skilled"));
        Assert.False(m.notification.activeSelf);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void TheEndScreenTellsScoreBestAndCoinsAndSavesThem()
    {
        // A saved best of 3 and 10 coins.
        Normal(5, ("Highscore", 3), ("TotalCoins", 10));
        Movement m = M;
        while (m.score < 6) Pass();
        End();
        int score = m.score, coins = Movement.coinCount;
        Assert.True(coins > 0);
        Assert.True(m.texts.activeSelf && m.playButton.activeSelf && !m.textToDsiable.activeSelf);
        Assert.Equal("" + score, m.showScore2.text);
        Assert.Equal("最佳：" + score, m.showHighest2.text);
        Assert.Equal("硬币：" + coins, m.showCoins2.text);
        Assert.Equal(score, Play.Pref("Highscore"));
        // The run's coins are added to the saved total, and the best is raised to this score.
        Assert.Equal(10 + coins, Play.Pref("TotalCoins"));
        Assert.Contains("Scene 2 loaded", Play.Do("tap Retry", "wait 0.5"));
        m = M;
        End();
        // The next run does not lower the saved best, and its end screen still shows that best.
        Assert.Equal(score, Play.Pref("Highscore"));
        Assert.Equal("最佳：" + score, m.showHighest2.text);
        Assert.Contains("Scene 1 loaded", Play.Do("tap MainMenu"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void AChallengeTakenAfterATaskIsMetAndItsGiftPaysTheReward()
    {
        Normal(4, ("TotalCoins", 100));
        Movement m = M;
        // The special reward taken in this run sets up a challenge offer for the next run.
        OnTop(m.specialReward);
        End();
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        Assert.True(m.rewardAtStart.activeSelf && m.rewardButton.activeSelf);
        Assert.Equal("这轮中你能收集到1 广告鱿鱼 吗？", m.rewardText.text);
        Assert.Equal("300", m.rewardAmountText.text);
        // The next run opens with the offer at a held speed of 0.1. Accept releases it to 3.8 and
        // shows task row 4 at 0/1.
        Assert.Equal(0.1f, m.moveSpeed);
        Play.Do("tap Accept");
        Assert.Equal(3.8f, m.moveSpeed);
        Assert.True(m.achievementArray[4].activeSelf);
        Assert.Equal("0/1", m.achievementCount.text);
        // One ad squid caught on the top wall completes the task count.
        OnTop(m.specialVid);
        Assert.Equal("1/1", m.achievementCount.text);
        Touch(m.specialReward);
        End();
        int total = Play.Pref("TotalCoins");
        // With the task met, the end shows the gift instead of the usual texts. A tap pays 300
        // coins after two seconds, and a second tap removes the gift.
        Assert.True(m.giftAnim.activeSelf && !m.texts.activeSelf);
        Assert.Equal("简直难以置信！\n你获得了300 枚硬币！！", m.rewardSceneText.text);
        Play.Do("tap", "wait 2");
        Assert.Equal(total + 300, Play.Pref("TotalCoins"));
        Play.Do("tap", "wait 0.1");
        Assert.True(m.giftAnim == null && m.texts.activeSelf && m.playButton.activeSelf);
        // The next offer, rejected: the run starts without the challenge.
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        Assert.True(m.rewardAtStart.activeSelf);
        Play.Do("tap Reject", "wait 0.1");
        Assert.Equal(3.8f, m.moveSpeed);
        // Rejecting destroys the offer, clears rewardBool and leaves every task row off.
        Assert.True(m.rewardAtStart == null && !m.rewardBool);
        Assert.DoesNotContain(m.achievementArray, g => g.activeSelf);
        Assert.Equal(0, Engine.Errors);
    }

    /// <summary>Checks that the run went on from where it ended with one destroyer stepping, then lets it end the run.</summary>
    static void Revived(Movement m, float x, int score)
    {
        // A revived run waits at 0.1 with the pre-start text up. After 1.1 s it resumes at 3.8
        // from the same x.
        Assert.True(m.moveSpeed == 0.1f && m.textToDsiable.activeSelf && !m.texts.activeSelf);
        Play.Do("wait 1.1");
        Assert.Equal(3.8f, m.moveSpeed);
        Assert.Equal(x, m.transform.position.x, 2);
        // The revive must not start a second destroyer coroutine, so exactly one should be
        // running.
        Assert.Single(m.coroutines, c => c.routine.GetType().Name.Contains("DestroyerMovement"));
        // One more gate adds 1 to the score. Then the destroyer gets up to 20 s to end the run
        // again.
        Pass();
        Assert.Equal(score + 1, m.score);
        Until(() => m.moveSpeed == 0, 20);
        Play.Do("wait 1.5");
    }

    [Fact]
    public void RevivesGoOnFromWhereTheRunEnded()
    {
        Normal(4, ("TotalCoins", 100), ("ReviveAmount", 40));
        Movement m = M;
        // A special reward this run makes the next run offer the challenge, which is accepted
        // below.
        Touch(m.specialReward);
        End();
        Play.Do("tap Retry", "wait 0.5", "tap Accept");
        m = M;
        End();
        // One short of the challenge: a free respawn.
        Assert.True(m.reviveButton.activeSelf && m.sureOrNot.activeSelf);
        Assert.Equal("1 广告鱿鱼 还有300 coins.", m.sureOrNot.GetComponent<UnityEngine.UI.Text>().text);
        float x = m.transform.position.x;
        Play.Do("tap Respawn");
        Revived(m, x, m.score);
        // A revive band: a revive bought with coins, whose price then grows by 20.
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        // A revive band on the top wall makes the end screen offer a revive for coins.
        OnTop(m.specialBandage);
        End();
        int total = Play.Pref("TotalCoins");
        Assert.True(m.reviveButton2.activeSelf && m.sureOrNot2.activeSelf);
        Assert.Equal("硬币总数：" + total, m.totalCoinsForRevive.text);
        Assert.Equal("40 coins", m.reviveAmountText.text);
        x = m.transform.position.x;
        Play.Do("tap BuyRevive", "wait 0.45");
        Assert.Equal(total - 40, Play.Pref("TotalCoins"));
        // Buying the revive takes the 40 coins and raises the saved price by 20, to 60.
        Assert.Equal(60, Play.Pref("ReviveAmount"));
        Revived(m, x, m.score);
        // Or through a rewarded ad, after a run ended by a second ice hit inside the first one's stun.
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        // The band allows the revive. The first ice hit stuns the squid at 0.1, and a second hit
        // during that stun ends the run.
        Touch(m.specialBandage);
        var ice = m.blockParent.children.Where(g => g.gameObject.activeSelf).Select(g => g.GetChild(0).gameObject).ToList();
        Touch(ice[0]);
        Assert.Equal(0.1f, m.moveSpeed);
        Touch(ice[1]);
        Until(() => m.moveSpeed == 0, 2);
        Play.Do("wait 1.5");
        x = m.transform.position.x;
        // Revive plays a rewarded ad, and its finish brings the squid back.
        Assert.Contains("Ad shown: rewardedVideo (Finished)", Play.Do("tap Revive", "wait 0.05"));
        Revived(m, x, m.score);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void DoubleAndTheAdsButtonPayTheRunsCoinsAgain()
    {
        Normal(6);
        Movement m = M;
        Touch(m.allCoins[0]);
        // With the boost picked up, the end screen offers Double.
        Touch(m.doubleBoost);
        End();
        int coins = Movement.coinCount;
        Assert.Equal(coins, Play.Pref("TotalCoins"));
        Assert.True(coins > 0 && m.doubleButton.activeSelf);
        // Double pays the run's coins a second time, uses a boosted game (5 → 4) and updates both
        // texts. One second later the button is gone and a firework object remains.
        Play.Do("tap Double", "wait 0.1");
        Assert.Equal(2 * coins, Play.Pref("TotalCoins"));
        Assert.Equal(4, Play.Pref("Boosted"));
        Assert.Equal("4 left", m.gameLeft.text);
        Assert.Equal("硬币：" + 2 * coins, m.showCoins2.text);
        Play.Do("wait 1");
        Assert.True(m.doubleButton == null && m.fireworkForD != null);
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        Touch(m.allCoins[0]);
        // The ad squid makes the end screen offer the Ads button instead of Double.
        Touch(m.specialVid);
        End();
        coins = Movement.coinCount;
        int total = Play.Pref("TotalCoins");
        Assert.True(m.adButton.activeSelf && !m.doubleButton.activeSelf);
        UnityEngine.Advertisements.Advertisement.noFill = true;
        // With no ad to fill, the no-ad panel shows and nothing is paid.
        Play.Do("tap Ads");
        Assert.True(m.noAd.activeSelf);
        Assert.Equal(total, Play.Pref("TotalCoins"));
        UnityEngine.Advertisements.Advertisement.noFill = false;
        // A finished ad pays the run's coins again and hides the button.
        Assert.Contains("Ad shown: rewardedVideo (Finished)", Play.Do("tap Ads"));
        Assert.Equal(total + coins, Play.Pref("TotalCoins"));
        Assert.Equal("硬币：" + 2 * coins, m.showCoins2.text);
        Assert.False(m.adButton.activeSelf);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ATrailTriedWithAnAdIsWornTheNextTenRuns()
    {
        // NoLuck 16 with no trial rounds makes the end screen offer an ad-paid trial, and NoLuck
        // resets to 0.
        Normal(1, ("TriedRounds", 0), ("NoLuck", 16));
        Movement m = M;
        End();
        Assert.True(m.tryButton.activeSelf && !m.doubleButton.activeSelf);
        Assert.Equal(0, Play.Pref("NoLuck"));
        int index = m.tryButton.GetComponentInChildren<TryWithAds>().index;
        // The finished ad saves the offered index as TryTenRound, sets ten trial rounds and
        // destroys the button.
        Assert.Contains("Ad shown: rewardedVideo (Finished)", Play.Do("tap TryWithAds", "wait 1.5"));
        Assert.Equal(index, Play.Pref("TryTenRound"));
        Assert.Equal(10, Play.Pref("TriedRounds"));
        Assert.True(m.tryButton == null);
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        Assert.Equal("Skin" + index, m.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(UnityEngine.Object.FindObjectOfType<CamFollow>().trails[index].activeSelf);
        // The next run wears that skin and trail and counts one round used (10 → 9).
        Assert.Equal(9, Play.Pref("TriedRounds"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ASpottedRunsFreeSquidIsCaughtAndOpensTheRareSquidStore()
    {
        // FreeSquid 0 marks this run as spotted, with the free squid 20 points away.
        Normal(1, ("FreeSquid", 0), ("FreeSquidDistant", 20));
        Movement m = M;
        Assert.True(m.spotted && m.spottedText.activeSelf && m.squidMeter.activeSelf && m.rewardButton.activeSelf);
        Assert.Equal("20", m.squidDistance.text);
        Play.Do("tap Accept");
        while (!m.spriteHolder.gameObject.activeSelf && m.score < 30) Pass();
        Assert.True(m.spriteHolder.gameObject.activeSelf && m.score >= 17 && !m.squidMeter.activeSelf);
        IndexCode squid = m.spriteHolder.GetComponent<IndexCode>();
        // Free squid indexes start at 9, so index n uses sprite "Free Skin" n−9.
        Assert.Equal("Free Skin" + (squid.index - 9), m.spriteHolder.GetComponentInChildren<SpriteRenderer>().sprite.name);
        // Catching the squid selects its index and stores its code in FreeSquidCode below index
        // 19, otherwise in FreeSquidCodeII. FreeSquid is reset to 10 and the next distance doubles
        // to 40.
        Touch(m.spriteHolder.gameObject);
        Assert.True(m.caughtIt);
        Assert.Equal(squid.index, Play.Pref("Index"));
        Assert.Equal(squid.code, Play.Pref(squid.index < 19 ? "FreeSquidCode" : "FreeSquidCodeII"));
        Assert.Equal(10, Play.Pref("FreeSquid"));
        Assert.Equal(40, Play.Pref("FreeSquidDistant"));
        Assert.Equal(UnityEngine.Object.FindObjectOfType<CamFollow>().names[squid.index - 9], m.squidName.text);
        End();
        Assert.True(m.caught.activeSelf && m.caughtButton.activeSelf && !m.texts.activeSelf);
        // The caught screen's button opens the rare squid store over the run. The run camera is
        // disabled and the store's camera becomes Camera.main.
        Play.Do("tap SquidUnlock");
        SquidManager store = UnityEngine.Object.FindObjectOfType<SquidManager>();
        Assert.True(store != null && !m.cam.GetComponent<Camera>().enabled);
        Assert.Equal(store.gameObject, Camera.main.transform.parent.gameObject);
        Play.Do("wait 0.1");
        // The store preselects the caught squid across both of its lists.
        Assert.Equal(store.squids.Concat(store.squids2).ElementAt(squid.index - 9).gameObject, store.storePreSquid);
        // Going back destroys the store and gives the run its camera and end texts again.
        Play.Do("tap SquidUnlockBack", "wait 0.1");
        Assert.True(store == null && m.cam.GetComponent<Camera>().enabled && m.texts.activeSelf);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void TheTutorialHintsItsLessonsAndEndsWithASuperDashAndHardModeHasTheHardDestroyer()
    {
        Play.Launch();
        // A fresh player starts in the tutorial, with health 1000 and the blue screen at alpha
        // 0.6.
        Play.Do(Go);
        Movement m = M;
        TutorialComments hints = m.GetComponent<TutorialComments>();
        Assert.True(Movement.tutorial && hints.WelcomeText.activeSelf && !m.textToDsiable.activeSelf && Movement.health == 1000);
        Assert.Equal(0.6f, hints.blueScreen.GetComponent<SpriteRenderer>().color.a);
        Assert.Contains(Engine.Live(), g => g.name == "Tutorial Course(Clone)");
        // Exit leaves the tutorial for the menu.
        Assert.Contains("Scene 1 loaded", Play.Do("tap Exit"));
        // On the second try, a tap clears the welcome hint and the blue screen.
        Play.Do("tap Retry", "wait 1", "tap", "wait 1");
        m = M;
        hints = m.GetComponent<TutorialComments>();
        Assert.Equal(0, hints.blueScreen.GetComponent<SpriteRenderer>().color.a);
        // Four dashes of 4 units each reach x 16 and the first lesson at speed 2.5.
        for (int i = 0; i < 4; i++) Play.Do("tap", "wait 0.8");
        Assert.Equal(16, m.transform.position.x);
        Assert.Equal("第一课：\n \n选择正确的道路", hints.WelcomeText.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(2.5f, m.moveSpeed);
        // Four gates and the welcome hint are counted, then this hint once it has faded.
        Assert.Equal(5, m.gateCount);
        Play.Do("tap", "wait 1");
        Assert.Equal(6, m.gateCount);
        // The squid waits for full speed and a height window that lines up the final gates. The
        // triple tap then super-dashes to x 48, which ends the tutorial and saves Tutorial 1.
        Until(() => m.moveSpeed == 3.8f && m.transform.position.y > -0.4f && m.transform.position.y < 0.7f, 3);
        Play.Do("tap", "tap", "tap");
        Until(() => m.moveSpeed == 0, 5);
        Assert.Equal(48, m.transform.position.x, 1);
        Assert.True(!Movement.tutorial && m.texts.activeSelf && m.firework.activeSelf);
        Assert.Equal(1, Play.Pref("Tutorial"));
        // Tutorial 3 is hard mode: the hard destroyer replaces the normal one and the run starts
        // at speed 4.2. The destroyer ends the run within 8 units of the squid.
        Normal(1, ("Tutorial", 3));
        m = M;
        Assert.True(m.hard && m.destroyer == m.hardDestroyer.transform && m.hardDestroyer.activeSelf && m.moveSpeed == 4.2f);
        Until(() => m.moveSpeed == 0, 10);
        Assert.InRange(m.transform.position.x - m.destroyer.position.x, 0, 8);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void FiftyInARunsFirstFiftySecondsIsAnAchievementAndABestAboveFortyIsSharedNextStart()
    {
        Launch(1);
        // A 51-second wait in the menu comes first, so timeSinceLevelLoad below 50 can only count
        // time spent in the run scene.
        Play.Do("wait 51", "tap Retry", "wait 0.5");
        Movement m = M;
        while (m.score < 50) Pass();
        Assert.True(Time.timeSinceLevelLoad < 50);
        // The expression isolates Skilled's sixth digit. For example, 100001 % 1000000 = 100001, /
        // 100000 = 1, × 100000 = 100000.
        Assert.Equal(100000, Play.Pref("Skilled") % 1000000 / 100000 * 100000);
        End();
        Assert.Equal(m.score, Play.Pref("Highscore"));
        // A best above forty lets Screenshot save a 3840x2160 image into the data folder and share
        // it.
        string shared = Play.Do("tap Screenshot", "wait 0.5");
        Assert.Contains("Screenshot saved: screenshot.png (3840x2160)", shared);
        Assert.Contains("Share sheet \"分享你的得分\": action ACTION_SEND, type image/jpeg", shared);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Play.Data, "screenshot.png")));
        // The next start also opens the share sheet, more than 1.5 s after Retry but within the
        // following second.
        Assert.DoesNotContain("Share sheet", Play.Do("tap Retry", "wait 1.5"));
        Assert.Contains("Share sheet", Play.Do("wait 1"));
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void AfterTwentyFiveRunsTheEndScreenAsksForARating()
    {
        Normal(1, ("RateUs", 24));
        Movement m = M;
        // This end raises RateUs from 24 to 25 without asking.
        End();
        Assert.True(m.rateButton == null && m.playButton.activeSelf);
        Assert.Equal(25, Play.Pref("RateUs"));
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        End();
        // The next end, with RateUs at 25, shows the rating panel in place of the end texts.
        Assert.True(m.rateButton.activeSelf && !m.texts.activeSelf && !m.playButton.activeSelf);
        Assert.Contains("OpenURL: https://developers.facebook.com/", Play.Do("tap Rate"));
        // No sets RateUs to 60 and brings the end texts back. Escape then loads the menu.
        Play.Do("tap No", "wait 0.1");
        Assert.Equal(60, Play.Pref("RateUs"));
        Assert.True(m.rateButton == null && m.texts.activeSelf && m.playButton.activeSelf);
        Assert.Contains("Scene 1 loaded", Play.Do("key Escape"));
        Normal(1, ("RateUs", 25));
        m = M;
        End();
        // Remind resets RateUs to 0.
        Play.Do("tap Remind", "wait 0.1");
        Assert.Equal(0, Play.Pref("RateUs"));
        Assert.True(m.rateButton == null && m.texts.activeSelf);
        Assert.Equal(0, Engine.Errors);
    }
}
