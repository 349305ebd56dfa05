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

    /// <summary>Taps when the gate ahead is shut at the squid's height, then waits for the jerk back (or the end).</summary>
    static void Crash()
    {
        Movement m = M;
        Until(() => Live(m) && (Ice(m, 1.5f, 2.5f) || !Ice(m, 1.5f, 2.5f, 20)), 5);
        Play.Do("tap");
        Until(() => m.dash == 0 || m.moveSpeed == 0, 2);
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
        Play.Do("wait 0.05");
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
}
