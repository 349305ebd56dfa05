/*
 * Sets "Skilled" to 1000000101 before the preloader's first frame, with scene 0 left unloaded so
 * nothing reads the value earlier. It checks that the set decimal digits (1st, 3rd and 10th from
 * the right) become achievements 1, 3 and 10, and that scene 1 is loaded next.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void PreloaderDecodesSkilledIntoFlagsAndRequestsTheMenu()
    {
        Play.Launch(loadScene0: false);
        PlayerPrefs.SetInt("Skilled", 1000000101);
        new GameObject("Preloader").AddComponent<Preloader>();
        Engine.Frame();
        Assert.True(Preloader.achievement1 && Preloader.achievement3 && Preloader.achievement10);
        Assert.False(Preloader.achievement2 || Preloader.achievement4 || Preloader.achievement5 || Preloader.achievement6
            || Preloader.achievement7 || Preloader.achievement8 || Preloader.achievement9);
        Assert.Equal(1, Engine.Scene);
    }
}
