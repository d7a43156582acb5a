/*
 * Shows a confirmation for spending gems and holds the action to run on yes.
 * ShowConfirmationDialog writes the gem amount into the message, activates the panel and stores
 * the callback, replacing any earlier one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationDialogScript : MonoBehaviour
{
    public static ConfirmationDialogScript Instance;

    [SerializeField] GameObject ConfirmationDialog;
    [SerializeField] Text Msg;

    System.Action YesClickCallBack;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    public void ShowConfirmationDialog( System.Action YesCallBack, int NoOfGemsWantToSpend)
    {
        this.Msg.text = "Are you sure want to spend " + NoOfGemsWantToSpend + " Gems";
        ConfirmationDialog.SetActive(true);
        YesClickCallBack = YesCallBack;
    }
    /// <summary>
    /// Runs the stored callback when one was given. The panel is not hidden here, and the callback
    /// stays stored, so another click runs it again.
    /// </summary>
    public void YesClicked()
    {
        if (YesClickCallBack != null)
        {
            YesClickCallBack();
        }
    }
    public void NoClicked()
    {
        ConfirmationDialog.SetActive(false);
    }
}
