/*
 * Checks the progression systems against the live scene that SceneFixture shares across the
 * "Scene" collection: upgrade buying, achievement ranks and the item-value bonus, ascension and
 * its skill points, spells, the gem shop and gem purchases. xUnit builds a new instance for each
 * test, so the constructor's NewGame gives every test a fresh save. Each test then writes save
 * data or singletons directly, clicks through scene paths, and reads the results back from the
 * singletons or the on-screen texts. State the save does not hold, such as the upgrade multiplier,
 * cast spells and the skill modifier, is put back in finally blocks so later tests start from
 * defaults.
 */
using System.Linq;
using Model.PremiumShop;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Upgrades, achievements, ascension and its skills, spells, the gem shop and gem purchases, and
/// the rules they rest on.
/// </summary>
[Collection("Scene")]
public class ProgressJobTests
{
    /// <summary>
    /// Path prefix of the cloned upgrade columns; an index such as "[0]" picks a column by its
    /// place among the clones.
    /// </summary>
    const string UpgradeColumns = "UI/UpgradeWindow/Panel/Upgrades/UpgradeColumn(Clone)";
    /// <summary>
    /// The same kind of prefix for the skill window's cloned columns.
    /// </summary>
    const string SkillColumns = "UI/SkillWindow/Panel/Skills/SkillColumn(Clone)";
    readonly SceneFixture scene;

    public ProgressJobTests(SceneFixture scene)
    {
        this.scene = scene;
        // Runs before every test, because xUnit builds a new instance per test, so each test
        // begins past the tutorial with no money, levels or items.
        scene.NewGame();
    }

    [Fact]
    public void UpgradeButtonBuysLevelsWhenMoneyAllows()
    {
        // The buttons of the first column; "[0]" is the manual-power upgrade and "[2]" is critical
        // rate, as the asserts below show.
        string miner = UpgradeColumns + "[0]/Layout/UpgradeButton(Clone)";
        Control.Instance.data.GeneralInfo.Money = 200;
        scene.Click("UI/Menu/Upgrades");
        // Two frames let the window build its cloned columns before the asserts search for them.
        scene.RunFrames(2);
        // Five columns, the fifth with at least four buttons, and no sixth column.
        Assert.NotNull(scene.Find(UpgradeColumns + "[4]/Layout/UpgradeButton(Clone)[3]"));
        Assert.Null(scene.Find(UpgradeColumns + "[5]"));
        Assert.Contains("3 (4) Work Power to the Mine Button", scene.Screen());

        // A new game buys one level at a time.
        scene.Click(miner + "[0]");
        // The price of one level is taken off exactly, to six decimal places.
        Assert.Equal(200 - 117.81, Control.Instance.data.GeneralInfo.Money, 6);
        Assert.Equal(4, MiningControl.Instance.ManualPower);
        Assert.Contains("4 (5) Work Power to the Mine Button", scene.Screen());

        // Unaffordable: the button is greyed out and its click changes nothing.
        scene.RunFrames(1);
        Assert.False(scene.Find(miner + "[2]").GetComponent<Button>().interactable);
        scene.Click(miner + "[2]");
        Assert.Equal(200 - 117.81, Control.Instance.data.GeneralInfo.Money, 6);
        // The disabled button's click leaves both the money and the critical-rate level untouched.
        Assert.Equal(0, Upgrades.Instance[WorkerType.miner, UpgradeType.CriticalRate].Level);

        try
        {
            // The multiplier is not part of the save, so NewGame would not undo it; the finally
            // block restores 1.
            Upgrades.Instance.Multiplier = 10;
            Control.Instance.data.GeneralInfo.Money = 1e6;
            // The cost is read after the multiplier is set, so it covers the whole batch that one
            // click buys.
            double cost = Upgrades.Instance[WorkerType.miner, UpgradeType.Manual].Cost;
            scene.RunFrames(1);
            scene.Click(miner + "[0]");
            Assert.Equal(1e6 - cost, Control.Instance.data.GeneralInfo.Money, 6);
            // Ten levels in one click: power 4 becomes 14.
            Assert.Equal(14, MiningControl.Instance.ManualPower);
        }
        finally
        {
            Upgrades.Instance.Multiplier = 1;
        }
    }

    [Fact]
    public void AchievementRanksShowInTheListNoticeAndItemValues()
    {
        ClearNotice();
        Inventory.Instance[0, ItemType.Equipment, 0, 0] = 1;
        // Crossing the first Money rank raises the notice at once and starts its slide-in.
        Achievements.Instance[AchievementType.Money].StatValue = 1000;
        Assert.Equal("Achieved : Total Money", NoticeText());
        Assert.True(scene.Find("UI/Notification").GetComponent<InAndOutMotion>().IsInMotion);

        Achievements.Instance[AchievementType.Metal].StatValue = 5;
        Achievements.Instance[AchievementType.Enchantment].StatValue = 5;
        Achievements.Instance[AchievementType.ItemSold].StatValue = 1000;
        // Business Legacy follows the ascension level: 1e9 moved gives level 1.
        Control.Instance.data.GeneralInfo.AscensionTransferedMoney = 1e9;
        // ReloadData makes the singletons pick up the transferred money written straight into the
        // save.
        Control.Instance.ReloadData();
        scene.Click("UI/Menu/Achievements");
        scene.RunFrames(1);

        // Exactly five texts read rank 1: Money, Metal, Enchantment, ItemSold and Business Legacy.
        Assert.Equal(5, scene.Screen().Count(text => text == "Rank : 1"));
        Assert.Contains("Achievements Bonus : +50% item value", scene.Screen());
        // 7.5 for a Copper Dagger of Strength, x1.5 for 5 ranks, x1.1 for ascension level 1.
        scene.Click(SceneFixture.Worker(WorkerType.merchant) + "/Action");
        // 7.5 × 1.5 × 1.1 = 12.375 is credited as 12, so the fraction is dropped.
        Assert.Equal(12, Control.Instance.data.GeneralInfo.Money);

        // A loaded stat's description names the tier of the level it gives, and a write to
        // Business Legacy leaves the items sold alone.
        Control.Instance.data.AchievementInfo.ItemSold = 2500;
        Control.Instance.ReloadData();
        // Level 2 is the level that 2500 items sold reaches; its selling name is built the same
        // way the description builds it.
        string tier = "at " + StaticData.GetSellingName(2) + " (or higher)";
        Assert.EndsWith(tier, Achievements.Instance[AchievementType.ItemSold].Description);
        // A fresh Achievement reads the same loaded value, so the description does not depend on
        // the instance in the singleton.
        Assert.EndsWith(tier, new Achievement(AchievementType.ItemSold).Description);
        Achievements.Instance[AchievementType.BusinessLevel].StatValue = 7;
        Assert.Equal(2500, Control.Instance.data.AchievementInfo.ItemSold);
    }

    [Fact]
    public void MoneyRanksStartAtZeroOnTheFirstDollars()
    {
        // An earlier test's notice may still be moving, which would swallow this test's notices.
        ClearNotice();
        Inventory.Instance[0, ItemType.Equipment, 0, 0] = 2;
        scene.Click(SceneFixture.Worker(WorkerType.merchant) + "/Action");
        // 7.5 is paid as 7, because the fraction is dropped.
        Assert.Equal(7, Control.Instance.data.GeneralInfo.Money);
        Assert.Equal(0, Achievements.Instance[AchievementType.Money].Level);
        Achievements.Instance[AchievementType.Money].StatValue = 99;
        // At 99 the Money stat is still below the first rank, which 1000 reached in the test
        // above.
        Assert.Equal(0, Achievements.Instance[AchievementType.Money].Level);
        Assert.Equal(0, Achievements.Instance.TotalLevel);
        // With no rank gained, no notice starts and the cleared text stays empty.
        Assert.False(scene.Find("UI/Notification").GetComponent<InAndOutMotion>().IsInMotion);
        Assert.Equal(string.Empty, NoticeText());

        scene.Click(SceneFixture.Worker(WorkerType.merchant) + "/Action");
        // A second sale adds another 7, and the bonus line still shows +0%.
        Assert.Equal(14, Control.Instance.data.GeneralInfo.Money);
        Assert.Contains("Achievements Bonus : +0% item value", scene.Screen());
    }

    [Fact]
    public void AscensionMovesTheRunsMoneyIntoTheBusinessLevelAndStartsOver()
    {
        ClearNotice();
        Control.Instance.data.GeneralInfo.Money = 5000;
        Control.Instance.data.MinerInfo.ManualLevel = 3;
        Control.Instance.data.MinerInfo.SelectionId = 1;
        Control.Instance.data.MinerInfo.MaxSelectionId = 1;
        // Upgrades must reload to pick up the levels written into MinerInfo.
        Upgrades.Instance.ReloadData();
        Inventory.Instance[0, ItemType.Ore, -1, 0] = 10;

        // Setting the run's money past the first threshold raises the availability notice by
        // itself, with no further call.
        Ascension.Instance.Money = 4e9;
        Assert.Equal("Ascension is now available", NoticeText());
        Ascension.Instance.AscensionReset();

        // 4e9 moved gives level 2, while 1e9 gave level 1 in the achievement test.
        Assert.Equal(2, Ascension.Instance.Level);
        Assert.Equal(4e9, Ascension.Instance.TransferedMoney);
        Assert.Equal(0, Ascension.Instance.Money);
        Assert.Equal(0, Control.Instance.data.GeneralInfo.Money);
        // Power 3 is the new-game base seen in the upgrade test, so the manual level was cleared.
        Assert.Equal(3, MiningControl.Instance.ManualPower);
        Assert.Equal(0, MiningControl.Instance.SelectionId);
        Assert.Equal(0, Inventory.Instance[0, ItemType.Ore, -1, 0]);
        // Level 2 grants 4 skill points.
        Assert.Equal(4, AscensionSkills.Instance.TotalSkillPoint);

        // 12e9 in all gives level 4, worth 6 points instead of 4.
        Ascension.Instance.Money = 8e9;
        // The notice names the level the combined money would reach, not the current one.
        Assert.Equal("Ascension level 4 available", NoticeText());
    }

    [Fact]
    public void SkillWindowSpendsAndRefundsPoints()
    {
        string miner = SkillColumns + "[0]/Layout/SkillButton(Clone)";
        // 4e9 transferred gives ascension level 2 and 4 points once ReloadData runs.
        Control.Instance.data.GeneralInfo.AscensionTransferedMoney = 4e9;
        Control.Instance.ReloadData();
        scene.Click("UI/Menu/Skills");
        scene.RunFrames(1);
        // The finally block must run even when an assert fails, because the minus modifier would
        // otherwise turn later tests' skill clicks into refunds.
        try
        {
            Assert.Contains("Points : 4/4", scene.Screen());
            Assert.Contains("2/4", scene.Screen());

            // The Mid tier opens at ascension level 32: hovering selects it, the click does nothing.
            Assert.False(scene.Find(miner + "[1]").GetComponent<Button>().interactable);
            Assert.Equal("Earn 12 points\nto unlock", scene.Find(miner + "[1]/Info").GetComponent<Text>().text);
            // The click on the locked button selects it for the description without spending a
            // point.
            scene.Click(miner + "[1]");
            Assert.Contains("Crystal worth 0% (10%) more money", scene.Screen());
            Assert.Contains("Points : 4/4", scene.Screen());

            scene.Click(miner + "[0]");
            Assert.Equal(1, AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Basic].Level);
            Assert.Contains("Lucky!\nLevel: 1", scene.Screen());
            Assert.Contains("Points : 3/4", scene.Screen());
            Assert.Contains("When the Miner do a Critical Hit, 1% (2%) to find a Crystal", scene.Screen());

            scene.Click("UI/SkillWindow/Panel/Modifier");
            Assert.Equal("-", scene.Find("UI/SkillWindow/Panel/Modifier/Label").GetComponent<Text>().text);
            // With the modifier on minus, the same button takes the level back off and returns its
            // point.
            scene.Click(miner + "[0]");
            Assert.Equal(0, AscensionSkills.Instance[WorkerType.miner, AscensionSkillType.Basic].Level);
            Assert.Contains("Points : 4/4", scene.Screen());
        }
        finally
        {
            // The modifier button toggles, so it is clicked only when the modifier is not already
            // Plus.
            if (AscensionSkills.Instance.Modifier != AscensionSkillModifier.Plus)
            {
                scene.Click("UI/SkillWindow/Panel/Modifier");
            }
        }
    }

    [Fact]
    public void SpellsUnlockWithRanksAndWorkWhileActive()
    {
        // A played game's clock is the Unix time, seeded by the time server.
        Control.Instance.data.GeneralInfo.Time = 1800000000;
        // Spells unlock through Metal achievement ranks: none at first, one at 25, four at 150.
        Assert.Equal(0, Spells.Instance.SpellUnlockedAmount);
        Achievements.Instance[AchievementType.Metal].StatValue = 25;
        Assert.Equal(1, Spells.Instance.SpellUnlockedAmount);
        Achievements.Instance[AchievementType.Metal].StatValue = 150;
        Assert.Equal(4, Spells.Instance.SpellUnlockedAmount);

        Control.Instance.data.MinerInfo.AutoLevel = 3;
        Upgrades.Instance.ReloadData();
        // Auto level 3 yields one item a second before any spell.
        Assert.Equal(1, MiningControl.Instance.ItemPerSecond);
        try
        {
            Spells.Instance.UseSpell((int)SpellType.PowerUp);
            // PowerUp doubles the rate while it is active.
            Assert.Equal(2, MiningControl.Instance.ItemPerSecond);
            // The other three spells are unlocked and unused, so the nearest ready time is 0.
            Assert.Equal(0, Spells.Instance.MinCooldownTimeLeft());
            Spells.Instance.AddTime(1000);
            // AddTime(1000) runs the active effect out, while the cooldown still reads between
            // 1790 and 1800.
            Assert.Equal(1, MiningControl.Instance.ItemPerSecond);
            Assert.InRange(Spells.Instance.CooldownTimeLeft((int)SpellType.PowerUp), 1790, 1800);

            Control.Instance.data.MinerInfo.AutoLevel = 0;
            Control.Instance.data.MinerInfo.CriticalPowerLevel = 1;
            Upgrades.Instance.ReloadData();
            Inventory.Instance[0, ItemType.Ingot, -1, 0] = 1;
            Spells.Instance.UseSpell((int)SpellType.QualityCertification);
            Spells.Instance.UseSpell((int)SpellType.ForgeMaster);
            Spells.Instance.UseSpell((int)SpellType.MagicMaster);
            // PowerUp was cast first, so it has the least cooldown left once all four are in use.
            Assert.Equal(Spells.Instance.CooldownTimeLeft((int)SpellType.PowerUp), Spells.Instance.MinCooldownTimeLeft());

            // Every hit is critical: one click mines 2 ore at critical power 1, and the dagger
            // gets +50 from the forge and +50 more from the enchanter.
            scene.Click(SceneFixture.Worker(WorkerType.miner) + "/Action");
            Assert.Equal(2, Inventory.Instance[0, ItemType.Ore, -1, 0]);
            scene.Click(SceneFixture.Worker(WorkerType.blacksmith) + "/Action");
            Assert.Equal(1, Inventory.Instance[0, ItemType.Equipment, -1, 50]);
            scene.Click(SceneFixture.Worker(WorkerType.enchanter) + "/Action");
            Assert.Equal(1, Inventory.Instance[0, ItemType.Equipment, 0, 100]);

            // With under 0.1 s of a spell left, the time since the last frame is credited once, at
            // one ore a second.
            Spells.Instance.AddTime(1000);
            Control.Instance.data.MinerInfo.AutoLevel = 3;
            Control.Instance.data.MinerInfo.CriticalPowerLevel = 0;
            Upgrades.Instance.ReloadData();
            scene.RunFrames(1);
            long ore = Inventory.Instance[0, ItemType.Ore, -1, 0];
            float lastFrame = BlacksmithGUI.Instance.lastTime;
            Spells.Instance.UseSpell((int)SpellType.MagicMaster);
            // The spell is left with 0.05 s to run.
            Spells.Instance.AddTime(SpellActiveDurationComposite.GetValue((int)SpellType.MagicMaster) - 0.05f);
            // The sleep opens a gap of about two real seconds before the next frame.
            System.Threading.Thread.Sleep(2000);
            scene.RunFrames(1);
            // The gap is measured from the frame clock the game itself uses, cut to whole seconds.
            long seconds = (long)(BlacksmithGUI.Instance.lastTime - lastFrame);
            // One extra ore is allowed for the seconds being truncated.
            Assert.InRange(Inventory.Instance[0, ItemType.Ore, -1, 0] - ore, seconds, seconds + 1);
        }
        finally
        {
            // Runs every cast spell out, because cast spells are not part of the save and NewGame
            // leaves them active.
            Spells.Instance.AddTime(1000);
        }
    }

    [Fact]
    public void MinCooldownTimeLeftScansEveryUnlockedSpell()
    {
        Control.Instance.data.GeneralInfo.Time = 1800000000;
        // One rank unlocks only PowerUp, so the minimum can only be its cooldown.
        Achievements.Instance[AchievementType.Metal].StatValue = 25;
        try
        {
            Spells.Instance.UseSpell((int)SpellType.PowerUp);
            Assert.Equal(Spells.Instance.CooldownTimeLeft(1), Spells.Instance.MinCooldownTimeLeft());
            // Right after casting, PowerUp has close to 1800 s of cooldown left.
            Assert.InRange(Spells.Instance.MinCooldownTimeLeft(), 1790, 1800);

            // Two unlocked: spell 2, cast 1000 s before spell 1, is the nearest ready.
            Achievements.Instance[AchievementType.Metal].StatValue = 50;
            Spells.Instance.UseSpell((int)SpellType.QualityCertification);
            // Moving the game clock forward 1000 s before the second cast puts spell 2 at about
            // 800 s left against 1800 s for spell 1.
            Control.Instance.data.GeneralInfo.Time += 1000;
            Spells.Instance.UseSpell((int)SpellType.PowerUp);
            Assert.Equal(Spells.Instance.CooldownTimeLeft(2), Spells.Instance.MinCooldownTimeLeft());
            Assert.InRange(Spells.Instance.MinCooldownTimeLeft(), 790, 800);
        }
        finally
        {
            Spells.Instance.AddTime(1000);
        }
    }

    [Fact]
    public void GemShopSellsForGemsAndRefusesWhatCannotBeHad()
    {
        Inventory.Instance[0, ItemType.Equipment, 0, 0] = 1;
        // With no gems, none of the options can be bought.
        for (int id = 0; id < PremiumShopOption.Count; id++)
        {
            Assert.False(PremiumShopOption.CanBuy(id));
        }
        // Option 0 needs ascension money to move, which a new game does not have; options 1 and 2
        // are offered from the start.
        Assert.False(PremiumShopOption.IsAvailable(0));
        Assert.True(PremiumShopOption.IsAvailable(1) && PremiumShopOption.IsAvailable(2));

        Control.Instance.data.GeneralInfo.PremiumCurrency = 300;
        new PremiumShopOption(1).Buy();
        // Option 1 doubles the premium multiplier, so the dagger sells for 7.5 × 2 = 15.
        Assert.Equal(2, Control.Instance.data.GeneralInfo.PremiumMultiplier);
        scene.Click(SceneFixture.Worker(WorkerType.merchant) + "/Action");
        Assert.Equal(15, Control.Instance.data.GeneralInfo.Money);
        new PremiumShopOption(2).Buy();
        Assert.Equal(5e8 + 15, Control.Instance.data.GeneralInfo.Money);
        // Options 1 and 2 took 200 of the 300 gems together.
        Assert.Equal(100, Control.Instance.data.GeneralInfo.PremiumCurrency);

        Ascension.Instance.Money = 4e9;
        Assert.True(PremiumShopOption.IsAvailable(0) && PremiumShopOption.CanBuy(0));
        new PremiumShopOption(0).Buy();
        // Option 0 ascends for gems but keeps the run's money, unlike AscensionReset.
        Assert.Equal(2, Ascension.Instance.Level);
        Assert.Equal(5e8 + 15, Control.Instance.data.GeneralInfo.Money);
        Assert.False(PremiumShopOption.IsAvailable(0));
        // It took the last 100 gems, and the level it moved is no longer on offer.
        Assert.Equal(0, Control.Instance.data.GeneralInfo.PremiumCurrency);
        Assert.False(PremiumShopOption.CanBuy(2));

        // Ten ranks are worth 50 gems.
        Achievements.Instance[AchievementType.Metal].StatValue = 50;
        Assert.True(PremiumShopOption.CanBuy(2));
        // Option 1 is still refused even with gems enough, as the multiplier is already bought.
        Assert.False(PremiumShopOption.CanBuy(1));
    }

    [Fact]
    public void FreeAscensionCountsTheRunsMoneyOnce()
    {
        Control.Instance.data.GeneralInfo.PremiumCurrency = 100;
        Ascension.Instance.Money = 4e9;
        // The static Buy(0) ascends for 100 gems: 4e9 gives level 2 and 4 points.
        PremiumShopOption.Buy(0);
        Assert.Equal(2, Ascension.Instance.Level);
        Assert.Equal(4, AscensionSkills.Instance.TotalSkillPoint);

        // Reloading the game must not offer the same money again, nor a later ascension move it twice.
        Control.Instance.ReloadData();
        Assert.False(PremiumShopOption.IsAvailable(0));
        Ascension.Instance.AscensionReset();
        // The later reset finds nothing new to move: the total stays 4e9 and the level stays 2.
        Assert.Equal(4e9, Ascension.Instance.TransferedMoney);
        Assert.Equal(2, Ascension.Instance.Level);
    }

    [Fact]
    public void GemWindowListsPacksAndOnlyPaidPurchasesAddGems()
    {
        scene.Click("UI/Menu/Gems");
        scene.RunFrames(1);
        var screen = scene.Screen();
        // Each pack shows its gem count, bonus and price; 10,000 gems appear as "x 10.0K".
        foreach (string text in new[] { "x 100", "0% bonus", "$0.99", "x 500", "25% bonus", "$3.99", "x 10.0K", "100% bonus", "$49.99" })
        {
            Assert.Contains(text, screen);
        }

        // A market purchase that gets cancelled shows a message and adds no gems.
        scene.Click("UI/GemWindow/Panel/Options/GemOption(Clone)[0]");
        Assert.True(scene.Find("UI/MessageWindow").activeSelf);
        Assert.Contains("Market purchase cancelled", scene.Screen());
        Assert.Equal(0, Control.Instance.data.GeneralInfo.PremiumCurrency);
        scene.Click("UI/MessageWindow/Panel/OK");

        Control.Instance.data.GeneralInfo.PremiumCurrency = 600;
        // A refund of the 500 pack takes those gems back: 600 becomes 100.
        StoreEvents.OnMarketRefund(StoreInfo.CurrencyPacks.Find(pack => pack.ItemId == "i_gems_500"));
        Assert.Equal(100, Control.Instance.data.GeneralInfo.PremiumCurrency);
        Assert.Contains("Purchase has been refunded.\nPurchased Gems have been removed from your inventory.", scene.Screen());

        StoreInventory.CompleteMarketPurchase("i_gems_1000");
        Assert.Equal(1100, Control.Instance.data.GeneralInfo.PremiumCurrency);
        // The gems are credited only to PremiumCurrency in the save; the store's own balance stays
        // 0.
        Assert.Equal(0, StoreInventory.GetItemBalance("currency_gems"));
        Assert.Contains("You successfully purchase 1000 Gems.", scene.Screen());
    }

    /// <summary>
    /// A notice from an earlier test may still be in motion, which drops new level-up notices.
    /// </summary>
    void ClearNotice()
    {
        scene.Find("UI/Notification").GetComponent<InAndOutMotion>().enabled = false;
        // Blank text lets NoticeText read only notices raised after this call.
        scene.Find("UI/Notification/Text").GetComponent<Text>().text = string.Empty;
    }

    string NoticeText()
    {
        return scene.Find("UI/Notification/Text").GetComponent<Text>().text;
    }
}
