// The start: plays the Unity engine's part for the game's scripts. It builds the scenes, runs frames, and hands the
// user's keys and button presses on, one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;

// Each command's frame moves the clocks on by this quarter second, so "wait 1" runs four frames,
// at t = 0, 0.25, 0.5 and 0.75.
const float frameLength = 0.25f;
// Set before the first LoadLevel so that the Splash scene's objects get built.
Engine.SceneLoaded = Scenes.Build;
// Reading Ads.Instance creates the ad manager before any level loads; the tests show it survives
// later level loads.
_ = Ads.Instance;
Application.LoadLevel("Splash");
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    // The appended "" makes a blank line read as the "" command and lets "key" alone parse "" and
    // fail into the catch, not index past the end; "pref Coin" still overruns words[2] and is
    // caught too.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
    try
    {
        switch (words[0])
        {
            case "key": Engine.Frame(frameLength, Enum.Parse<KeyCode>(words[1], true)); break;
            // Calls a public TitleManager method by name on the last built title; an unknown name
            // makes GetMethod return null, and the NullReferenceException is caught below.
            case "click": typeof(TitleManager).GetMethod(words[1]).Invoke(Scenes.title, null); Engine.Frame(frameLength); break;
            case "wait": for (float t = 0; t < float.Parse(words[1]); t += frameLength) Engine.Frame(frameLength); break;
            case "load": Application.LoadLevel(words[1]); Engine.Frame(frameLength); break;
            case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
            // Creating the dictionary on first use makes every later ParseConfig.GetAsync succeed;
            // values are always bools here.
            case "config": (ParseConfig.ServerParameters ??= new Dictionary<string, object>())[words[1]] = bool.Parse(words[2]); break;
            case "offline": Advertisement.adsAvailable = AdMobAndroid.adsAvailable = false; break;
            case "": break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }
    catch (Exception e)
    {
        // Methods called through reflection throw TargetInvocationException, so the inner
        // exception's message is the useful one.
        Console.WriteLine("Can't do that: " + (e.InnerException ?? e).Message);
    }
}
// Reached on Application.Quit or at the end of input.
Console.WriteLine("Coins: " + GameData.LoadCoin());

/// <summary>Builds each scene's objects, as its scene file would.</summary>
public static class Scenes
{
    public static TitleManager title;

    /// <summary>
    /// Runs from Application.LoadLevel through Engine.SceneLoaded; any other level name builds
    /// nothing.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "Splash")
            new GameObject("Splash").AddComponent<ControlScene>().sfxButton = new AudioClip { name = "click" };
        else if (level == "Title")
        {
            title = new GameObject("Title").AddComponent<TitleManager>();
            (title.scnShop, title.scnGamePlay, title.leaderboardId) = ("Shop", "GamePlay", "HighScores");
            // The characters are listed in the order of the SelectPlayer pref's index, so a saved
            // 2 means "Robot", and all start hidden.
            title.PlayerSelected = new[] { "Runner", "Cat", "Robot" }.Select(name => new GameObject(name)).ToArray();
            Array.ForEach(title.PlayerSelected, character => character.SetActive(false));
        }
    }
}
