/// <summary>
/// The economy's rules of (base value, level): production, storage, population and XP grow in step
/// with the level, costs with its square. Level 1 gives the base value.
/// </summary>
public static class EconomyFormulas {

    static int Linear(int baseValue, int level) { return baseValue * level; }
    static int Squared(int baseValue, int level) { return baseValue * level * level; }

    public static int Residential_Hut_Production_Coins_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_Hut_Cost_Population_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_Hut_Cost_Coins_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }
    public static int Residential_Hut_Cost_Tools_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }

    public static int Residential_StiltHouse_Production_Coins_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_StiltHouse_Cost_Population_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_StiltHouse_Cost_Coins_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }
    public static int Residential_StiltHouse_Cost_Tools_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }

    public static int Residential_LongHouse_Production_Coins_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_LongHouse_Cost_Population_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_LongHouse_Cost_Coins_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }
    public static int Residential_LongHouse_Cost_Tools_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }

    public static int Residential_Cottage_Production_Coins_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_Cottage_Cost_Population_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Residential_Cottage_Cost_Coins_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }
    public static int Residential_Cottage_Cost_Tools_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }

    public static int Natural_Mine_Production_MetalBars_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Natural_Mine_Cost_Population_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Natural_Mine_Cost_Coins_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }
    public static int Natural_Mine_Cost_Tools_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }

    public static int Natural_OILRefinary_Production_MetalBars_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Natural_OILRefinary_Cost_Population_Formula_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Natural_OILRefinary_Cost_Coins_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }
    public static int Natural_OILRefinary_Cost_Tools_Formula_Upgrade(int baseValue, int level) { return Squared(baseValue, level); }

    public static int TownHall_Production(int baseValue, int level) { return Linear(baseValue, level); }
    public static int TownHall_StorageCapsity(int baseValue, int level) { return Linear(baseValue, level); }
    public static int TownHall_Population_For_Upgrade(int baseValue, int level) { return Linear(baseValue, level); }
    public static int TownHall_UpgradeXp(int baseValue, int level) { return Linear(baseValue, level); }
    public static int Cost_Calculation(int baseValue, int level) { return Squared(baseValue, level); }

    public static int StorageCapacity_Calculation(int baseValue, int level) { return Linear(baseValue, level); }
    public static int ProductionPerHour_Calculation(int baseValue, int level) { return Linear(baseValue, level); }

    /// <summary>One gem, and one more for each full 10 minutes left; none when no time is left.</summary>
    public static int Gems_Calculation(int seconds)
    {
        if (seconds <= 0)
        {
            return 0;
        }
        return 1 + seconds / 600;
    }
}
