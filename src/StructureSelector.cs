using UnityEngine;

public class StructureSelector : MonoBehaviour {

    public string structureType;
    public int CurrentUpgrade = 1;
    public int structureIndex;
    public int productionListIndex;
    public MessageNotification messageNotification;
    public StructureCreator structureCreator;

    // One child graphic per level; the last one stands for every level past the end.
    public GameObject[] levelGraphics;

    /// <summary>
    /// The tap on the building: the town hall opens its own dialog, every other type the building
    /// dialog.
    /// </summary>
    public void ReSelect()
    {
        structureCreator.selectedStructure = gameObject;
        if (structureType == "TownHall")
        {
            TownHallManager.Instance.townHallProdUpgrades.ShowDetails(this, messageNotification, structureType);
        }
        else
        {
            AutoProducingBuildings.Instance.ShowDetails(this, messageNotification, structureType);
        }
    }

    public void UpdateSpritesAccordingToLevel()
    {
        int shown = System.Math.Min(CurrentUpgrade, levelGraphics.Length) - 1;
        for (int i = 0; i < levelGraphics.Length; i++)
        {
            levelGraphics[i].SetActive(i == shown);
        }
    }
}
