using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's resources, level and population. Changes wait in the delta fields until UpdateUI
/// applies them; gems (crystals) change at once.
/// </summary>
public class Stats : MonoBehaviour {

    public int gold = 5000;
    public int Oil = 500;
    public int crystals = 20;
    public int tool = 500;
    public int armory = 100;
    public int jewelry = 100;
    public int metal = 100;
    public int experience;
    public int level = 1;
    public int Population = 20;
    public int occupiedPopulation;
    public int TownHallLevel = 1;

    public int deltaGoldPlus, deltaGoldMinus;
    public int deltaOilPlus, deltaOilMinus;
    public int deltaToolPlus, deltaToolMinus;
    public int deltaMetalPlus, deltaMetalMinus;
    public int deltaJewelryPlus, deltaJewelryMinus;
    public int deltaArmoryPlus, deltaArmoryMinus;

    public Text goldText, oilText, crystalsText, toolText, armoryText, jewelryText, metalText;
    public Text levelText, experienceText, populationText;

    public UnlockBuildingsUI unlockBuildingsUI;

    void Start()
    {
        // Trades change the deltas without calling UpdateUI, so the HUD refreshes every second.
        UpdateUI();
        InvokeRepeating("UpdateUI", 1f, 1f);
    }

    public void AddResources(int gold, int oil, int crystals, int tools, int armory, int jewelry, int metal)
    {
        deltaGoldPlus += gold;
        deltaOilPlus += oil;
        this.crystals += crystals;
        deltaToolPlus += tools;
        deltaArmoryPlus += armory;
        deltaJewelryPlus += jewelry;
        deltaMetalPlus += metal;
    }

    public void SubstractResources(int gold, int oil, int crystals, int tools, int armory, int jewelry, int metal)
    {
        deltaGoldMinus += gold;
        deltaOilMinus += oil;
        this.crystals -= crystals;
        deltaToolMinus += tools;
        deltaArmoryMinus += armory;
        deltaJewelryMinus += jewelry;
        deltaMetalMinus += metal;
    }

    public bool EnoughGold(int amount) { return gold + deltaGoldPlus - deltaGoldMinus >= amount; }
    public bool EnoughMana(int amount) { return Oil + deltaOilPlus - deltaOilMinus >= amount; }
    public bool EnoughTool(int amount) { return tool + deltaToolPlus - deltaToolMinus >= amount; }
    public bool EnoughMetal(int amount) { return metal + deltaMetalPlus - deltaMetalMinus >= amount; }
    public bool EnoughJewelry(int amount) { return jewelry + deltaJewelryPlus - deltaJewelryMinus >= amount; }
    public bool EnoughArmory(int amount) { return armory + deltaArmoryPlus - deltaArmoryMinus >= amount; }

    /// <summary>
    /// Applies the pending changes, raises the level while experience reaches 5 x level x level,
    /// and writes every value to its HUD text.
    /// </summary>
    public void UpdateUI()
    {
        gold += deltaGoldPlus - deltaGoldMinus;
        Oil += deltaOilPlus - deltaOilMinus;
        tool += deltaToolPlus - deltaToolMinus;
        metal += deltaMetalPlus - deltaMetalMinus;
        jewelry += deltaJewelryPlus - deltaJewelryMinus;
        armory += deltaArmoryPlus - deltaArmoryMinus;
        deltaGoldPlus = deltaGoldMinus = deltaOilPlus = deltaOilMinus = deltaToolPlus = deltaToolMinus = 0;
        deltaMetalPlus = deltaMetalMinus = deltaJewelryPlus = deltaJewelryMinus = deltaArmoryPlus = deltaArmoryMinus = 0;

        while (experience >= 5 * level * level)
        {
            level++;
            UI_Handler.Instance.ShowLevelUpDialog();
        }

        goldText.text = gold.ToString();
        oilText.text = Oil.ToString();
        crystalsText.text = crystals.ToString();
        toolText.text = tool.ToString();
        armoryText.text = armory.ToString();
        jewelryText.text = jewelry.ToString();
        metalText.text = metal.ToString();
        levelText.text = level.ToString();
        experienceText.text = experience.ToString();
        populationText.text = occupiedPopulation + "/" + Population;
    }

    public void UpdateCreatorMenus()
    {
        unlockBuildingsUI.Check_For_Unlock();
    }
}
