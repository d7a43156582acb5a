/*
 * A popup for buying and selling one resource for gold. ShowTownHallPopup records the item name
 * that later routes the trade, PopulateTownHallPopup fills in the texts, and the count buttons set
 * how many units to trade. Buy and Sell read the unit price back from its displayed text and
 * multiply it by Count. Count is not reset when the popup is shown or hidden, so it carries over
 * to the next item.
 */
using UnityEngine;
using UnityEngine.UI;

public class TownHallPopup : MonoBehaviour
{
    [SerializeField] Text ItemName;
    [SerializeField] Text CountText;
    [SerializeField] Text UnitPrice;
    [SerializeField] Image ItemImage;
    [SerializeField] Image CurrencyImage;

    [SerializeField] RectTransform townHallPopupRectTransform;

    /// <summary>
    /// The number of units to trade. DecreaseCount never takes it below 0.
    /// </summary>
    int Count;
    Stats stats;
    string currentItem = string.Empty;
    void Start()
    {
        // Stats is looked up by object name, so it is set only after Start. If no object named
        // Stats exists, Find returns null and the GetComponent call throws.
        stats = GameObject.Find("Stats").GetComponent<Stats>();
    }

    /// <summary>
    /// The count text shows the current Count, which may be left over from an earlier trade.
    /// </summary>
    public void PopulateTownHallPopup(string ItemName = "Name of Item", string UnitPrice = "200", Sprite ItemSprite = null, Sprite CurrencySprite = null)
    {
        this.ItemName.text = ItemName;
        this.CountText.text = "x " + Count.ToString();
        this.UnitPrice.text = UnitPrice;
        this.ItemImage.sprite = ItemSprite;
        this.CurrencyImage.sprite = CurrencySprite;
    }

	public void ShowTownHallPopup(string name)
    {
        // This name picks the branch in AddResource and SaleResource, so it must match one of
        // their case labels exactly.
        currentItem = name;
        this.gameObject.SetActive(true);
    }

    public void HideTownHallPopup()
    {
        this.gameObject.SetActive(false);
    }

    public RectTransform GetTownHallPopupRectTransform()
    {
        return townHallPopupRectTransform;
    }

    public void IncreaseCount()
    {
        Count++;
        this.CountText.text = "x " + Count.ToString();
    }

    public void DecreaseCount()
    {
        if (Count > 0)
        {
            Count--;
            CountText.text = "x " + Count.ToString();
        }
    }

    public void Buy()
    {
        Debug.Log(stats.gold);
        int costToDedect = 0;
        try
        {
            // The price comes from the displayed text; non-numeric text is only logged. For
            // example, a price of 200 with Count 3 checks and charges 600 gold for 3 units.
            if (int.TryParse(UnitPrice.text, out costToDedect))
            {
                // A shortfall does nothing and leaves the popup open. Count 0 passes the check
                // with a total of 0.
                if (stats.EnoughGold(costToDedect * Count))
                {
                    AddResource(currentItem, costToDedect * Count);
                }
            }
            else
            {
                Debug.Log("Cant Parse");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
        
    }

    public void Sell()
    {
        int costToDedect = 0;
        try
        {
            // Selling has no gold check; SaleResource checks the unit count against the resource
            // instead.
            if (int.TryParse(UnitPrice.text, out costToDedect))
            {
                SaleResource(currentItem, costToDedect * Count);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Each purchase adds Count units and charges the full gold total.
    /// </summary>
    void AddResource(string resourceName, int costToDedect)
    {
        // Argument slots used here: first gold, second Mana, fourth Tool, fifth Armory, sixth
        // Jewelry, seventh Metal. A name matching no case changes nothing and leaves the popup
        // open.
        switch (resourceName)
        {
            case "Armory":
                    stats.AddResources(0, 0, 0, 0, Count, 0, 0);
                    stats.SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Jewelry":
                    stats.AddResources(0, 0, 0, 0, 0, Count, 0);
                    stats.SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Mana":
                    stats.AddResources(0, Count, 0, 0, 0, 0, 0);
                    stats.SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Metal":
                    stats.AddResources(0, 0, 0, 0, 0, 0, Count);
                    stats.SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Tool":
                    stats.AddResources(0, 0, 0, Count, 0, 0, 0);
                    stats.SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;
        }
    }

    /// <summary>
    /// When selling, the amount checked and taken from the resource is Count units, and the sale
    /// pays the gold total.
    /// </summary>
    void SaleResource(string resourceName, int goldTotal)
    {
        // Each branch hides the popup only after a successful sale. An unmatched name or a
        // shortfall leaves it open, and only Mana logs its shortfall.
        switch (resourceName)
        {
            case "Armory":
                    if (stats.EnoughArmory(Count))
                    {
                        stats.SubstractResources(0, 0, 0, 0, Count, 0, 0);
                        stats.AddResources(goldTotal, 0, 0, 0, 0, 0, 0);
                        HideTownHallPopup();
                    }
                break;

            case "Jewelry":
                if (stats.EnoughJewelry(Count))
                {
                    stats.SubstractResources(0, 0, 0, 0, 0, Count, 0);
                    stats.AddResources(goldTotal, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                }
                break;

            case "Mana":
                Debug.Log("Selling Mana");
                    if (stats.EnoughMana(Count))
                    {
                        stats.SubstractResources(0, Count, 0, 0, 0, 0, 0);
                        stats.AddResources(goldTotal, 0, 0, 0, 0, 0, 0);
                        HideTownHallPopup();
                    }
                    else
                    {
                        Debug.Log("Not Enough Mana");
                    }
                break;

            case "Metal":
                if (stats.EnoughMetal(Count))
                {
                    stats.SubstractResources(0, 0, 0, 0, 0, 0, Count);
                    stats.AddResources(goldTotal, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                }
                break;

            case "Tool":
                if (stats.EnoughTool(Count))
                {
                    stats.SubstractResources(0, 0, 0, Count, 0, 0, 0);
                    stats.AddResources(goldTotal, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                }
                break;
        }
    }
}
