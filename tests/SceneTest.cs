using System;
using System.Collections.Generic;
using AppAdvisory.VSRATE;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state (PlayerPrefs, Time, the scene) is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty scene and fresh saves, and records the GameEvents raised.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<GameState> events = new List<GameState>();

    protected SceneTest()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
        RateUsManager.ShowRateUs(false);
        AdsManager.Instance.grantReward = false;
        GameEvents.onGameEvent += Record;
    }

    private void Record(GameState state, MonoBehaviour sender) => events.Add(state);

    public void Dispose() => GameEvents.onGameEvent -= Record;

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
}
