using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup for trading resources for gold, where the total is the unit price from the label times
/// Count.
/// </summary>
public class TownHallPopup : MonoBehaviour
{
    [SerializeField] Text ItemName;
    [SerializeField] Text CountText;
    [SerializeField] Text UnitPrice;
    [SerializeField] Image ItemImage;
    [SerializeField] Image CurrencyImage;

    [SerializeField] RectTransform townHallPopupRectTransform;

    int Count;
    Component stats;
    string currentItem = string.Empty;
    void Start()
    {
        // This requires a scene object named "Stats" that carries a Stats component.
        stats = GameObject.Find("Stats").GetComponent<Stats>();
    }

    public void PopulateTownHallPopup(string ItemName = "Name of Item", string UnitPrice = "200", Sprite ItemSprite = null, Sprite CurrencySprite = null)
    {
        this.ItemName.text = ItemName;
        // Count is kept between openings, so the popup shows the previous quantity.
        this.CountText.text = "x " + Count.ToString();
        this.UnitPrice.text = UnitPrice;
        this.ItemImage.sprite = ItemSprite;
        this.CurrencyImage.sprite = CurrencySprite;
    }

	public void ShowTownHallPopup(string name)
    {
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

    /// <summary>
    /// The total is charged only when EnoughGold approves the whole amount. Bad price text is
    /// logged and ignored.
    /// </summary>
    public void Buy()
    {
        Debug.Log(((Stats)stats).gold);
        int costToDedect = 0;
        try
        {
            if (int.TryParse(UnitPrice.text, out costToDedect))
            {
                if ((((Stats)stats).EnoughGold(costToDedect * Count)))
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
        switch (resourceName)
        {
            case "Armory":
                    ((Stats)stats).AddResources(0, 0, 0, 0, Count, 0, 0);
                    ((Stats)stats).SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Jewelry":
                    ((Stats)stats).AddResources(0, 0, 0, 0, 0, Count, 0);
                    ((Stats)stats).SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Mana":
                    ((Stats)stats).AddResources(0, Count, 0, 0, 0, 0, 0);
                    ((Stats)stats).SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Metal":
                    ((Stats)stats).AddResources(0, 0, 0, 0, 0, 0, Count);
                    ((Stats)stats).SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;

            case "Tool":
                    ((Stats)stats).AddResources(0, 0, 0, Count, 0, 0, 0);
                    ((Stats)stats).SubstractResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                break;
        }
    }

    /// <summary>
    /// When selling, the amount checked and taken from the resource is Count units, and the sale
    /// pays the gold total.
    /// </summary>
    void SaleResource(string resourceName, int costToDedect)
    {
        switch (resourceName)
        {
            case "Armory":
                    if ((((Stats)stats).EnoughArmory(Count)))
                    {
                        ((Stats)stats).SubstractResources(0, 0, 0, 0, Count, 0, 0);
                        ((Stats)stats).AddResources(costToDedect, 0, 0, 0, 0, 0, 0);
                        HideTownHallPopup();
                    }
                break;

            case "Jewelry":
                if ((((Stats)stats).EnoughJewelry(Count)))
                {
                    ((Stats)stats).SubstractResources(0, 0, 0, 0, 0, Count, 0);
                    ((Stats)stats).AddResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                }
                break;

            case "Mana":
                Debug.Log("Selling Mana");
                    if ((((Stats)stats).EnoughMana(Count)))
                    {
                        ((Stats)stats).SubstractResources(0, Count, 0, 0, 0, 0, 0);
                        ((Stats)stats).AddResources(costToDedect, 0, 0, 0, 0, 0, 0);
                        HideTownHallPopup();
                    }
                    else
                    {
                        Debug.Log("Not Enough Mana");
                    }
                break;

            case "Metal":
                if ((((Stats)stats).EnoughMetal(Count)))
                {
                    ((Stats)stats).SubstractResources(0, 0, 0, 0, 0, 0, Count);
                    ((Stats)stats).AddResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                }
                break;

            case "Tool":
                if ((((Stats)stats).EnoughTool(Count)))
                {
                    ((Stats)stats).SubstractResources(0, 0, 0, Count, 0, 0, 0);
                    ((Stats)stats).AddResources(costToDedect, 0, 0, 0, 0, 0, 0);
                    HideTownHallPopup();
                }
                break;
        }
    }
}
