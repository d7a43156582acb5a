/*
 * Keeps the first instance as the shared access point to the town hall upgrade component.
 */
using UnityEngine;

public class TownHallManager : MonoBehaviour {

    public TownHallPRod_Upgrades townHallProdUpgrades;

    public static TownHallManager Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
