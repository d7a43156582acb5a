using System.IO;
using UnityEngine;

/// <summary>
/// Writes the game to savegame.csv under Application.persistentDataPath: the stats, then each
/// structure's type, level and position.
/// </summary>
public class SaveLoadMap : MonoBehaviour {

    public Stats stats;

    public void SaveGameAfterTutorial()
    {
        string save = "gold,Oil,crystals,tool,armory,jewelry,metal,experience,level,Population,occupiedPopulation,TownHallLevel\n"
            + string.Join(",", stats.gold, stats.Oil, stats.crystals, stats.tool, stats.armory, stats.jewelry, stats.metal,
                stats.experience, stats.level, stats.Population, stats.occupiedPopulation, stats.TownHallLevel)
            + "\nstructureType,CurrentUpgrade,x,y,z\n";
        foreach (StructureSelector structure in FindObjectsOfType<StructureSelector>())
        {
            Vector3 pos = structure.transform.position;
            save += string.Join(",", structure.structureType, structure.CurrentUpgrade, pos.x, pos.y, pos.z) + "\n";
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "savegame.csv"), save);
    }
}
