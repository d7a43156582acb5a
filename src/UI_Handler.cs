/*
 * Controls the level-up, unlock and settings dialogs and the tab pages. ShowLevelUpDialog
 * refreshes building unlocks, then CheckForUnlock picks one dialog. A milestone level opens the
 * unlock dialog with that level's panel; any other level opens the level-up dialog with its sound.
 * The first instance to run Awake becomes the shared Instance.
 */
using UnityEngine;

public class UI_Handler : MonoBehaviour
{
    public Stats stats;
    public UnlockBuildingsUI unlockBuildingsUI;

    public GameObject LevelUpDialog;
    public GameObject SettingsDialog;

    [SerializeField] GameObject[] Pages;

    public GameObject UnlockStuffDialog;
    public GameObject Level3;
    public GameObject Level5;
    public GameObject Level7;
    public GameObject Level10;
    public GameObject Level13;
    public GameObject Level15;
    public GameObject Level20;

    public static UI_Handler Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    public void ShowLevelUpDialog()
    {
        // Building unlocks are refreshed before a dialog is chosen.
        unlockBuildingsUI.Check_For_Unlock();
        CheckForUnlock();
    }

    public void HideLevelUpDialog()
    {
        UnlockStuffDialog.SetActive(false);
        // Closes both dialogs, whichever of them was shown.
        LevelUpDialog.SetActive(false);

        // sound button click
        MusicManager.instance.Click();
    }

    public void ShowSettingsUpDialog()
    {
        SettingsDialog.SetActive(true);

        // sound button click
        MusicManager.instance.Click();
    }

    public void HideSettingsUpDialog()
    {
        SettingsDialog.SetActive(false);

        // sound button click

        MusicManager.instance.Click();
    }

    public void HideOtherTabs(int CurrentPage)
    {
        // Only the page whose index equals CurrentPage stays active, and null entries are skipped.
        // For example, 2 with four pages shows page 2 and hides pages 0, 1 and 3. An index outside
        // the array hides every page.
        for (int i = 0; i < Pages.Length; i++)
        {
            if (CurrentPage == i)
            {
                if (Pages[i] != null)
                {
                    Pages[i].SetActive(true);
                }
            }
            else
            {
                if (Pages[i] != null)
                {
                    Pages[i].SetActive(false);
                }
            }
        }
    }

    public void CheckForUnlock()
    {
        // All milestone panels are cleared first so that only one shows. Matching is exact: level
        // 4 or 21 gets the plain level-up dialog, and milestone levels do not open LevelUpDialog.
        Level3.SetActive(false);
        Level5.SetActive(false);
        Level7.SetActive(false);
        Level10.SetActive(false);
        Level13.SetActive(false);
        Level15.SetActive(false);
        Level20.SetActive(false);
        if (stats.level == 20)
        {
             UnlockLevel20();
        }
        else if (stats.level == 15)
        {
             UnlockLevel15();
        }
        else if (stats.level == 13)
        {
            UnlockLevel13();
        }
        else if (stats.level == 10)
        {
            UnlockLevel10();
        }
        else if (stats.level == 7)
        {
            UnlockLevel7();
        }
        else if (stats.level == 5)
        {
            UnlockLevel5();
        }
        else if (stats.level == 3)
        {
            UnlockLevel3();
        }
        else
        {
            LevelUpDialog.SetActive(true);
            MusicManager.instance.PlayLevelComplete(MusicManager.instance.LevelComplete);
        }

    }
    #region Level Unlocks
    /// <summary>
    /// Each milestone opens the shared unlock dialog plus its own panel.
    /// </summary>
    void UnlockLevel3()
    {
        UnlockStuffDialog.SetActive(true);
        Level3.SetActive(true);
    }

    void UnlockLevel5()
    {
        UnlockStuffDialog.SetActive(true);
        Level5.SetActive(true);
    }

    void UnlockLevel7()
    {
        UnlockStuffDialog.SetActive(true);
        Level7.SetActive(true);
    }

    void UnlockLevel10()
    {
        UnlockStuffDialog.SetActive(true);
        Level10.SetActive(true);
    }

    void UnlockLevel13()
    {
        UnlockStuffDialog.SetActive(true);
        Level13.SetActive(true);
    }

    void UnlockLevel15()
    {
        UnlockStuffDialog.SetActive(true);
        Level15.SetActive(true);
    }

    void UnlockLevel20()
    {
        UnlockStuffDialog.SetActive(true);
        Level20.SetActive(true);
    }
    #endregion
}
