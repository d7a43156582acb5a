using UnityEngine;

/// <summary>
/// The build menu's locked items: Locks[i] stays shown until the player reaches UnlockLevels[i].
/// </summary>
public class UnlockBuildingsUI : MonoBehaviour {

    public Stats stats;
    public GameObject[] Locks;
    public int[] UnlockLevels;

    public void Check_For_Unlock()
    {
        for (int i = 0; i < Locks.Length; i++)
        {
            if (UnlockLevels[i] <= stats.level)
            {
                Locks[i].SetActive(false);
            }
        }
    }
}
