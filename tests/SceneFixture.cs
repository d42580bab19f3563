using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using Xunit;

[CollectionDefinition("Scene")]
public class SceneCollection : ICollectionFixture<SceneFixture>
{
}

/// <summary>
/// One scene for the whole test run, started as a new game with the time server stand-in
/// answering through http_proxy and PlayerPrefs in a file of its own.
/// </summary>
public class SceneFixture
{
    public readonly GameObject Root;
    public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json");
    public readonly int TimeServerPort;
    /// <summary>
    /// What the start showed: the splash while waiting, the offline bank, and the screen once
    /// initialized.
    /// </summary>
    public readonly bool SplashShownWhileWaiting;
    public readonly long OfflineBankAtStart;
    public readonly float InitializedAfterSeconds;
    public readonly List<string> ScreenAfterStart;
    float lastClick;

    public SceneFixture()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        TimeServerPort = ((IPEndPoint)TimeServer.Server.Start(0).LocalEndpoint).Port;
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + TimeServerPort);
        Root = GameScene.Build();
        Root.SetActive(true);
        OfflineBankAtStart = Control.Instance.data.GeneralInfo.OfflineTimeBank;
        float start = Time.realtimeSinceStartup;
        EngineHost.RunFrame();
        SplashShownWhileWaiting = Find("UI/Splash").activeSelf && !BlacksmithGUI.Instance.gameInitialize;
        RunUntil(() => BlacksmithGUI.Instance.gameInitialize, 15);
        InitializedAfterSeconds = Time.realtimeSinceStartup - start;
        RunUntil(() => StoreStarted, 15);
        RunFrames(2);
        ScreenAfterStart = EngineHost.TextsOnScreen();
    }

    public static bool StoreStarted
    {
        get { return Soomla.Store.StoreInfo.CurrencyPacks.Count > 0; }
    }

    public GameObject Find(string path)
    {
        return GameScene.Find(Root, path);
    }

    public void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.RunFrame();
        }
    }

    public bool RunUntil(Func<bool> condition, double seconds)
    {
        float end = Time.realtimeSinceStartup + (float)seconds;
        while (!condition())
        {
            if (Time.realtimeSinceStartup > end)
            {
                return false;
            }
            EngineHost.RunFrame();
            System.Threading.Thread.Sleep(10);
        }
        return true;
    }

    /// <summary>
    /// Clicks as a hand does: the game ignores a worker's clicks closer than 0.1 s, so a click
    /// waits (running frames) until 0.11 s after the one before, then a frame runs.
    /// </summary>
    public void Click(string path)
    {
        RunUntil(() => Time.realtimeSinceStartup - lastClick > 0.11f, 1);
        GameObject target = Find(path);
        Assert.True(target != null, "nothing at " + path);
        EngineHost.Click(target);
        lastClick = Time.realtimeSinceStartup;
        EngineHost.RunFrame();
    }

    public List<string> Screen()
    {
        return EngineHost.TextsOnScreen();
    }

    /// <summary>
    /// Puts the game back to a new game (past the tutorial unless told), through the game's own
    /// import. Open windows are closed. State that the save does not hold (spells cast this
    /// session, Upgrades.Multiplier, held keys) is the test's to put back.
    /// </summary>
    public void NewGame(int tutorialId = 5)
    {
        var data = new Data.GameData();
        data.GeneralInfo.LastLoadedVersion = Application.version;
        data.GeneralInfo.TutorialId = tutorialId;
        data.GeneralInfo.OfflineTimeBank = BlacksmithGUI.oneDay;
        Assert.True(Control.Instance.Import(data.Export()));
        foreach (string window in new[] { "UpgradeWindow", "AchievementWindow", "SkillWindow", "GemWindow", "InventoryWindow", "SelectionWindow", "NewsLog", "ConfirmationWindow", "MessageWindow" })
        {
            Find("UI/" + window).SetActive(false);
        }
        RunFrames(1);
    }

    public static string Worker(WorkerType worker)
    {
        return string.Format("UI/Workers/WorkerPanel(Clone)[{0}]", (int)worker);
    }
}
