// Scene 2, the run: each job played from the start (scene 0, the menu, Retry) with the start's
// commands. A returning player's saved progress is seeded before the launch that plays it; a
// helper taps when a dash clears the ice ahead, as a player would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static readonly string[] Go = { "wait 1", "tap Retry", "wait 0.5" };

    internal static Movement M => UnityEngine.Object.FindObjectOfType<Movement>();

    /// <summary>A launch with the prefs a former launch saved (past the tutorial unless they say otherwise).</summary>
    internal static void Launch(int seed, params (string key, int value)[] prefs)
    {
        Play.Launch();
        PlayerPrefs.SetInt("Tutorial", 1);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        Play.Launch(Play.Data, seed);
    }

    /// <summary>Launch, then the menu's play button.</summary>
    internal static string Normal(int seed = 1, params (string key, int value)[] prefs)
    {
        Launch(seed, prefs);
        return Play.Do(Go);
    }

    internal static void Until(Func<bool> done, float seconds = 10)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Play.Do("wait 0.016");
    }

    static bool Live(Movement m) => m.moveSpeed > 1 && m.dash == 0;

    /// <summary>Taps once a dash at the squid's height would clear the ice ahead, then waits for the landing.</summary>
    internal static void Pass()
    {
        Movement m = M;
        Until(() => Live(m) && !Ice(m, -0.4f, 4.5f), 3);
        Play.Do("tap");
        Until(() => m.dash == 0, 1);
    }

    /// <summary>Dashes into the gate ahead where it is shut, and waits for the jerk back (or the end).</summary>
    static float Crash()
    {
        Movement m = M;
        float x = 0;
        for (int health = Movement.health, i = 0; Movement.health == health && m.moveSpeed != 0 && i < 9; i++)
        {
            Until(() => Live(m) && (Ice(m, 1.5f, 2.5f, 0.2f) || !Ice(m, 1.5f, 2.5f, 20)), 5);
            x = m.transform.position.x;
            Play.Do("tap");
            Until(() => m.dash == 0 || m.moveSpeed == 0, 2);
        }
        return x;
    }

    /// <summary>Crashes until the end screen is up.</summary>
    static void End()
    {
        Movement m = M;
        while (m.moveSpeed != 0 && Movement.health < 3) Crash();
        Until(() => m.moveSpeed == 0, 2);
        Play.Do("wait 1.5");
    }

    /// <summary>Ice or a barrier between x+from and x+to at the squid's height.</summary>
    internal static bool Ice(Movement m, float from, float to, float reach = 0.45f)
    {
        Vector3 p = m.transform.position;
        return Engine.Colliders().Any(c =>
        {
            if (c.tag != "IceBlock" && c.tag != "Barrier") return false;
            c.Bounds(out Vector2 min, out Vector2 max);
            return min.x < p.x + to && max.x > p.x + from && min.y < p.y + reach && max.y > p.y - reach;
        });
    }

    /// <summary>Puts a scene object in the squid's way, as Movement's spawner does, and runs a frame.</summary>
    static void Touch(GameObject pickup)
    {
        pickup.transform.position = M.transform.position;
        pickup.SetActive(true);
        Play.Do("wait 0.016");
    }

    /// <summary>Taps n times at once when the first n-1 gates ahead share a height the squid is at.</summary>
    static void Combo(int n)
    {
        Movement m = M;
        var gates = m.sixIceBlocks.Take(n - 1).Select(g => g.transform.position.y).ToArray();
        float low = gates.Max() - 1, high = gates.Min() + 1;
        Assert.True(low < high);
        Until(() => Live(m) && m.transform.position.y > low && m.transform.position.y < high, 3);
        for (int i = 0; i < n; i++) Play.Do("tap");
    }

    static bool Active(GameObject go) => go != null && go.activeInHierarchy;

    [Fact]
    public void RunStartDressesTheSquidInTheSavedSkinOrTheTrialOne()
    {
        Launch(1, ("Index", 3), ("BoughtTrail", 100), ("TriedRounds", 1), ("TryTenRound", 5));
        Retry.sideBar = true;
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
        Assert.Equal("Skin3", m.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 10).Where(i => follow.trails[i].activeSelf));
        Assert.True(follow.line.activeSelf);
        End();
        // A trail tried in the store: this run only.
        Preloader.tryTrail = true;
        Preloader.tryIndex = 7;
        Play.Do("tap Retry", "wait 0.5");
        m = M;
        follow = UnityEngine.Object.FindObjectOfType<CamFollow>();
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
        for (int i = 0; i < 80; i++, Play.Do("wait 0.016"))
        {
            low = Math.Min(low, m.transform.position.y);
            high = Math.Max(high, m.transform.position.y);
        }
        Assert.True(low < -4 && high > 3, $"{low} {high}");
        Assert.Equal(0, m.transform.position.x);
        Until(() => Live(m) && !Ice(m, -0.4f, 4.5f));
        Play.Do("tap", "wait 0.5");
        Assert.Equal(4.1f, m.dashPos);
        Assert.Equal(4, m.transform.position.x, 3);
        Assert.Equal(1, m.score);
        Assert.Contains(m.sixIceBlocks, g => g.activeSelf && Math.Abs(g.transform.position.x - 18) < 0.01f);
        float destroyer = m.destroyer.position.x;
        while (m.score < 40) Pass();
        Play.Do("wait 0.7");
        Assert.Equal(4.2f, m.moveSpeed);
        Assert.Equal("" + m.score, m.showScore.text);
        Assert.True(m.destroyer.position.x > destroyer + 10);
        Assert.InRange(Camera.main.transform.position.x - m.transform.position.x, 2.5f, 4.5f);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void PickupsDoWhatTheirTagsSay()
    {
        Normal(1);
        Movement m = M;
        Touch(m.allBlueSquids[0]);
        Until(() => !m.allBlueSquids[0].activeSelf, 3);
        Assert.Equal(5, Movement.coinCount);
        Crash();
        Assert.False(m.secHealth.activeSelf);
        Touch(m.preHealth);
        Assert.True(m.secHealth.activeSelf && Movement.health == 2);
        Assert.Equal(10000, Play.Pref("Beginner"));
        float x = m.transform.position.x;
        int score = m.score;
        Touch(m.preDash);
        Play.Do("wait 0.7");
        Assert.Equal(x + 20, m.transform.position.x, 1);
        Assert.Equal(score + 5, m.score);
        Touch(m.preBigGap);
        Assert.True(m.gapBig);
        Assert.Contains(Engine.Live(), g => g.transform.parent?.parent == m.blockParent && g.GetComponent<Lerping>() != null);
        Touch(m.preMagnet);
        Assert.True(m.magnet.activeSelf && Movement.magnetized);
        GameObject blue = m.allBlueSquids[1];
        blue.transform.position = new Vector3(m.transform.position.x + 2.5f, m.transform.position.y, 0);
        blue.SetActive(true);
        Play.Do("wait 0.1");
        Assert.Equal(m.magnet.transform, blue.GetComponent<Lerping>().target);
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
        Touch(m.cages[0]);
        Until(() => Movement.coinCount == coins + 5, 3);
        Assert.Equal(coins + 5, Movement.coinCount);
        Touch(m.allCoins[0]);
        Assert.Equal(coins + 6, Movement.coinCount);
        Assert.Equal("" + (coins + 6), m.showCoins.text);
        Assert.Contains(m.eightCoinEffects, Active);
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
        float x = Crash();
        Assert.Equal(x, m.transform.position.x, 2);
        Assert.True(Movement.health == 1 && !m.secHealth.activeSelf);
        Transform barrier = Piece(m.barrier).transform.GetChild(2);
        float y = barrier.position.y;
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
        Touch(UnityEngine.Object.Instantiate(m.waste, Vector3.zero, Quaternion.identity));
        Touch(m.preDash);
        Play.Do("wait 0.7");
        Assert.Equal(3.8f, m.moveSpeed, 3);
        Assert.False(m.slow);
        Teleport teleport = Piece(m.iceTeleport).GetComponentInChildren<Teleport>();
        Play.Do("tap");
        Until(() => m.dash == 0, 1);
        Assert.Equal(teleport.teleportPos, m.transform.position.y, 3);
        Assert.True(m.transform.position.x > teleport.transform.position.x);
        Until(() => m.moveSpeed == 0, 30);
        Assert.True(m.texts.activeSelf);
        Assert.InRange(m.destroyer.position.x - m.transform.position.x, -1.5f, 1);
        Assert.Equal(0, Engine.Errors);
    }

    [Fact]
    public void ThreeTapsToAWallSuperDashAndFourAlsoShield()
    {
        Normal(24);
        Movement m = M;
        Combo(3);
        Until(() => m.combo == 0, 3);
        Assert.True(m.comments.activeSelf && !m.fourComments.activeSelf);
        int gates = m.blockParent.childCount;
        Play.Do("wait 0.5");
        Assert.Equal(32, m.transform.position.x, 1);
        Assert.Equal(8, m.score);
        Assert.Equal(gates + 4, m.blockParent.childCount);
        Assert.Equal(Enumerable.Range(0, 4).Select(i => 34f + 4 * i), m.blockParent.children.Skip(gates).Select(g => g.position.x));
        Assert.NotEqual(100, Movement.health);
        Normal(10);
        m = M;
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
        Assert.Equal(1, Play.Pref("Skilled"));
        Assert.True(Preloader.canCollect && m.notification.activeSelf);
        Play.Do("wait 1");
        Assert.Equal(10.7f, m.notification.transform.localPosition.y, 2);
        Assert.True(m.achievementText.gameObject.activeSelf);
        Assert.Equal("第一次施展了4连冲", m.achievementText.text);
        Play.Launch(Play.Data, 14);
        Play.Do(Go);
        m = M;
        Combo(4);
        Until(() => m.combo == 0, 3);
        Assert.Equal(1, Play.Pref("Skilled"));
        Assert.False(m.notification.activeSelf);
        Assert.Equal(0, Engine.Errors);
    }
}
