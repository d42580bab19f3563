/*
 * Checks the scene's system services: saving to two alternating slots and loading the richer one,
 * offline-time credit on restart, import of good and bad strings, reset, inventory display modes
 * and instant selling, analytics, leaderboard submission, the piracy check, number and time
 * formatting, the save library, shared effects, held-button repeats, window handling, the tutorial
 * highlight, layouts and small visual effects. Like the progression tests, it shares one
 * SceneFixture and starts each test from NewGame, restoring unsaved scene state in finally blocks.
 * The offline test starts a second game process with its own prefs file but the fixture's time
 * server port, drives it through standard input and reads its standard output. ExportWithout
 * builds older-style saves by serializing the live data with one key dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Data;
using SharedEffect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utility.CSavable;
using Xunit;

[Collection("Scene")]
public class SystemJobTests
{
    readonly SceneFixture scene;

    public SystemJobTests(SceneFixture scene)
    {
        this.scene = scene;
        scene.NewGame();
    }

    /// <summary>
    /// The copper ore count, which the inventory shows as "Copper ore x N".
    /// </summary>
    static long Ore
    {
        get { return Inventory.Instance[0, ItemType.Ore, -1, 0]; }
    }

    static string Slot(string key)
    {
        // The raw PlayerPrefs string under a save-slot key; an empty string means nothing was
        // saved there.
        return PlayerPrefs.GetString(key);
    }

    [Fact]
    public void GameSavesOnTimerAndFocusLossAndRestartLoadsTheRicherSlot()
    {
        Control.Instance.data.GeneralInfo.Money = 123;
        PlayerPrefs.SetString("SaveFile", string.Empty);
        PlayerPrefs.SetString("SaveFile2", string.Empty);
        // The periodic save must write one slot within 6.5 s of the slots being emptied.
        Assert.True(scene.RunUntil(() => Slot("SaveFile") != string.Empty || Slot("SaveFile2") != string.Empty, 6.5));
        // Only one slot is written by the timer; the other stays empty until the next save.
        Assert.Contains(string.Empty, new[] { Slot("SaveFile"), Slot("SaveFile2") });
        // The focus loss saves to the slot the timer did not.
        EngineHost.ApplicationFocus(false);
        foreach (string key in new[] { "SaveFile", "SaveFile2" })
        {
            var saved = new GameData();
            // After the focus loss both slots import, and both hold the money set at the start.
            Assert.True(saved.Import(Slot(key)));
            Assert.Equal(123, saved.GeneralInfo.Money);
        }

        Inventory.Instance[0, ItemType.Ore, -1, 0] = 4;
        Achievements.Instance[AchievementType.Money].StatValue = 2000;
        string rich = Control.Instance.Export();
        scene.NewGame();
        Inventory.Instance[0, ItemType.Ore, -1, 0] = 1;
        Achievements.Instance[AchievementType.Money].StatValue = 500;
        string poor = Control.Instance.Export();
        // The rich save beats the poor one on both the Money stat and ore, and the two orders
        // prove the choice does not rest on which slot holds it.
        foreach (string[] slots in new[] { new[] { poor, rich }, new[] { rich, poor } })
        {
            scene.NewGame();
            PlayerPrefs.SetString("SaveFile", slots[0]);
            PlayerPrefs.SetString("SaveFile2", slots[1]);
            // The data is reset between rounds, so any 2000 and 4 seen come only from the load.
            Assert.True(Control.Instance.Load());
            Assert.Equal(2000, Control.Instance.data.AchievementInfo.Money);
            Assert.Equal(4, Ore);
        }
        // A mining click after loading adds to the loaded stack, 4 + 1 = 5, so the live inventory,
        // not only the data, took the load.
        scene.Click(SceneFixture.Worker(WorkerType.miner) + "/Action");
        scene.Click("UI/Menu/Inventory");
        Assert.Contains("Copper ore x 5", scene.Screen());
    }

    [Fact]
    public async Task RestartCreditsOfflineTimeFromTheDeviceClockThenFromTheTimeServer()
    {
        // The fixture's own start was a first play: the time server answered and the store started.
        Assert.True(TimeUtility.InternetTime > 0);
        Assert.True(SceneFixture.StoreStarted);

        long now = (long)TimeUtility.LocalTime;
        var save = new GameData();
        save.GeneralInfo.LastLoadedVersion = Application.version;
        save.GeneralInfo.TutorialId = 5;
        // By the device clock the save is 600 s old; by the server clock it is 100000 s old, with
        // 300 s left in the bank.
        save.GeneralInfo.LocalTime = now - 600;
        save.GeneralInfo.Time = now - 100000;
        save.GeneralInfo.OfflineTimeBank = 300;
        save.MinerInfo.AutoLevel = 1;
        string exported = save.Export();
        string prefs = Path.Combine(Path.GetTempPath(), "game-offline-" + Guid.NewGuid() + ".json");
        // Both slots hold the same save in a prefs file of the restarted game's own, so the test's
        // prefs are not touched.
        File.WriteAllText(prefs, JsonSerializer.Serialize(new Dictionary<string, string> { { "SaveFile", exported }, { "SaveFile2", exported } }));
        try
        {
            // The host path from the environment is used when set, otherwise "dotnet" is taken
            // from PATH.
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetTempPath(),
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
            start.ArgumentList.Add("5");
            start.Environment["PLAYERPREFS_FILE"] = prefs;
            // The restarted game asks the fixture's time server for the time, through the same
            // proxy setting the fixture uses.
            start.Environment["http_proxy"] = "http://127.0.0.1:" + scene.TimeServerPort;
            string output;
            using (Process game = Process.Start(start))
            {
                // Output is read while the game runs, so a full pipe cannot stall the process
                // before it exits.
                var reading = game.StandardOutput.ReadToEndAsync();
                // Each input line is a command: the first clicks the inventory menu button, and
                // "screen" prints the screen texts after a "--- screen ---" marker.
                game.StandardInput.Write("UI/Menu/Inventory\nscreen\n");
                // Closing input leaves no further commands, and the test then waits for the
                // process to exit.
                game.StandardInput.Close();
                if (!game.WaitForExit(60000))
                {
                    // After 60 s the process and any children are killed, and the test fails.
                    game.Kill(true);
                    Assert.Fail("the restarted game did not end");
                }
                output = await reading;
            }

            // 600 s away by the device clock, capped by the bank of 300.
            Assert.Contains("300 second added (L)", output);
            // The server's gap of 100000 s first refills the emptied bank to one day; the rest is credited.
            Match internet = Regex.Match(output, @"(\d+) second added \(I\)");
            Assert.True(internet.Success, output);
            long credited = long.Parse(internet.Groups[1].Value);
            // 100000 − 86400 = 13600, and up to 60 s more is allowed for the time the restart
            // took.
            Assert.InRange(credited, 13600, 13660);
            // Auto level 1 mines one work a second; Copper ore costs 3. The game also played a few seconds.
            string[] lastScreen = output.Substring(output.LastIndexOf("--- screen ---")).Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
            // The expected count turns both credits into ore at three works each, and n from 0 to
            // 4 covers the seconds the game ran.
            Assert.True(Enumerable.Range(0, 5).Any(n => lastScreen.Contains("Copper ore x " + NiceNumber.Print((299 + credited) / 3 + n))), output);

            // Any slot that differs from the seeded save was written by the restarted game.
            List<string> written = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(prefs)).Values.Where(slot => slot != exported).ToList();
            Assert.NotEmpty(written);
            foreach (string slot in written)
            {
                var left = new GameData();
                Assert.True(left.Import(slot));
                // Every slot it wrote records the bank refilled to one day.
                Assert.Equal(BlacksmithGUI.oneDay, left.GeneralInfo.OfflineTimeBank);
            }
        }
        finally
        {
            File.Delete(prefs);
        }
    }

    [Fact]
    public void ExportedSaveImportsBackAndBadStringsChangeNothing()
    {
        Inventory.Instance[0, ItemType.Ore, -1, 0] = 3;
        Control.Instance.data.GeneralInfo.Money = 42;
        string save = Control.Instance.Export();
        scene.NewGame();
        Assert.Equal(0, Ore);

        Assert.True(Control.Instance.Import(save));
        var otherKind = new MemoryStream();
        // A well-formed binary stream whose root is OptionsData rather than GameData, encoded
        // below as a third bad string.
        new BinaryFormatter().Serialize(otherKind, new OptionsData());
        // The three bad strings are not base64, base64 that is not a binary stream, and a stream
        // holding the wrong type.
        foreach (string bad in new[] { "not a save!", Convert.ToBase64String(Encoding.UTF8.GetBytes("garbage")), Convert.ToBase64String(otherKind.ToArray()) })
        {
            Assert.False(Control.Instance.Import(bad));
            // A refused import must also end its loading state, not leave it set.
            Assert.False(Control.Instance.IsLoading);
        }
        // The earlier good import stays in effect: 3 ore and 42 money.
        Assert.Equal(3, Ore);
        Assert.Equal(42, Control.Instance.data.GeneralInfo.Money);
        scene.Click("UI/Menu/Inventory");
        Assert.Contains("Copper ore x 3", scene.Screen());
    }

    [Fact]
    public void ResetStartsEverythingOver()
    {
        // The GameData is captured before the reset and asserted after it, so the reset must clear
        // this same object.
        GameData data = Control.Instance.data;
        data.GeneralInfo.Money = 5000;
        data.GeneralInfo.AscensionTransferedMoney = 2e9;
        data.MinerInfo.ManualLevel = 3;
        data.BlacksmithInfo.SelectionId = 3;
        data.BlacksmithInfo.MaxSelectionId = 3;
        data.EnchanterInfo.BasicAscensionSkillLevel = 1;
        Control.Instance.ReloadData();
        Inventory.Instance[0, ItemType.Ore, -1, 0] = 7;
        Achievements.Instance[AchievementType.Money].StatValue = 5000;
        scene.RunFrames(1);
        // Blacksmith selection 3 shows a shield instead of the dagger.
        Assert.Contains("Copper Shield", scene.Screen());

        Control.Instance.ResetData();
        scene.RunFrames(1);
        Assert.Equal(0, data.GeneralInfo.Money);
        Assert.Equal(0, Ascension.Instance.Level);
        Assert.Equal(0, Ore);
        Assert.Equal(0, Upgrades.Instance[WorkerType.miner, UpgradeType.Manual].Level);
        Assert.Equal(0, AscensionSkills.Instance[WorkerType.enchanter, AscensionSkillType.Basic].Level);
        Assert.Equal(0, Achievements.Instance[AchievementType.Money].StatValue);
        Assert.Equal(0, data.BlacksmithInfo.MaxSelectionId);
        // With selections cleared, the blacksmith is back on the dagger.
        Assert.Contains("Copper Dagger", scene.Screen());
        Assert.DoesNotContain("Copper Shield", scene.Screen());
    }

    [Fact]
    public void InventoryListsStacksByDisplayModeAndSellsAStackAtOnce()
    {
        const string panel = "UI/InventoryWindow/Panel/";
        Inventory.Instance[0, ItemType.Ore, -1, 0] = 4;
        Inventory.Instance[0, ItemType.Equipment, -1, 0] = 2;
        Inventory.Instance[0, ItemType.Equipment, -1, 3] = 1;
        try
        {
            scene.Click("UI/Menu/Inventory");
            scene.Click(panel + "DisplayMode");
            scene.Click(panel + "DisplayModeWindow/Full");
            // The chosen display mode is stored in the save's options.
            Assert.Equal((int)InventoryDisplayModeType.Full, Control.Instance.data.Options.InventoryDisplayMode);
            Assert.Subset(new HashSet<string>(scene.Screen()), new HashSet<string> { "Copper ore x 4", "Copper Dagger x 2", "Copper Dagger +3 x 1" });

            scene.Click(panel + "DisplayModeWindow/Classic");
            Assert.Equal((int)InventoryDisplayModeType.Classic, Control.Instance.data.Options.InventoryDisplayMode);
            // Classic shows one stack per item with its best modifier, so the plain daggers are
            // hidden while the +3 stack exists.
            Assert.Subset(new HashSet<string>(scene.Screen()), new HashSet<string> { "Copper ore x 4", "Copper Dagger +3 x 1" });
            Assert.DoesNotContain("Copper Dagger x 2", scene.Screen());

            // The best equipment stack, the +3 dagger, is what the instant sale targets.
            IItemModel best = Inventory.Instance.GetBestModifier(0, ItemType.Equipment, -1);
            double value = InstantSeller.GetInstantSellValue(best);
            double money = Control.Instance.data.GeneralInfo.Money;
            Assert.True(value > 0);
            InstantSeller.SellItem(best);
            scene.RunFrames(1);
            Assert.Equal(money + value, Control.Instance.data.GeneralInfo.Money);
            Assert.Equal(0, Inventory.Instance[0, ItemType.Equipment, -1, 3]);
            // Once the +3 stack is sold, Classic falls back to the plain daggers.
            Assert.Contains("Copper Dagger x 2", scene.Screen());
            // A second sale of the sold stack finds nothing left.
            InstantSeller.SellItem(best);
            Assert.Equal(money + value, Control.Instance.data.GeneralInfo.Money);

            // A load lets go of the models it replaces.
            WeakReference replaced = OreModel();
            // An export followed by an import replaces every model, so the old ore model must
            // become collectable.
            Assert.True(Control.Instance.Import(Control.Instance.Export()));
            // The collection runs twice around the finalizer wait, so objects freed by finalizers
            // are also gone.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(replaced.IsAlive);
            Assert.Contains("Copper ore x 4", scene.Screen());
        }
        finally
        {
            // The display-mode popup is not among the windows NewGame closes, so it is hidden
            // here.
            scene.Find(panel + "DisplayModeWindow").SetActive(false);
        }
    }

    /// <summary>
    /// With no inlining, the test's own frame never holds a strong reference to the model, which
    /// would keep it alive.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static WeakReference OreModel()
    {
        return new WeakReference(Inventory.Instance.GetBestModifier(0, ItemType.Ore, -1));
    }

    [Fact]
    public void AnalyticsReceiveEventsTimingsAndExceptionsUnlessOptedOut()
    {
        // The analytics client keeps every message it sends, so the test compares only what came
        // after the count taken below.
        List<string> sent = GAPeriodicReport.Instance.googleAnalytics.Sent;
        GeneralInfoData info = Control.Instance.data.GeneralInfo;
        info.TimeOfFirstPlay = 1000;
        info.Time = 5000;
        // 1e9 transferred gives ascension level 1, which yields a point for the skill applied
        // below.
        info.AscensionTransferedMoney = 1e9;
        Control.Instance.ReloadData();
        IAscensionSkill skill = AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Basic];
        int before = sent.Count;

        GAPeriodicReport.Instance.ReportException("Test failure", false);
        GAPeriodicReport.Instance.PremiumBuy("100");
        Achievements.Instance[AchievementType.Money].StatValue = 1000;
        skill.ApplySkill();
        // 5000 − 1000 = 4000 s of play is the value of the premium event and the interval of the
        // rank timing; the event's label names Money rank 0, the rank held before it rose.
        Assert.Equal(new[]
        {
            "LogException description=Test failure fatal=False",
            "LogEvent category=Premium Buy action=100 label=Money Achiev. 0 value=4000",
            "LogTiming category=Money Achievement interval=4000 name=Rank 1 label=Rank 1",
            "LogEvent category=Ascension Skills action=miner Basic Increased label=Skill increased value=1",
        }, sent.Skip(before));

        // With opt-out on, nothing is sent, yet the skill still rises to level 2.
        Control.Instance.data.Options.GAOptOut = true;
        before = sent.Count;
        GAPeriodicReport.Instance.ReportException("Test failure", false);
        GAPeriodicReport.Instance.PremiumBuy("100");
        Achievements.Instance[AchievementType.Money].StatValue = 1e6;
        skill.ApplySkill();
        Assert.Equal(2, skill.Level);
        Assert.Equal(before, sent.Count);
    }

    [Fact]
    public void LeaderboardSendsNothingFromADesktopBuild()
    {
        BuildType buildType = Control.Instance.buildType;
        int before = Kongregate.SubmittedStats.Count;
        try
        {
            // The build type is switched to the leaderboard build and restored in finally, because
            // other tests read it.
            Control.Instance.buildType = BuildType.Kongregate;
            Achievements.Instance[AchievementType.Money].StatValue = 1e6;
            Assert.True(Achievements.Instance[AchievementType.Money].Level > 0);
            BlacksmithGUI.Instance.kongScore.Submit();
            // Even with a rank to report, no stat is submitted.
            Assert.Equal(before, Kongregate.SubmittedStats.Count);
        }
        finally
        {
            Control.Instance.buildType = buildType;
        }
    }

    [Fact]
    public void PiracyCheckPassesEveryBuildOutsideTheWeb()
    {
        Assert.False(BlacksmithGUI.Instance.isPirated);
        // A build name with an empty list of allowed hosts is not reported as pirated.
        Assert.False(Utility.IsPiratedOnTheWeb.IsPirated("Build.unity3d", new List<string>()));
    }

    [Fact]
    public void NumbersTimesAndNamesAreFormattedForTheScreen()
    {
        // Three significant digits by default: 1234567 prints as "1.23M" and 12345 as "12.3K".
        Assert.Equal("1.23M", NiceNumber.Print(1234567));
        Assert.Equal("12.3K", NiceNumber.Print(12345));
        Assert.Equal("999", NiceNumber.Print(999));
        Assert.Equal("-1.23M", NiceNumber.Print(-1234567));
        // With four digits the Variable style groups them as "1,234K", while Fixed with six adds
        // two decimals.
        Assert.Equal("1,234K", NiceNumber.Print(1234567, 4, PrefixType.ShortScaleAbreviation, DigitType.Variable));
        Assert.Equal("123K", NiceNumber.Print(123456));
        Assert.Equal("1,234.56K", NiceNumber.Print(1234567, 6, PrefixType.ShortScaleAbreviation, DigitType.Fixed));
        // 3725 s is 1 h, 2 min and 5 s; 90061 s is 1 d, 1 h, 1 min and 1 s; PrintMinute drops the
        // seconds.
        Assert.Equal("1h02m05s", NiceTime.Print(3725));
        Assert.Equal("1d01h01m01s", NiceTime.Print(90061));
        Assert.Equal("1h02m", NiceTime.PrintMinute(3725));
        Assert.Equal("Copper", StringUtils.UppercaseFirst("copper"));
        // Null gives an empty string rather than an exception.
        Assert.Equal(string.Empty, StringUtils.UppercaseFirst(null));
    }

    [Fact]
    public void NiceNumberDefaultsPassItsOwnChecks()
    {
        // The failed check is written to the console, which Captured collects.
        Assert.DoesNotContain("Assert failed", Captured(() => NiceNumber.Print(1234567)));
        // The check does report: Fixed with a digit count that is not a multiple of 3.
        Assert.Contains("Assert failed", Captured(() => NiceNumber.Print(1234567, 4, PrefixType.ShortScaleAbreviation, DigitType.Fixed)));
    }

    [Fact]
    public void SaveLibraryLoadsASubclassFieldsAndRefusesTypesFromOtherAssemblies()
    {
        var save = new SampleSave { Gold = 42 };
        save.Items.List.AddRange(new[] { 5, 6 });
        save.Slots.Array = new[] { 7, 8 };
        // IsFirstLoad is true until the first Save writes the key.
        Assert.True(save.IsFirstLoad());
        save.Save();
        Assert.False(save.IsFirstLoad());
        // Save stores the same string that Export produces, under SaveName.
        Assert.Equal(save.Export(), PlayerPrefs.GetString("SampleSave"));

        // The subclass is the test assembly's, so its assembly is admitted beside the game's.
        var loaded = new SampleSave();
        Assert.True(loaded.Load());
        Assert.Equal(42, loaded.Gold);
        Assert.Equal(new[] { 5, 6 }, loaded.Items.List);
        // A shorter saved array keeps the defaults past its end.
        Assert.Equal(new[] { 7, 8, 3 }, loaded.Slots.Array);

        // A core type outside System.Collections.Generic stays refused.
        save.Extra = new System.Text.StringBuilder("x");
        var refused = new SampleSave();
        bool accepted = true;
        // The refused type is named on the console, and Import returns false.
        Assert.Contains("Type \"System.Text.StringBuilder", Captured(() => accepted = refused.Import(save.Export())));
        Assert.False(accepted);
        Assert.False(refused.Import("not base64!"));
        Assert.False(refused.Import(string.Empty));
        // None of the failed imports changed the fresh object.
        Assert.Equal(0, refused.Gold);
    }

    [Fact]
    public void SharedEffectsSumAddValuesThenApplyMultValuesPerTarget()
    {
        var effects = scene.Find("Managers/SharedEffects").GetComponent<SharedEffectModel>();
        try
        {
            effects.DefineAddValue(TargetType.player, SourceType.baseValue, 2);
            effects.DefineAddValue(TargetType.player, SourceType.helm, 3);
            effects.DefineMultValue(TargetType.player, SourceType.potionBuff, 1.5);
            effects.DefineMultValue(TargetType.player, SourceType.lefthand, 2);
            // (2 + 3) × 1.5 × 2 = 15, and a target with nothing defined reads 0.
            Assert.Equal(15, effects[TargetType.player]);
            Assert.Equal(0, effects[TargetType.shop]);

            // Defining the same source again replaces its value: the helm goes from 3 to 5.
            effects.DefineAddValue(TargetType.player, SourceType.helm, 5);
            effects.RemoveMultValue(TargetType.player, SourceType.lefthand);
            // (2 + 5) × 1.5 = 10.5 once the lefthand multiplier is removed.
            Assert.Equal(10.5, effects[TargetType.player]);
        }
        finally
        {
            // The shared-effects component lives in the scene that every test shares, so each
            // entry is removed.
            effects.RemoveAddValue(TargetType.player, SourceType.baseValue);
            effects.RemoveAddValue(TargetType.player, SourceType.helm);
            effects.RemoveMultValue(TargetType.player, SourceType.potionBuff);
        }
    }

    [Fact]
    public void WorkerButtonRepeatsWhileHeldAndWhileSpaceIsHeld()
    {
        string action = SceneFixture.Worker(WorkerType.miner) + "/Action";
        var hold = scene.Find(action).GetComponent<HoldToMultiClick>();
        try
        {
            hold.OnPointerDown(new PointerEventData(EventSystem.current));
            // A held pointer repeats the mining action, reaching at least 2 ore within 1.5 s.
            Assert.True(scene.RunUntil(() => Ore >= 2, 1.5));
            hold.OnPointerUp(new PointerEventData(EventSystem.current));
            long held = Ore;
            scene.RunUntil(() => false, 0.4);
            // After the release, 0.4 s passes with no further ore.
            Assert.Equal(held, Ore);

            // The click makes the miner the last clicked worker, which Space then repeats.
            scene.Click(action);
            // The test input reads held keys from this set, which NewGame does not clear.
            Input.heldKeys.Add(KeyCode.Space);
            Assert.True(scene.RunUntil(() => Ore >= held + 3, 1));
            Input.heldKeys.Clear();
            long repeated = Ore;
            scene.RunUntil(() => false, 0.25);
            // Releasing Space stops the repeat within the next frames.
            Assert.Equal(repeated, Ore);
            // Only the worker clicked last repeats: the smelter made no bar from the ore.
            Assert.Equal(0, Inventory.Instance[0, ItemType.Ingot, -1, 0]);
        }
        finally
        {
            hold.OnPointerUp(new PointerEventData(EventSystem.current));
            // Runs even when an assert fails, so no held pointer or key leaks into later tests.
            Input.heldKeys.Clear();
        }
    }

    [Fact]
    public void WindowsOpenOnClickCloseOnTheirBackdropAndComeToFront()
    {
        GameObject upgrades = scene.Find("UI/UpgradeWindow");
        GameObject achievements = scene.Find("UI/AchievementWindow");
        Image menuButton = scene.Find("UI/Menu/Upgrades").GetComponent<Image>();
        var notification = (RectTransform)scene.Find("UI/Notification").transform;
        // A notice still moving from an earlier level-up would put the panel back.
        notification.GetComponent<InAndOutMotion>().enabled = false;
        try
        {
            scene.Click("UI/Menu/Achievements");
            scene.Click("UI/Menu/Upgrades");
            Assert.True(upgrades.activeSelf && achievements.activeSelf);
            // The window opened last is moved after the other among its siblings, so it is drawn
            // on top.
            Assert.True(upgrades.transform.GetSiblingIndex() > achievements.transform.GetSiblingIndex());
            // An open window's menu button is tinted, with blue at 0.6; it returns to 1 when the
            // window closes.
            Assert.Equal(0.6f, menuButton.color.b);

            // A click inside the panel does not close the window.
            scene.Click("UI/UpgradeWindow/Panel");
            // A press inside the panel released on the backdrop (a drag) does not close it either.
            var backdrop = upgrades.GetComponent<DeactivateOnClickOutside>();
            backdrop.OnPointerDown(new PointerEventData(EventSystem.current) { pointerEnter = scene.Find("UI/UpgradeWindow/Panel") });
            // The press began on the panel, so releasing over the backdrop does not close the
            // window.
            backdrop.OnPointerUp(new PointerEventData(EventSystem.current) { pointerEnter = upgrades });
            Assert.True(upgrades.activeSelf);
            scene.Click("UI/UpgradeWindow");
            Assert.False(upgrades.activeSelf);
            Assert.Equal(1f, menuButton.color.b);

            // A click on the button's label child still opens the window.
            scene.Click("UI/Menu/Inventory/Label");
            Assert.True(scene.Find("UI/InventoryWindow").activeSelf);

            scene.Click("UI/Notification/Text");
            // A click on the notification text leaves the panel in place.
            Assert.Equal(0f, notification.anchoredPosition.x);
            scene.Click("UI/Notification");
            // A click on the panel itself moves it far off to the right.
            Assert.Equal(99999f, notification.anchoredPosition.x);
        }
        finally
        {
            // The panel's position is not in the save, so the finally block returns it.
            notification.anchoredPosition = Vector2.zero;
        }
    }

    [Fact]
    public void TutorialHighlightPassesTheClickToItsTargetAndPutsItBack()
    {
        GameObject tutorial = scene.Find("UI/Tutorial");
        var highlight = tutorial.GetComponent<InteractWithOnlyOne>();
        var action = (RectTransform)scene.Find(SceneFixture.Worker(WorkerType.miner) + "/Action").transform;
        Transform panel = action.parent;
        int index = action.GetSiblingIndex();
        Vector2 position = action.anchoredPosition;
        List<GameObject> targets = highlight.targets;
        try
        {
            // A distinct position lets the test check that the hidden button lines up with the
            // target.
            action.anchoredPosition = new Vector2(30, 40);
            tutorial.SetActive(true);
            highlight.targets = new List<GameObject> { action.gameObject };
            highlight.isInteractable = true;
            // SetAbove is a coroutine, so it is started and then given two frames to finish.
            highlight.StartCoroutine(highlight.SetAbove());
            scene.RunFrames(2);
            // While highlighted, the target is reparented under the tutorial.
            Assert.Same(tutorial.transform, action.parent);
            Assert.Equal(30f, ((RectTransform)highlight.hiddenButton.transform).anchoredPosition.x);

            // Clicks in the first 0.6 s are ignored.
            scene.Click("UI/Tutorial/HiddenButton");
            // The first click lands inside the first 0.6 s and is ignored.
            Assert.Equal(0, Ore);
            scene.RunUntil(() => false, 0.65);
            scene.Click("UI/Tutorial/HiddenButton");
            scene.RunFrames(1);
            // The later click reaches the target: one ore is mined, and the target goes back to
            // its old parent and sibling index.
            Assert.Equal(1, Ore);
            Assert.Same(panel, action.parent);
            Assert.Equal(index, action.GetSiblingIndex());
            Assert.False(tutorial.activeSelf);
        }
        finally
        {
            // These restores are needed only if an assert failed before the tutorial put the
            // target back.
            action.SetParent(panel);
            action.SetSiblingIndex(index);
            action.anchoredPosition = position;
            highlight.targets = targets;
            highlight.isInteractable = false;
            tutorial.SetActive(false);
        }
    }

    [Fact]
    public void SlidersAndListLayoutsFollowThePointerAndTheirContents()
    {
        const string sliderPath = "UI/UpgradeWindow/Panel/Slider";
        scene.Click("UI/Menu/Upgrades");
        scene.RunFrames(1);
        var slider = scene.Find(sliderPath).GetComponent<CustomSlider>();
        float original = slider.value;
        slider.value = 0.5f;
        var heard = new List<float>();
        UnityAction<float> listener = value => heard.Add(value);
        slider.onValueChanged.AddListener(listener);
        var choices = (RectTransform)scene.Find("UI/SelectionWindow/Panel/Choices").transform;
        Vector2 choicesSize = choices.sizeDelta;
        try
        {
            // The stops set the value to their positions: the third gives 1, the first gives 0.
            scene.Click(sliderPath + "/Stop[2]");
            scene.Click(sliderPath + "/Stop[0]");
            // The area passes a press on to the slider: 25 right of the centre of a 100 wide slider.
            EngineHost.Click(scene.Find(sliderPath + "/Area"), new Vector2(25, 0));
            // The listener heard each change in order, and only those three.
            Assert.Equal(new[] { 1f, 0f, 0.75f }, heard);

            scene.Click("UI/Menu/Achievements");
            scene.RunFrames(2);
            var list = (RectTransform)scene.Find("UI/AchievementWindow/Panel/List").transform;
            Assert.Equal(Enum.GetValues(typeof(AchievementType)).Length, list.childCount);
            // The achievement list has one row per AchievementType, and its height grows 120 for
            // each row.
            Assert.Equal(120f * list.childCount, list.sizeDelta.y);

            Inventory.Instance[0, ItemType.Ore, -1, 0] = 4;
            Inventory.Instance[0, ItemType.Ingot, -1, 0] = 1;
            scene.Click("UI/Menu/Inventory");
            scene.RunFrames(1);
            var items = (RectTransform)scene.Find("UI/InventoryWindow/Panel/Items").transform;
            // The inventory list's height is one row's height times its row count.
            Assert.Equal(((RectTransform)items.GetChild(0)).sizeDelta.y * items.childCount, items.sizeDelta.y);

            Control.Instance.data.MinerInfo.MaxSelectionId = 2;
            scene.Click(SceneFixture.Worker(WorkerType.miner) + "/Selection");
            Assert.Contains("Iron ore", scene.Screen());
            for (int i = 0; i <= 2; i++)
            {
                // Choices are spaced 100 apart, going down from the top.
                Assert.Equal(-100f * i, ((RectTransform)choices.GetChild(i)).anchoredPosition.y);
            }
            var scale = choices.GetComponent<ScaleWithActiveChildAmount>();
            scale.UpdateHeight(3, new Vector2(200, 40));
            scale.UpdateHeight(0, new Vector2(10, 10));
            // Three children at 40 make 120, and the call with 0 active children leaves that
            // height as it is.
            Assert.Equal(120f, choices.sizeDelta.y);
        }
        finally
        {
            slider.onValueChanged.RemoveListener(listener);
            // The value and the choices' size are scene state outside the save, so both are
            // restored.
            slider.value = original;
            choices.sizeDelta = choicesSize;
        }
    }

    [Fact]
    public void EffectsAndFixedTextsRunWhereTheSceneUsesThem()
    {
        var bar = (RectTransform)scene.Find(SceneFixture.Worker(WorkerType.miner) + "/ProgressBar").transform;
        Vector2 rest = bar.anchoredPosition;
        bar.GetComponent<ShakeItUI>().Shake();
        scene.RunFrames(1);
        // One frame after Shake, the bar is off its rest position.
        Assert.False(bar.anchoredPosition.x == rest.x && bar.anchoredPosition.y == rest.y);
        // Within a second it settles back exactly where it was.
        Assert.True(scene.RunUntil(() => bar.anchoredPosition.x == rest.x && bar.anchoredPosition.y == rest.y, 1));

        Transform gems = scene.Find("UI/Menu/Gems").transform;
        float beat = gems.localScale.x;
        Assert.True(scene.RunUntil(() => gems.localScale.x != beat, 0.5));
        // The menu's gem button pulses between scale 1 and 1.2.
        Assert.InRange(gems.localScale.x, 0.999f, 1.201f);
        Assert.True(gems.gameObject.activeSelf);

        var motion = scene.Find("UI/Notification").GetComponent<InAndOutMotion>();
        var notice = (RectTransform)motion.transform;
        try
        {
            motion.animationTime = 0.1f;
            motion.animationTimeStop = 0.1f;
            motion.Reset();
            // With short times the notice slides down out of view and then returns to y = 0.
            Assert.True(scene.RunUntil(() => notice.anchoredPosition.y < -1, 0.5));
            Assert.True(scene.RunUntil(() => !motion.IsInMotion, 1));
            Assert.Equal(0f, notice.anchoredPosition.y);
        }
        finally
        {
            // The animation times are put back to the values used before this test, 1 and 5.
            motion.animationTime = 1f;
            motion.animationTimeStop = 5f;
            motion.enabled = false;
        }

        // The fixed footer text carries the version number.
        Assert.Contains("© 2015 Bluepeak Studio - version 1.0.0 - ", scene.Screen());
        Transform ui = scene.Find("UI").transform;
        ui.localScale = new Vector3(2, 2, 1);
        scene.RunFrames(1);
        // A scale set on the UI root is forced back to 1 by the next frame.
        Assert.Equal(1f, ui.localScale.x);

        var probe = new GameObject("TriggerProbe");
        try
        {
            int clicks = 0;
            int downs = 0;
            EventTrigger trigger = DynamicEventTrigger.AddEventTriggerToGameObject(probe);
            DynamicEventTrigger.AddAction(() => clicks++, EventTriggerType.PointerClick, trigger);
            // Two overloads are covered: an action with no argument and one that receives the
            // event data.
            DynamicEventTrigger.AddAction(data => downs++, EventTriggerType.PointerDown, trigger);
            EngineHost.Click(probe);
            // A single click fires both the click action and the press action once.
            Assert.Equal(new[] { 1, 1 }, new[] { clicks, downs });
        }
        finally
        {
            // The probe is deactivated because it is not part of the built scene.
            probe.SetActive(false);
        }
    }

    [Fact]
    public void OlderSaveWithoutAnOptionLoadsThatOptionsFallback()
    {
        try
        {
            Control.Instance.data.Options.Music = false;
            // A save without the music key loads the option's fallback, which turns music back on.
            Assert.True(Control.Instance.Import(ExportWithout(typeof(OptionsData), "s_Music")));
            Assert.True(Control.Instance.data.Options.Music);
        }
        finally
        {
            // NewGame replaces whatever the import left behind.
            scene.NewGame();
        }
    }

    [Fact]
    public void OlderSaveWithoutThePremiumMultiplierSellsAtFullValue()
    {
        try
        {
            Inventory.Instance[0, ItemType.Equipment, 0, 0] = 1;
            Assert.True(Control.Instance.Import(ExportWithout(typeof(GeneralInfoData), "s_PremiumMultiplier")));
            // Copper Dagger of Strength: 5 x 1.5 at x1, as in a new game, not x0.
            Assert.Equal(7.5, Inventory.Instance.GetBestEnchantedEquipment().Value);
        }
        finally
        {
            scene.NewGame();
        }
    }

    /// <summary>
    /// Returns what the action wrote to the console, and puts the previous writer back even if the
    /// action throws.
    /// </summary>
    static string Captured(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }

    /// <summary>
    /// The current game as an older version saved it: one key of one save class left out.
    /// </summary>
    static string ExportWithout(Type type, string key)
    {
        // The surrogate applies only to the one given type; every other object is written as
        // usual.
        var selector = new SurrogateSelector();
        selector.AddSurrogate(type, new StreamingContext(StreamingContextStates.All), new KeyDropper { Key = key });
        var stream = new MemoryStream();
        new BinaryFormatter { SurrogateSelector = selector }.Serialize(stream, Control.Instance.data);
        // Base64 of the binary stream is the string form that Import reads.
        return Convert.ToBase64String(stream.ToArray());
    }

    class KeyDropper : ISerializationSurrogate
    {
        public string Key;

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            // The object's own GetObjectData fills a scratch info, then every entry except Key is
            // copied into the real one.
            var all = new SerializationInfo(obj.GetType(), new FormatterConverter());
            ((ISerializable)obj).GetObjectData(all, context);
            foreach (SerializationEntry entry in all)
            {
                if (entry.Name != Key)
                {
                    info.AddValue(entry.Name, entry.Value, entry.ObjectType);
                }
            }
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return obj;
        }
    }
}

/// <summary>
/// A save of the save library's kind, declared outside the game's assembly.
/// </summary>
[Serializable]
public class SampleSave : CSaveManager
{
    private int s_Gold;
    /// <summary>
    /// Field names use the "s_" prefix of the game's own save fields.
    /// </summary>
    private IntList s_Items = new IntList();
    private IntArray s_Slots = new IntArray();
    /// <summary>
    /// Object-typed, so a test can place a type that the library refuses.
    /// </summary>
    private object s_Extra;

    public object Extra { set { s_Extra = value; } }
    public int Gold { get { return s_Gold; } set { s_Gold = value; } }
    public IntList Items { get { return s_Items; } }
    public IntArray Slots { get { return s_Slots; } }
    /// <summary>
    /// The PlayerPrefs key that Save writes and Load reads.
    /// </summary>
    protected override string SaveName { get { return "SampleSave"; } }
}

[Serializable]
public class IntList : CSaveList<int>
{
    public IntList()
    {
    }

    /// <summary>
    /// The serialization constructor that ISerializable types need for loading.
    /// </summary>
    protected IntList(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}

[Serializable]
public class IntArray : CSaveArray<int>
{
    public IntArray()
    {
    }

    /// <summary>
    /// Loading builds the array through this constructor.
    /// </summary>
    protected IntArray(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public override void SetDefaultValues()
    {
        // The defaults that a shorter saved array leaves in place past its end.
        Array = new[] { 1, 2, 3 };
    }
}
