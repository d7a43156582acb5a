/*
 * Drives the town hall dialog: it shows a structure's production state, counts down its production
 * time, prices the next upgrade and applies either the upgrade or a finish paid in gems.
 * ShowDetails must run first. It stores the selected structure, its notification and its level,
 * and maps the type name to a row of structureCreator.structures. PopulateDetailDialog then starts
 * a one-second Countdown, and Calculate_Show_NextUpdate fills in the prices. VerifyConditions,
 * UpgradeBuilding and FinishNow later read the fields these steps set: the prices, the required
 * population and gems_Cost. CloseTownHallDialog stops the countdown.
 */
using UnityEngine;
using UnityEngine.UI;


public class TownHallPRod_Upgrades : MonoBehaviour {

    public GameObject TownHallDialog;
    public GameObject UpgradeDialogLock;

    public TownHallManager townHallManager;
    public ResourceGenerator resourceGenerator;
    public Stats stats;
    public StructureCreator structureCreator;

    StructureSelector structureSelector;
    MessageNotification messageNotification;

    /// <summary>
    /// The town hall level copied from the selected structure. All next-level values use
    /// currentUpgrade + 1.
    /// </summary>
    int currentUpgrade;

    [SerializeField] Text CurrentUpgrade;
    [SerializeField] Text RemainingTime;
    [SerializeField] Text StorageCapacity;
    [SerializeField] Text NextUpgrade;
    [SerializeField] Image TimeBar;

    [Header("Next Upgrade stuff")]
    [SerializeField] Text GemsCost_FinishNow;
    public GameObject metals;
    public GameObject oil;
    public GameObject jewelry;
    public GameObject armory;

    [SerializeField] Text Updated_StorageCapacity;
    [SerializeField] Text Coins_UpdateCost;
    [SerializeField] Text Tools_UpdateCost;
    [SerializeField] Text Metals_UpdateCost;
    [SerializeField] Text Oil_UpdateCost;
    [SerializeField] Text Jewelry_UpdateCost;
    [SerializeField] Text Armory_UpdateCost;
    [SerializeField] Text Updated_RequiredPopulation;
    [SerializeField] Text RewardGemsOnUpgrade;
    [SerializeField] Text RewardXPsOnUpgrade;
    bool isUpgradeAvailable;

    float remaining_Time;                         // in seconds
    float total_Time;                             // in seconds
    /// <summary>
    /// The gem price to finish now. It is recomputed on each countdown tick and read by FinishNow.
    /// </summary>
    int gems_Cost;
    /// <summary>
    /// The row of structureCreator.structures chosen from the type name in ShowDetails. Any name
    /// not listed there leaves it at 0.
    /// </summary>
    int buildingIndex;
    int Coins_price;
    int Tools_price;
    int Metals_price;
    int Oil_price;
    int Jewelry_price;
    int Armory_price;
    int rewardGems;
    int UpdateXPs;
    float prodPerHour;
    float storageCapacity;
    float currentlyProduced;
    float updated_storageCapacity;
    float updated_prodPerHour;
    int basic_REQUIREDPopulation;
    int updated_RequiredPopulation;

    public InAppManager inAppManager;

    /// <summary>
    /// Called once per second by InvokeRepeating. Each tick takes one second off. The tick that
    /// reaches 0 or below cancels the repeat but still updates the gem cost and the time display
    /// with that value.
    /// </summary>
    void Countdown()
    {

        if (((remaining_Time) -= 1) <= 0)
        {
            Debug.Log("Cancelling Invoke");
            CancelInvoke("Countdown");
        }

        Calculate_Show_Gems((int)remaining_Time);

        ShowRemainingTime(remaining_Time, total_Time);
    }

    void Calculate_Show_Gems(int time)
    {
        // The cost comes from the whole seconds still left; for example, 7200.0 s passes 7200.
        gems_Cost = EconomyFormulas.Gems_Calculation(time);
        this.GemsCost_FinishNow.text = gems_Cost.ToString();
    }

    public void UpgradeClicked()
    {
        MusicManager.instance.Click();
        if (VerifyConditions())
        {
            UpgradeBuilding();
        }
        else
        {
            Debug.Log("Not Enough Resources");
        }
    }

    /// <summary>
    /// Acts only after ShowDetails has set structureSelector.
    /// </summary>
    void UpgradeBuilding()
    {
        if (structureSelector != null)
        {
            // An exception in any step is caught and dropped. Steps already done, such as the
            // added population, stay applied.
            try
            {
                // Only the extra population for the next level is occupied, as computed in
                // Calculate_Show_NextUpdate.
                stats.occupiedPopulation += updated_RequiredPopulation;
                // These are the prices VerifyConditions just left, with the four extra resources
                // at 0 up to level 20. The third slot, gems, stays 0.
                stats.SubstractResources(Coins_price, Oil_price, 0, Tools_price, Armory_price, Jewelry_price, Metals_price);
                // The new level is passed to the structure, its sprites and stats.TownHallLevel
                // before the UI refresh.
                currentUpgrade++;
                structureSelector.CurrentUpgrade = currentUpgrade;
                structureSelector.UpdateSpritesAccordingToLevel();
                stats.TownHallLevel = currentUpgrade;
                stats.UpdateUI();

                CloseTownHallDialog();
            }
            catch
            {
            }
        }
    }

    public void ShowDetails( StructureSelector _structureSelector, MessageNotification _messageNotification , string _StructureType)
    {
        this.structureSelector = _structureSelector;

        this.messageNotification = _messageNotification;

        this.currentUpgrade = _structureSelector.CurrentUpgrade;

        // Type names not matched below keep row 0; for example, "Mine" selects row 5.
        this.buildingIndex = 0;

        switch (_StructureType)
        {
            case "Hut":
                this.buildingIndex = 1;
                break;
            case "StiltHouse":
                this.buildingIndex = 2;
                break;
            case "LongHouse":
                this.buildingIndex = 3;
                break;
            case "Cottage":
                this.buildingIndex = 4;
                break;
            case "Mine":
                this.buildingIndex = 5;
                break;
            case "OilRefinery":
                this.buildingIndex = 6;
                break;
        }

        // Both calls read the fields set above. The detail view starts the countdown first, then
        // the next-level prices and the lock are filled in.
        PopulateDetailDialog();

        Calculate_Show_NextUpdate();
        TownHallDialog.SetActive( true );
    }

    void Calculate_Show_NextUpdate()
    {
        // Resets the colours that a failed VerifyConditions turned red. Only the coin and tool
        // rows are reset here; the other four rows keep their colour.
        this.Coins_UpdateCost.color = Color.white;
        this.Tools_UpdateCost.color = Color.white;

        // Each value is read as text from the row and parsed with int.Parse, which throws on
        // non-numeric text.
        updated_prodPerHour = int.Parse(structureCreator.structures[buildingIndex]["ProdPerHour"]);
        updated_storageCapacity = int.Parse(structureCreator.structures[buildingIndex]["StoreCap"]);

        basic_REQUIREDPopulation = int.Parse(structureCreator.structures[buildingIndex]["OccupiedPopulation"]);

        rewardGems = int.Parse(structureCreator.structures[buildingIndex]["GemReward"]);
        UpdateXPs = int.Parse(structureCreator.structures[buildingIndex]["XpAward"]);

        // Production and storage are scaled to the next level, currentUpgrade + 1.
        updated_prodPerHour = EconomyFormulas.TownHall_Production((int)updated_prodPerHour, currentUpgrade + 1);
        updated_storageCapacity = EconomyFormulas.TownHall_StorageCapsity((int)updated_storageCapacity, currentUpgrade + 1);

        // Only the step between levels is charged: the population total for the next level minus
        // the total for the current one.
        updated_RequiredPopulation = EconomyFormulas.TownHall_Population_For_Upgrade(basic_REQUIREDPopulation, currentUpgrade + 1) - EconomyFormulas.TownHall_Population_For_Upgrade(basic_REQUIREDPopulation, currentUpgrade);

        // The gem reward shown is the current level itself, replacing the GemReward value read
        // above; for example, level 4 shows 4.
        rewardGems = currentUpgrade;
        UpdateXPs = EconomyFormulas.TownHall_UpgradeXp(UpdateXPs, currentUpgrade + 1);

        Updated_RequiredPopulation.text = updated_RequiredPopulation.ToString();
        RewardGemsOnUpgrade.text = rewardGems.ToString();
        RewardXPsOnUpgrade.text = UpdateXPs.ToString();

        this.Coins_price = int.Parse(structureCreator.structures[buildingIndex]["Coins"]);
        this.Tools_price = int.Parse(structureCreator.structures[buildingIndex]["Tools"]);

        this.Metals_price = int.Parse(structureCreator.structures[buildingIndex]["Metals"]);
        this.Oil_price = int.Parse(structureCreator.structures[buildingIndex]["Oil"]);
        this.Jewelry_price = int.Parse(structureCreator.structures[buildingIndex]["Jewelry"]);
        this.Armory_price = int.Parse(structureCreator.structures[buildingIndex]["Armory"]);

        // Every base price is scaled by Cost_Calculation for the next level.
        this.Coins_price = EconomyFormulas.Cost_Calculation(Coins_price, currentUpgrade + 1);
        this.Tools_price = EconomyFormulas.Cost_Calculation(Tools_price, currentUpgrade + 1);

        this.Metals_price = EconomyFormulas.Cost_Calculation(Metals_price, currentUpgrade + 1);
        this.Oil_price = EconomyFormulas.Cost_Calculation(Oil_price, currentUpgrade + 1);
        this.Jewelry_price = EconomyFormulas.Cost_Calculation(Jewelry_price, currentUpgrade + 1);
        this.Armory_price = EconomyFormulas.Cost_Calculation(Armory_price, currentUpgrade + 1);

        Coins_UpdateCost.text = Coins_price.ToString();
        Tools_UpdateCost.text = Tools_price.ToString();

        Metals_UpdateCost.text = Metals_price.ToString();
        Oil_UpdateCost.text = Oil_price.ToString();
        Jewelry_UpdateCost.text = Jewelry_price.ToString();
        Armory_UpdateCost.text = Armory_price.ToString();

        // The metals, oil, jewelry and armory rows appear only above level 20 and only with a
        // positive price. For example, level 21 with an oil price of 0 keeps oil hidden.
        if (currentUpgrade > 20 && Metals_price > 0)
        {
            metals.SetActive(true);
        }
        else
        {
            metals.SetActive(false);
        }

        if (currentUpgrade > 20 && Oil_price > 0)
        {
            oil.SetActive(true);
        }
        else
        {
            oil.SetActive(false);
        }

        if (currentUpgrade > 20 && Jewelry_price > 0)
        {
            jewelry.SetActive(true);
        }
        else
        {
            jewelry.SetActive(false);
        }

        if (currentUpgrade > 20 && Armory_price > 0)
        {
            armory.SetActive(true);
        }
        else
        {
            armory.SetActive(false);
        }

        CheckUpdate();
    }

    void CheckUpdate()
    {
        // The upgrade unlocks only while the player level is strictly above the town hall level.
        // For example, player level 5 with town hall level 5 stays locked.
        if (stats.level > currentUpgrade)
        {
            isUpgradeAvailable = true;
            UpgradeDialogLock.SetActive(false);
        }
        else
        {
            isUpgradeAvailable = false;
            UpgradeDialogLock.SetActive(true);
        }
    }

    bool VerifyConditions()
    {

       // Each amount includes pending changes: current value plus deltaPlus minus deltaMinus. For
       // example, 500 gold with +100 and -50 pending gives 550.
       int _NewCoins = stats.gold + stats.deltaGoldPlus - stats.deltaGoldMinus;
       int _NewTools = stats.tool + stats.deltaToolPlus - stats.deltaToolMinus;

       int _NewMetals = stats.metal + stats.deltaMetalPlus - stats.deltaMetalMinus;
       int _NewOil = stats.Oil + stats.deltaOilPlus - stats.deltaOilMinus;
       int _NewJewelry = stats.jewelry + stats.deltaJewelryPlus - stats.deltaJewelryMinus;
       int _NewArmory = stats.armory + stats.deltaArmoryPlus - stats.deltaArmoryMinus;

       // Up to level 20 these four rows are hidden and their prices cleared before the checks, so
       // only coins, tools and population can fail there. The cleared values are also what
       // UpgradeBuilding passes on to be subtracted.
       if (currentUpgrade <= 20)
       {
       Oil_price = 0;
       Jewelry_price = 0;
       Armory_price = 0;
       Metals_price = 0;
       }
      
        // The checks run in this order: coins, tools, metals, jewelry, oil, armory, then
        // population. The first shortfall turns its cost red and returns false, so later rows are
        // not checked.
        if (Coins_price > _NewCoins)
        {
            this.Coins_UpdateCost.color = Color.red;
            Debug.Log("No coins");
            return false;
        }
        if (Tools_price > _NewTools)
        {
            this.Tools_UpdateCost.color = Color.red;
            Debug.Log("No tools");
            return false;
        }

        if (Metals_price > _NewMetals)
        {
            this.Metals_UpdateCost.color = Color.red;
            Debug.Log("No coins / tools etc");
            return false;
        }
        if (Jewelry_price > _NewJewelry)
        {
            this.Jewelry_UpdateCost.color = Color.red;
            Debug.Log("No coins / tools etc");
            return false;
        }
        if (Oil_price > _NewOil)
        {
            this.Oil_UpdateCost.color = Color.red;
            Debug.Log("No coins / tools etc");
            return false;
        }
        if (Armory_price > _NewArmory)
        {
            this.Armory_UpdateCost.color = Color.red;
            Debug.Log("No coins / tools etc");
            return false;
        }

        // A population shortfall is only logged; no text turns red.
        int availablePopulation = stats.Population - stats.occupiedPopulation;
        if (updated_RequiredPopulation > availablePopulation)
        {
            Debug.Log("No Population");
            return false;
        }

        return true;
    }

    public void PopulateDetailDialog()
    {
        // The base storage and production from the notification are scaled to the current level
        // for display.
        int _storageCapacity = messageNotification.StorageCapacity;
        int _prodPerHour = messageNotification.ProductionPerHour;

        storageCapacity = EconomyFormulas.StorageCapacity_Calculation(_storageCapacity, currentUpgrade);
        currentlyProduced = messageNotification.CurrentlyProduced;
        prodPerHour = EconomyFormulas.ProductionPerHour_Calculation(_prodPerHour, currentUpgrade);

        // The times use the unscaled base values. For example, with capacity 100, 40 produced and
        // 30 per hour, remaining is 60/30*3600 = 7200 s and total is 100/30*3600 = 12000 s. Float
        // division means a production of 0 throws no exception; it gives an infinite or NaN time
        // instead.
        remaining_Time = (_storageCapacity - currentlyProduced) / _prodPerHour * 3600;
        total_Time = (float)_storageCapacity / _prodPerHour * 3600;
        // The first tick comes 0.1 s later, then one per second, and each tick removes 1 s from
        // remaining_Time.
        InvokeRepeating("Countdown", .1f, 1f);    // This will run consistently
        
        CurrentUpgrade.text = "LEVEL  " + currentUpgrade;
        NextUpgrade.text = "Upgrade to Level " + (currentUpgrade + 1);

        StorageCapacity.text = ((int)storageCapacity).ToString();
        // The next-level capacity is computed from the same base value with currentUpgrade + 1.
        this.Updated_StorageCapacity.text = EconomyFormulas.StorageCapacity_Calculation(_storageCapacity, currentUpgrade + 1).ToString();
    }

    public void FinishNow()
    {
        MusicManager.instance.Click();

        // gems_Cost holds the value from the last countdown tick. With too few crystals, the gem
        // purchase dialog opens and nothing is spent.
        if (gems_Cost > stats.crystals)
        {
            this.inAppManager.ShowGetMoreGemsDialog();
        }
        else
        {
            // The third argument of SubstractResources is used for gems here.
            stats.SubstractResources( 0, 0, gems_Cost, 0 ,0, 0, 0);
            // Closing stops the countdown before the generator finishes production for the
            // structure's index and production-list slot.
            CloseTownHallDialog();
            resourceGenerator.FinishNow(structureSelector.structureIndex, structureSelector.productionListIndex);
        }
    }

    public void CloseTownHallDialog()
    {
        MusicManager.instance.Click();
        // Stopping the repeat here keeps Countdown from ticking while the dialog is hidden.
        CancelInvoke("Countdown");
        TownHallDialog.SetActive(false);
    }

    void ShowRemainingTime(float __remainingTime, float __totalTime)
    {
        // Hours show whatever the minutes; once no time is left, the text shows 0 s.
        TimeBar.fillAmount = 1 - ((__remainingTime) / __totalTime);
        // For example, 7265 s left gives 2 h, 1 m and 5 s. With a total of 12000 s and 3000 s
        // left, the bar fill is 0.75.
        int hour = (int)(__remainingTime / 3600);

        int min = (int)((__remainingTime % 3600) /60);
        int sec = (int)((__remainingTime % 3600) % 60);

        if (hour > 0 && sec >= 0)
        {
            RemainingTime.text = hour.ToString() + " h " + min.ToString() + " m " + sec.ToString() + " s ";
        }
        else if (min > 0 && sec >= 0)
        {

            RemainingTime.text = min.ToString() + " m " + sec.ToString() + " s ";

        }
        else
        {

            RemainingTime.text = sec.ToString() + " s ";

        }
    }

}
