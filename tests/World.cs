using System;
using PreviewLabs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's world is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a new world, with no saved progress, through the example's scenes.</summary>
static class World
{
    static World()
    {
        Scenes.Register();
    }

    public static void Start(string scene = "Menu", Action saved = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        saved?.Invoke();
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene(scene);
        Host.Frames(1);
    }

    /// <summary>From the menu, Play: the loading screen, the interstitial, then the round's first frame.</summary>
    public static GamePlay Round(Action saved = null)
    {
        Start("Menu", saved);
        Host.Click("btnPlay");
        Host.Frames(3);
        return GamePlay.Instance;
    }

    public static string Text(string name) => Host.Named<UnityEngine.UI.Text>(name).text;

    /// <summary>Leaves the leader with no followers.</summary>
    public static void Strip(MoveController leader)
    {
        foreach (AIMove follower in leader.ais) UnityEngine.Object.Destroy(follower.gameObject);
        leader.ais.Clear();
    }
}
