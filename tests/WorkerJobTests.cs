/*
 * Drives the game scene through SceneFixture to check start-up, the corrupted-save message, each
 * worker's job (mining, smelting, forging, enchanting, selling), the tutorial unlock chain and the
 * selection controls. xUnit makes a new instance for each test, so the constructor's NewGame runs
 * before every Fact on the one shared fixture of the "Scene" collection. The helpers build panel
 * paths from a worker, then read a Button's interactable flag or a ProgressMessage's text. Tests
 * edit Control.Instance.data directly, then call ReloadData on Upgrades, Ascension or
 * AscensionSkills before acting. Tests that change save strings, held keys or skill levels put
 * them back in finally blocks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start of a game and the five workers' jobs, run through the scene's buttons.
/// </summary>
[Collection("Scene")]
public class WorkerJobTests
{
    readonly SceneFixture scene;

    /// <summary>
    /// The fixture lives for the whole collection, so NewGame here is what gives each test its own
    /// fresh game.
    /// </summary>
    public WorkerJobTests(SceneFixture scene)
    {
        this.scene = scene;
        scene.NewGame();
    }

    /// <summary>
    /// Appends a part name such as "Action", "Left" or "ProgressMessage" to the worker's panel
    /// path.
    /// </summary>
    static string Panel(WorkerType worker, string part)
    {
        return SceneFixture.Worker(worker) + "/" + part;
    }

    /// <summary>
    /// The tutorial test uses this to tell locked workers from unlocked ones.
    /// </summary>
    bool Interactable(WorkerType worker, string part)
    {
        return scene.Find(Panel(worker, part)).GetComponent<Button>().interactable;
    }

    /// <summary>
    /// Shows what the job lacks, or the merchant's money per second from level 100.
    /// </summary>
    string Message(WorkerType worker)
    {
        return scene.Find(Panel(worker, "ProgressMessage")).GetComponent<Text>().text;
    }

    [Fact]
    public void NewGameStartsAfterItsWaitAndAChangedVersionOffersTheNews()
    {
        Assert.True(scene.SplashShownWhileWaiting);
        Assert.Equal(BlacksmithGUI.oneDay, scene.OfflineBankAtStart);
        Assert.True(BlacksmithGUI.Instance.gameInitialize);
        Assert.InRange(scene.InitializedAfterSeconds, 3f, 6f);
        Assert.False(scene.Find("UI/Splash").activeSelf);
        Assert.Contains("Need 2 Copper ore", scene.ScreenAfterStart);
        Assert.DoesNotContain("Loading...", scene.ScreenAfterStart);
        Assert.DoesNotContain("What's New?", scene.ScreenAfterStart);

        // The version this game last ran: no news.
        BlacksmithGUI.Instance.Initialize();
        Assert.False(scene.Find("UI/ConfirmationWindow").activeSelf);

        // With an older stored version, Initialize offers the news and records Application.version
        // as the last loaded one.
        Control.Instance.data.GeneralInfo.LastLoadedVersion = "0.9.0";
        BlacksmithGUI.Instance.Initialize();
        Assert.Contains("What's New?", scene.Screen());
        Assert.Equal(Application.version, Control.Instance.data.GeneralInfo.LastLoadedVersion);
        scene.Click("UI/ConfirmationWindow/Panel/Yes");
        Assert.True(scene.Find("UI/NewsLog").activeSelf);
        Assert.False(scene.Find("UI/ConfirmationWindow").activeSelf);
    }

    [Fact]
    public void AnUnreadableSaveShowsTheCorruptedMessage()
    {
        // Both save strings are read first so the finally block can restore them for later tests.
        string save1 = PlayerPrefs.GetString("SaveFile");
        string save2 = PlayerPrefs.GetString("SaveFile2");
        try
        {
            // Both slots are garbled so neither can load; re-running Awake must show the message
            // with the spelling the game uses.
            PlayerPrefs.SetString("SaveFile", "not a save");
            PlayerPrefs.SetString("SaveFile2", "not a save");
            BlacksmithGUI.Instance.Awake();

            Assert.Contains("Data Currupted", scene.Screen());
            scene.Click("UI/MessageWindow/Panel/OK");
            Assert.False(scene.Find("UI/MessageWindow").activeSelf);
        }
        finally
        {
            PlayerPrefs.SetString("SaveFile", save1);
            PlayerPrefs.SetString("SaveFile2", save2);
            PlayerPrefs.Save();
            // The splash is hidden again so later tests see the scene without it.
            scene.Find("UI/Splash").SetActive(false);
        }
    }

    [Fact]
    public void MineAddsOreByClickAutoPowerAndCriticalHits()
    {
        // Two clicks give one Copper ore each: item 0 with enchantment index -1.
        scene.Click(Panel(WorkerType.miner, "Action"));
        scene.Click(Panel(WorkerType.miner, "Action"));
        Assert.Equal(2, Inventory.Instance[0, ItemType.Ore, -1, 0]);
        scene.Click("UI/Menu/Inventory");
        Assert.Contains("Copper ore x 2", scene.Screen());

        // Auto level 10 must raise ore above 2 within RunUntil's limit without any click.
        Control.Instance.data.MinerInfo.AutoLevel = 10;
        Upgrades.Instance.ReloadData();
        Assert.True(scene.RunUntil(() => Inventory.Instance[0, ItemType.Ore, -1, 0] > 2, 2));

        // 3 s at 10 work/s is 10 ore; chance 1 - 0.98^35 = 0.507 makes 5 critical, each 2 ore more.
        Control.Instance.data.MinerInfo.CriticalChanceLevel = 35;
        Control.Instance.data.MinerInfo.CriticalPowerLevel = 2;
        Upgrades.Instance.ReloadData();
        // The bar's rest position is kept so a critical-hit shake shows as any move away from it.
        var bar = (RectTransform)scene.Find(Panel(WorkerType.miner, "ProgressBar")).transform;
        Vector2 rest = bar.anchoredPosition;
        // Both settings give the same 20 ore (10 + 5 × 2); CriticalVisible only decides whether
        // the bar moves in the next frame.
        foreach (bool visible in new[] { false, true })
        {
            Control.Instance.data.Options.CriticalVisible = visible;
            long before = Inventory.Instance[0, ItemType.Ore, -1, 0];
            MiningControl.Instance.AutoAction(3.0);
            Assert.Equal(before + 20, Inventory.Instance[0, ItemType.Ore, -1, 0]);
            scene.RunFrames(1);
            Assert.Equal(visible, bar.anchoredPosition.x != rest.x || bar.anchoredPosition.y != rest.y);
        }
    }

    [Fact]
    public void SmeltTurnsOreIntoBarsAndSaysWhatItNeeds()
    {
        // Each bar costs 2 ore: two clicks turn 5 ore into 2 bars and leave 1.
        Inventory.Instance[0, ItemType.Ore, -1, 0] = 5;
        scene.Click(Panel(WorkerType.smelter, "Action"));
        scene.Click(Panel(WorkerType.smelter, "Action"));
        Assert.Equal(2, Inventory.Instance[0, ItemType.Ingot, -1, 0]);
        Assert.Equal(1, Inventory.Instance[0, ItemType.Ore, -1, 0]);

        // With 1 ore left, the message names the missing 2 ore and a third click changes nothing.
        Assert.Equal("Need 2 Copper ore", Message(WorkerType.smelter));
        scene.Click(Panel(WorkerType.smelter, "Action"));
        Assert.Equal(2, Inventory.Instance[0, ItemType.Ingot, -1, 0]);
        Assert.Equal(1, Inventory.Instance[0, ItemType.Ore, -1, 0]);
    }

    [Fact]
    public void ForgeMakesEquipmentAndUnlocksTheNextItemAndMetal()
    {
        // Item 4 is both selected and the highest unlocked, so forging it is expected to unlock
        // item 5.
        Control.Instance.data.BlacksmithInfo.SelectionId = 4;
        Control.Instance.data.BlacksmithInfo.MaxSelectionId = 4;
        Inventory.Instance[0, ItemType.Ingot, -1, 0] = 6;

        // A mail takes 5 bars and 6 work: two clicks of 3.
        scene.Click(Panel(WorkerType.blacksmith, "Action"));
        scene.Click(Panel(WorkerType.blacksmith, "Action"));
        // 6 bars minus 5 leaves 1; forging the highest item also unlocks metal 1 for the miner and
        // smelter.
        Assert.Equal(1, Inventory.Instance[4, ItemType.Equipment, -1, 0]);
        Assert.Equal(1, Inventory.Instance[0, ItemType.Ingot, -1, 0]);
        Assert.Equal(5, Control.Instance.data.BlacksmithInfo.MaxSelectionId);
        Assert.Equal(1, Control.Instance.data.MinerInfo.MaxSelectionId);
        Assert.Equal(1, Control.Instance.data.SmelterInfo.MaxSelectionId);
        Assert.Equal("Need 5 Copper bar", Message(WorkerType.blacksmith));
    }

    [Fact]
    public void EnchantUsesTheSelectedEnchantment()
    {
        // Enchantment 1 is selected against one plain dagger (item 0, enchantment -1).
        Control.Instance.data.EnchanterInfo.SelectionId = 1;
        Control.Instance.data.EnchanterInfo.MaxSelectionId = 1;
        Inventory.Instance[0, ItemType.Equipment, -1, 0] = 1;

        // Agility takes 6 work: two clicks of 3.
        scene.Click(Panel(WorkerType.enchanter, "Action"));
        scene.Click(Panel(WorkerType.enchanter, "Action"));
        // The dagger moves from index -1 to enchantment 1, which the inventory lists as "of
        // Agility".
        Assert.Equal(0, Inventory.Instance[0, ItemType.Equipment, -1, 0]);
        Assert.Equal(1, Inventory.Instance[0, ItemType.Equipment, 1, 0]);
        scene.Click("UI/Menu/Inventory");
        Assert.Contains("Copper Dagger of Agility x 1", scene.Screen());
    }

    [Fact]
    public void SellPaysForEnchantedEquipmentAndCrystalsAndShowsMoneyPerSecondFromLevel100()
    {
        Inventory.Instance[0, ItemType.Equipment, 0, 0] = 1;
        Inventory.Instance[0, ItemType.Crystal, -1, 0] = 1;

        // Each is worth 5 x 1.5 at the Street Stall, floored: $7.
        scene.Click(Panel(WorkerType.merchant, "Action"));
        scene.Click(Panel(WorkerType.merchant, "Action"));
        // Two sales at $7 each give $14, and nothing sellable is left.
        Assert.Equal(14, Control.Instance.data.GeneralInfo.Money);
        Assert.Equal(0, Inventory.Instance[0, ItemType.Equipment, 0, 0]);
        Assert.Equal(0, Inventory.Instance[0, ItemType.Crystal, -1, 0]);
        Assert.Equal("Need an item to sell", Message(WorkerType.merchant));

        // 1e13 transferred gives level floor(1.5^log2(1e4)) = 218.
        Control.Instance.data.GeneralInfo.AscensionTransferedMoney = 1e13;
        Ascension.Instance.ReloadData();
        Assert.True(Ascension.Instance.Level >= 100);
        // The rate is reset and fed 6 seconds of auto selling, so one sale then shows "$ amount/s"
        // in place of a need message.
        SellingControl.Instance.ResetMoneyPerSecond();
        SellingControl.Instance.AutoAction(6);
        Inventory.Instance[0, ItemType.Equipment, 0, 0] = 1;
        scene.Click(Panel(WorkerType.merchant, "Action"));
        Assert.Matches(@"^\$ \S+/s$", Message(WorkerType.merchant));
        Assert.Equal(SellingControl.Instance.MoneyPerSecond, Message(WorkerType.merchant));
    }

    [Fact]
    public void TutorialUnlocksEachWorkerWhenTheOneBeforeMakesItsFirstUnit()
    {
        // NewGame(0) starts at tutorial step 0, where the smelter is still locked, so 2 ore make
        // no bar.
        scene.NewGame(0);
        Inventory.Instance[0, ItemType.Ore, -1, 0] = 2;
        scene.Click(Panel(WorkerType.smelter, "Action"));
        Assert.Equal(0, Inventory.Instance[0, ItemType.Ingot, -1, 0]);

        // At step n (enum order), worker n is clickable, worker n+1 is not, and the blacksmith's
        // Selection stays locked; one click makes a first unit and moves TutorialId to n+1.
        for (int worker = 0; worker < 5; worker++)
        {
            Assert.True(Interactable((WorkerType)worker, "Action"));
            Assert.True(worker == 4 || !Interactable((WorkerType)(worker + 1), "Action"));
            Assert.False(Interactable(WorkerType.blacksmith, "Selection"));
            scene.Click(Panel((WorkerType)worker, "Action"));
            Assert.Equal(worker + 1, Control.Instance.data.GeneralInfo.TutorialId);
        }
        // The merchant's one sale pays $7, and the finished tutorial unlocks the blacksmith's
        // Selection and Right buttons.
        Assert.Equal(7, Control.Instance.data.GeneralInfo.Money);
        Assert.True(Interactable(WorkerType.blacksmith, "Selection"));
        Assert.True(Interactable(WorkerType.blacksmith, "Right"));
    }

    [Fact]
    public void LeftRightAndTheSelectionWindowChangeWhatAWorkerMakes()
    {
        // Items up to 12 and enchantments up to 3 are unlocked; one frame lets the panels update
        // their buttons.
        Control.Instance.data.BlacksmithInfo.MaxSelectionId = 12;
        Control.Instance.data.EnchanterInfo.MaxSelectionId = 3;
        scene.RunFrames(1);
        try
        {
            // While LeftControl is held, each blacksmith click moves 5: 0 to 5 to 10, then back to
            // 5.
            Input.heldKeys.Add(KeyCode.LeftControl);
            scene.Click(Panel(WorkerType.blacksmith, "Right"));
            scene.Click(Panel(WorkerType.blacksmith, "Right"));
            Assert.Equal(10, Control.Instance.data.BlacksmithInfo.SelectionId);
            scene.Click(Panel(WorkerType.blacksmith, "Left"));
            Assert.Equal(5, Control.Instance.data.BlacksmithInfo.SelectionId);
            scene.Click(Panel(WorkerType.enchanter, "Right"));
            Assert.Equal(1, Control.Instance.data.EnchanterInfo.SelectionId);
        }
        finally
        {
            // Cleared in finally so a failed assert can't leave Control held for later tests.
            Input.heldKeys.Clear();
        }
        // Without Control the step is 1, from 5 to 6, the Tin Sword.
        scene.Click(Panel(WorkerType.blacksmith, "Right"));
        Assert.Contains("Tin Sword", scene.Screen());

        scene.Click(Panel(WorkerType.blacksmith, "Selection"));
        Assert.Contains("Copper Dagger", scene.Screen());
        Assert.Contains("Iron Helmet", scene.Screen());
        // Choices are indexed from 0, so [13] lies past the max of 12 and must be missing or
        // hidden.
        GameObject pastMax = scene.Find("UI/SelectionWindow/Panel/Choices/Choice(Clone)[13]");
        Assert.True(pastMax == null || !pastMax.activeSelf);
        // Picking a choice sets the selection, closes the window and shows the chosen item.
        scene.Click("UI/SelectionWindow/Panel/Choices/Choice(Clone)[3]");
        Assert.Equal(3, Control.Instance.data.BlacksmithInfo.SelectionId);
        Assert.False(scene.Find("UI/SelectionWindow").activeSelf);
        Assert.Contains("Copper Shield", scene.Screen());
    }

    [Fact]
    public void ForgingChargesBarsOnlyForItemsMadeBeforeTheSmelterMidBonus()
    {
        try
        {
            // Power 0.1: 10 daggers become 11, and only the 10 are charged.
            Control.Instance.data.SmelterInfo.MidAscensionSkillLevel = 10;
            AscensionSkills.Instance.ReloadData();
            // Auto level 10 over 3 s forges 10 daggers; 11 bars less the 10 charged leaves 1.
            Control.Instance.data.BlacksmithInfo.AutoLevel = 10;
            Upgrades.Instance.ReloadData();
            Inventory.Instance[0, ItemType.Ingot, -1, 0] = 11;

            ForgingControl.Instance.AutoAction(3.0);

            Assert.Equal(11, Inventory.Instance[0, ItemType.Equipment, -1, 0]);
            Assert.Equal(1, Inventory.Instance[0, ItemType.Ingot, -1, 0]);
        }
        finally
        {
            // Reset and reloaded so later tests on the shared scene don't inherit the bonus or the
            // auto level.
            Control.Instance.data.SmelterInfo.MidAscensionSkillLevel = 0;
            Control.Instance.data.BlacksmithInfo.AutoLevel = 0;
            AscensionSkills.Instance.ReloadData();
            Upgrades.Instance.ReloadData();
        }
    }
}
