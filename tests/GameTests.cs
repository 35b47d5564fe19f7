using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts share static state (the Ads singleton, its counter, PlayerPrefs), so the tests run one at a time and
// each sets what it relies on. Frames are a quarter second long, so the clocks add up exactly.
public class GameTests
{
    static string Run(string input, Action act)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(input));
        act();
        return output.ToString();
    }

    static int Count(string output, string text) => output.Split(text).Length - 1;

    [Fact]
    public void AnyKeyClicksThenLoadsShopHalfASecondLaterAndEscapeQuits()
    {
        Application.LoadLevel("Splash");
        new GameObject("Splash").AddComponent<ControlScene>().sfxButton = new AudioClip { name = "click" };
        var output = Run("", () =>
        {
            Engine.Frame(0.25f, KeyCode.Space);
            Engine.Frame(0.25f, KeyCode.Space);
        });
        Assert.Equal(1, Count(output, "Sound: click"));
        Assert.Equal("Splash", Application.loadedLevelName);
        output = Run("", () => Engine.Frame(0.25f, KeyCode.Escape));
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Contains("Application quit", output);
    }
}
