/*
 * Drives the scene's building dialogs, trade popup and shared stats through their public methods,
 * then checks the resulting labels, active flags and resource totals. Each test opens a dialog,
 * mostly by calling ReSelect on a named StructureSelector, then acts on it and reads labels
 * through Text and Field. The asserted numbers therefore rest on the scene's starting stats, among
 * them 5000 gold, 500 tools, 500 oil, 20 gems and 100 armory. Engine.Frame and Engine.Run advance
 * time so countdowns tick. stats.UpdateUI folds pending deltas into the visible totals, which is
 * why some asserts add deltaGoldPlus and subtract deltaGoldMinus.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResourcesTests : SceneTest
{
    /// <summary>
    /// Looked up by name on every access, so each test gets the object from the scene it is
    /// currently running against.
    /// </summary>
    AutoProducingBuildings dialog { get { return Get<AutoProducingBuildings>("AutoProducingBuildings"); } }
    TownHallPRod_Upgrades townHall { get { return Get<TownHallPRod_Upgrades>("TownHallPRod_Upgrades"); } }

    [Fact]
    public void BuildingInfoShowsTheMineFromTheDataFileAndHides()
    {
        BuildingDetails details = Get<BuildingDetails>("BuildingDetails");
        // Index 5 selects the Mine entry; the Mine has oil as a cost, so the oil row shows while
        // the metals and population rows stay hidden.
        details.infoClicked(5);
        Assert.True(details.Details.activeSelf);
        Assert.Equal("Mine", Text(details, "buildingName"));
        Assert.Equal(new[] { "500", "50", "20", "600", "200", "3 x 3", "4hr 0min " }, new[] { Text(details, "cost_Coins"),
            Text(details, "cost_tool"), Text(details, "cost_oil"), Text(details, "ConstructionTime"), Text(details, "Capacity"),
            Text(details, "cost_Patch"), Text(details, "ProductionTime") });
        Assert.Equal("4", Text(details, "XPsOnConstruction"));
        Assert.Equal("ItemIcons1", Field<Image>(details, "ProductionItemIcon").sprite.name);
        Assert.True(details.oil.activeSelf);
        Assert.False(details.metals.activeSelf);
        Assert.False(details.PopulationObject.activeSelf);
        details.HideDetails();
        Assert.False(details.Details.activeSelf);
        // Reopening with another index rewrites the same labels; 6hr 40min is 24000 seconds run
        // through ConvertSecondsToTime.
        details.infoClicked(2);
        Assert.Equal("6hr 40min ", Text(details, "ProductionTime"));
    }

    [Fact]
    public void HutDialogShowsItsLevelProductionCountdownAndNextLevel()
    {
        Get<StructureSelector>("Hut").ReSelect();
        // One frame runs the dialog's countdown update, which starts one second below the
        // five-hour cycle.
        Engine.Frame();
        Assert.True(dialog.DIALOG.activeSelf);
        Assert.Equal(new[] { "Hut", "LEVEL  1", "20", "100", "4 h 59 m 59 s " }, new[] { Text(dialog, "Heading"),
            Text(dialog, "CurrentUpgrade"), Text(dialog, "ProductionPerHour"), Text(dialog, "StorageCapacity"), Text(dialog, "RemainingTime") });
        // Three seconds of engine time take the countdown from 4 h 59 m 59 s to 4 h 59 m 56 s.
        Engine.Run(3);
        Assert.Equal("4 h 59 m 56 s ", Text(dialog, "RemainingTime"));
        Assert.Equal(new[] { "800", "80", "2", "2" }, new[] { Text(dialog, "Coins_UpdateCost"), Text(dialog, "Tools_UpdateCost"),
            Text(dialog, "Upgrade_RewardGems"), Text(dialog, "Upgrade_XPs") });
        // The upgrade stays locked at town hall level 1; raising TownHallLevel and reselecting
        // unlocks it.
        Assert.True(dialog.UpgradeSectionLock.activeSelf);
        stats.TownHallLevel = 2;
        Get<StructureSelector>("Hut").ReSelect();
        Assert.False(dialog.UpgradeSectionLock.activeSelf);
    }

    [Fact]
    public void UpgradeWithEnoughCoinsAndToolsRaisesTheLevelAndPays()
    {
        Get<StructureSelector>("Hut").ReSelect();
        dialog.UpgradeClicked();
        Assert.Equal(2, Get<StructureSelector>("Hut").CurrentUpgrade);
        // The totals follow the level-2 costs shown in the dialog: 5000 - 800 = 4200 gold, 500 -
        // 80 = 420 tools, plus the reward of 2 gems (20 to 22) and 2 experience.
        Assert.Equal(new[] { 4200, 420, 22, 2, 25 }, new[] { stats.gold, stats.tool, stats.crystals, stats.experience, stats.Population });
        // The upgrade swaps the Hut's level sprite objects and sets its grass down, so it is no
        // longer moving.
        Assert.True(Shown("HutLevel2"));
        Assert.False(Shown("HutLevel1"));
        Assert.False(dialog.DIALOG.activeSelf);
        Assert.False(Get<GrassCollider2D>("HutGrass").isMoving);
    }

    [Fact]
    public void UpgradeWithoutEnoughCoinsTurnsTheCostRedAndChangesNothing()
    {
        // One coin short of the 800 upgrade cost, so the upgrade is refused.
        stats.gold = 799;
        Get<StructureSelector>("Hut").ReSelect();
        dialog.UpgradeClicked();
        Assert.Equal(Color.red, Field<Text>(dialog, "Coins_UpdateCost").color);
        Assert.Equal(1, Get<StructureSelector>("Hut").CurrentUpgrade);
        // Net gold is checked, including pending deltas, to prove nothing was queued for later
        // either.
        Assert.Equal(new[] { 799, 500, 20, 0 }, new[] { stats.gold + stats.deltaGoldPlus - stats.deltaGoldMinus, stats.tool, stats.crystals, stats.experience });
        Assert.True(dialog.DIALOG.activeSelf);
    }

    [Fact]
    public void FinishNowTakesTheGemsFillsTheProductionAndClosesOrAsksForGems()
    {
        Get<StructureSelector>("Hut").ReSelect();
        Engine.Frame();
        // With the starting 20 gems the finish-now cost is not affordable, so the get-more-gems
        // dialog opens and the hut dialog stays open.
        dialog.FinishNow();
        Assert.True(Shown("GetMoreGemsDialog"));
        Assert.True(dialog.DIALOG.activeSelf);
        stats.crystals = 40;
        dialog.FinishNow();
        // 40 - 30 leaves 10, so finishing costs 30 gems and fills production up to the storage
        // capacity of 100.
        Assert.Equal(10, stats.crystals);
        Assert.Equal(100f, Get<MessageNotification>("Hut").CurrentlyProduced);
        Assert.False(dialog.DIALOG.activeSelf);
    }

    [Fact]
    public void ClosingSetsTheBuildingDownAndClosingToMoveItDoesNot()
    {
        Get<StructureSelector>("Hut").ReSelect();
        // Closing in order to move leaves the grass in moving mode; the normal close below sets it
        // back down.
        dialog.CloseDialogToMoveBuilding();
        Assert.False(dialog.DIALOG.activeSelf);
        Assert.True(Get<GrassCollider2D>("HutGrass").isMoving);
        Get<StructureSelector>("Hut").ReSelect();
        dialog.HideAutoProducingBuildingsDialog();
        Assert.False(dialog.DIALOG.activeSelf);
        Assert.False(Get<GrassCollider2D>("HutGrass").isMoving);
    }

    [Fact]
    public void StorageShowsTheStorageView()
    {
        // A storage building switches the dialog to its storage view, which shows the current
        // capacity of 1000 next to 2000 after the upgrade.
        Get<StructureSelector>("MetalStorage").ReSelect();
        Assert.True(dialog.StorageObject.activeSelf);
        Assert.False(dialog.ProductionObject.activeSelf);
        Assert.Equal("StorageObj_Icons0", dialog.StorageObject_Icon.sprite.name);
        Assert.Equal(new[] { "MetalStorage", "1000", "2000" }, new[] { Text(dialog, "Heading"), dialog.StorageObject_Text.text,
            Text(dialog, "Updated_StorageCapacity") });
    }

    [Fact]
    public void TownHallUpgradeUnlocksAboveItsLevelAndReservesPopulation()
    {
        Get<StructureSelector>("TownHall").ReSelect();
        Assert.True(townHall.TownHallDialog.activeSelf);
        Assert.True(townHall.UpgradeDialogLock.activeSelf);
        // Raising the player level above the town hall level removes the upgrade lock.
        stats.level = 2;
        Get<StructureSelector>("TownHall").ReSelect();
        Assert.False(townHall.UpgradeDialogLock.activeSelf);
        townHall.UpgradeClicked();
        // The upgrade costs 4000 gold (5000 to 1000) and 400 tools (500 to 100), and reserves 5
        // population.
        Assert.Equal(new[] { 2, 2, 5, 1000, 100 }, new[] { stats.TownHallLevel, Get<StructureSelector>("TownHall").CurrentUpgrade,
            stats.occupiedPopulation, stats.gold, stats.tool });
        Assert.False(townHall.TownHallDialog.activeSelf);
    }

    [Fact]
    public void TownHallUpgradeNeedsFreePopulation()
    {
        stats.level = 2;
        // With 16 already occupied, there is not enough free population for the 5 the upgrade
        // reserves, so level, population and net gold all stay as they were.
        stats.occupiedPopulation = 16;
        Get<StructureSelector>("TownHall").ReSelect();
        townHall.UpgradeClicked();
        Assert.Equal(new[] { 1, 16, 5000 }, new[] { stats.TownHallLevel, stats.occupiedPopulation, stats.gold + stats.deltaGoldPlus - stats.deltaGoldMinus });
        Assert.True(townHall.TownHallDialog.activeSelf);
    }

    [Fact]
    public void TownHallUpgradeAboveLevelTwentyNeedsItsOilToo()
    {
        stats.level = 22;
        stats.gold = 1000000;
        stats.tool = 100000;
        StructureSelector selector = Get<StructureSelector>("TownHall");
        // Upgrade 21 is past level twenty, where the oil cost row appears; ShowDetails is called
        // directly so the dialog reads this upgrade value.
        selector.CurrentUpgrade = 21;
        townHall.ShowDetails(selector, selector.messageNotification, "Mine");
        Assert.True(townHall.oil.activeSelf);
        townHall.UpgradeClicked();
        // 500 oil cannot pay that cost, so the upgrade is refused, the level stays at 21 and the
        // oil cost turns red.
        Assert.Equal(new[] { 21, 500 }, new[] { selector.CurrentUpgrade, stats.Oil + stats.deltaOilPlus - stats.deltaOilMinus });
        Assert.Equal(Color.red, Field<Text>(townHall, "Oil_UpdateCost").color);
    }

    [Fact]
    public void TownHallFinishNowAsksForGemsThenFillsAndCloses()
    {
        Get<StructureSelector>("TownHall").ReSelect();
        // A short run lets the town hall's countdown start before finishing is attempted.
        Engine.Run(0.2);
        townHall.FinishNow();
        Assert.True(Shown("GetMoreGemsDialog"));
        stats.crystals = 40;
        townHall.FinishNow();
        Assert.Equal(10, stats.crystals);
        // The town hall fills to its own capacity of 500 for the same 30 gems.
        Assert.Equal(500f, Get<MessageNotification>("TownHall").CurrentlyProduced);
        Assert.False(townHall.TownHallDialog.activeSelf);
        Get<StructureSelector>("TownHall").ReSelect();
        townHall.CloseTownHallDialog();
        Assert.False(townHall.TownHallDialog.activeSelf);
    }

    /// <summary>
    /// Shared setup: an Armory trade priced at 20 gold per unit, raised to a count of two.
    /// </summary>
    static TownHallPopup ArmoryTradeForTwo()
    {
        TownHallPopup popup = Get<TownHallPopup>("TownHallPopup");
        popup.PopulateTownHallPopup("Armory", "20");
        popup.ShowTownHallPopup("Armory");
        Engine.Frame();
        popup.IncreaseCount();
        popup.IncreaseCount();
        return popup;
    }

    [Fact]
    public void BuyingAndSellingTradeCountUnitsForTheGoldTotal()
    {
        TownHallPopup popup = ArmoryTradeForTwo();
        popup.Buy();
        stats.UpdateUI();
        // Buying two units at 20 each costs 40 gold (5000 to 4960) and adds two armory (100 to
        // 102), then closes the popup.
        Assert.Equal(new[] { 4960, 102 }, new[] { stats.gold, stats.armory });
        Assert.False(popup.gameObject.activeSelf);
        popup.ShowTownHallPopup("Armory");
        // The count is still two after reopening, so selling returns exactly what was bought.
        popup.Sell();
        stats.UpdateUI();
        Assert.Equal(new[] { 5000, 100 }, new[] { stats.gold, stats.armory });
        popup.DecreaseCount();
        popup.DecreaseCount();
        // At a count of zero, buying moves nothing.
        popup.Buy();
        stats.UpdateUI();
        Assert.Equal(new[] { 5000, 100 }, new[] { stats.gold, stats.armory });
    }

    [Fact]
    public void BuyingWithTooLittleGoldChangesNothing()
    {
        // 39 gold is one short of the 40 that two units cost, so the purchase is refused and the
        // popup stays open.
        stats.gold = 39;
        TownHallPopup popup = ArmoryTradeForTwo();
        popup.Buy();
        stats.UpdateUI();
        Assert.Equal(new[] { 39, 100 }, new[] { stats.gold, stats.armory });
        Assert.True(popup.gameObject.activeSelf);
    }

    [Fact]
    public void PendingChangesCountInTheEnoughChecksUntilUpdateUIAppliesThem()
    {
        // Gems are applied at once (20 + 5 - 2 = 23), while gold and the other resources wait as
        // deltas until UpdateUI.
        stats.AddResources(50, 10, 5, 0, 0, 0, 0);
        stats.SubstractResources(30, 0, 2, 1, 1, 1, 1);
        Assert.Equal(new[] { 23, 5000 }, new[] { stats.crystals, stats.gold });
        // The enough checks include pending deltas: gold is 5000 + 50 - 30 = 5020 and mana is 500
        // + 10 = 510, which UpdateUI then stores in Oil; each check passes at the net value and
        // fails one above it.
        Assert.True(stats.EnoughGold(5020) && stats.EnoughMana(510) && stats.EnoughTool(499));
        Assert.True(stats.EnoughMetal(99) && stats.EnoughJewelry(99) && stats.EnoughArmory(99));
        Assert.False(stats.EnoughGold(5021) || stats.EnoughMana(511) || stats.EnoughTool(500));
        Assert.False(stats.EnoughMetal(100) || stats.EnoughJewelry(100) || stats.EnoughArmory(100));
        stats.UpdateUI();
        // After UpdateUI the deltas are cleared and the net values become the totals and texts.
        Assert.Equal(new[] { 5020, 510, 499, 99, 0, 0 }, new[] { stats.gold, stats.Oil, stats.tool, stats.metal, stats.deltaGoldPlus, stats.deltaToolMinus });
        Assert.Equal(new[] { "5020", "23", "0/20" }, new[] { stats.goldText.text, stats.crystalsText.text, stats.populationText.text });
    }

    [Fact]
    public void RemainingTimeShowsHoursWhateverTheMinutesAndZeroSecondsAtTheEnd()
    {
        foreach (MonoBehaviour dialog in new MonoBehaviour[] { townHall, dialog })
            foreach ((float seconds, string text) in new[] { (7205f, "2 h 0 m 5 s "), (3725f, "1 h 2 m 5 s "), (125f, "2 m 5 s "), (5f, "5 s "), (0f, "0 s ") })
            {
                // ShowRemainingTime is non-public, so it is found by reflection on each dialog's
                // own type; the second argument is a fixed five-hour total.
                dialog.GetType().GetMethod("ShowRemainingTime", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { seconds, 18000f });
                Assert.Equal(text, Text(dialog, "RemainingTime"));
            }
    }

    [Fact]
    public void ConvertSecondsToTimeShowsMinutesUnderAnHourAndNothingUnderAMinute()
    {
        BuildingDetails details = Get<BuildingDetails>("BuildingDetails");
        // Under a minute gives an empty string, and under an hour gives minutes without the
        // trailing space; from one hour on, hours and minutes are shown even when the minutes are
        // zero.
        Assert.Equal(new[] { "", "1min", "59min", "1hr 0min ", "2hr 5min " }, new[] { details.ConvertSecondsToTime(59),
            details.ConvertSecondsToTime(60), details.ConvertSecondsToTime(3599), details.ConvertSecondsToTime(3600), details.ConvertSecondsToTime(7500) });
    }
}
