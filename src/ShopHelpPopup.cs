/*
 * Fills and toggles the item info popup in the shop. PopulateShopHelpPopup writes all five texts
 * and then shows the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHelpPopup : MonoBehaviour
{
    public GameObject shopHelpPopup;
    public Text ItemName;
    public Text ItemDescription;
    public Text ItemCost;
    public Text ItemTimeToBuild;
    public Text ItemLimit;

    /// <summary>
    /// Omitted arguments show their defaults, so an omitted cost or build time appears as -1.
    /// </summary>
    public void PopulateShopHelpPopup(string ItemName="No Name"
        , string ItemDescription="No Description", int cost = -1
        , float timeToBuild=-1, string Limit="No Limit")
    {
        this.ItemName.text = ItemName;
        this.ItemDescription.text = ItemDescription;
        this.ItemCost.text = cost.ToString();
        this.ItemTimeToBuild.text = timeToBuild.ToString();
        this.ItemLimit.text = Limit;
        this.shopHelpPopup.SetActive(true);
    }

    /// <summary>
    /// Shows the popup with whatever texts it last held.
    /// </summary>
    public void ShowShopHelpPopup()
    {
        this.shopHelpPopup.SetActive(true);
    }

    public void HideShopHelpPopup()
    {
        this.shopHelpPopup.SetActive(false);
    }
}
