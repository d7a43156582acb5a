/*
 * Fills and shows an info panel for one building, all from the row of BuildingCreator.structures
 * chosen by the index passed to infoClicked. Costs are copied as text, each extra resource row is
 * shown only when its cost is above zero, and the production tab is hidden for a ProdType of None;
 * HideDetails just hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingDetails : MonoBehaviour {

	public GameObject Details;
	public Sprite[] BuildingIcons;
	public Sprite[] ItemIcons;
	
	[SerializeField]
	private Image buildingImage;
	
	[SerializeField]
	private Text buildingName;
	[SerializeField]
	private Text BuildingLevel;
	[SerializeField]
	private Text Population;


	public GameObject PopulationObject;
	public GameObject ProductionItemTab;
		
	[SerializeField]
	private Image ProductionItemIcon;
	
	[SerializeField]
	private Text ProductionTime;
	[SerializeField]
	private Text Capacity;
	[SerializeField]
	private Text XPsOnConstruction;
	
	[SerializeField]
	private Text cost_Coins;
	[SerializeField]
	private Text ConstructionTime;
	[SerializeField]
	private Text cost_Patch;
	
	[SerializeField]
	private Text cost_oil;
	
	[SerializeField]
	private Text cost_metal;
	
	[SerializeField]
	private Text cost_tool;
	
	[SerializeField]
	private Text cost_armory;
	
	[SerializeField]
	private Text cost_jewelry;
	
	public GameObject metals;
	public GameObject oil;
	public GameObject jewelry;
	public GameObject armory;


    [SerializeField]
	private StructureCreator BuildingCreator;
	
	void Start () 
	{
	}
	
	/// <summary>
	/// BuildingIndex is the table row key; sprites are read at BuildingIndex - 1, so row 1 takes
	/// the first icon. The level is always shown as 1.
	/// </summary>
	public void infoClicked (int BuildingIndex)
	{
        buildingImage.sprite    = BuildingIcons[BuildingIndex - 1];
		buildingName.text       = BuildingCreator.structures[BuildingIndex]["Name"];
		BuildingLevel.text      = "1";		
		
		// Rows 1 to 4, the numbers AutoProducingBuildings gives Hut, StiltHouse, LongHouse and
		// Cottage, show population; higher rows hide it.
		if(BuildingIndex < 5)
		{
			Population.text         = BuildingCreator.structures[BuildingIndex]["Population"];
			PopulationObject.SetActive(true);
		}
		else
		{
			PopulationObject.SetActive(false);
		}

		cost_Coins.text         = BuildingCreator.structures[BuildingIndex]["Coins"];
		cost_tool.text          = BuildingCreator.structures[BuildingIndex]["Tools"];
		cost_metal.text         = BuildingCreator.structures[BuildingIndex]["Metals"];
		cost_oil.text           = BuildingCreator.structures[BuildingIndex]["Oil"];
		cost_jewelry.text       = BuildingCreator.structures[BuildingIndex]["Jewelry"];
		cost_armory.text        = BuildingCreator.structures[BuildingIndex]["Armory"];
		
		
		// int.Parse throws FormatException on a non-integer cell; a cost of 0 hides that resource
		// row although its text was still set above.
		if(int.Parse(BuildingCreator.structures[BuildingIndex]["Metals"]) > 0)
		{
			metals.SetActive(true);
		}
		else
		{
			metals.SetActive(false);
		}
		
		
		
		if(int.Parse(BuildingCreator.structures[BuildingIndex]["Oil"]) > 0)
		{
			oil.SetActive(true);
		}
		else
		{
			oil.SetActive(false);
		}
		
		
		if(int.Parse(BuildingCreator.structures[BuildingIndex]["Jewelry"]) > 0)
		{
			jewelry.SetActive(true);
		}
		else
		{
			jewelry.SetActive(false);
		}


		if(int.Parse(BuildingCreator.structures[BuildingIndex]["Armory"]) > 0)
		{
			armory.SetActive(true);
		}
		else
		{
			armory.SetActive(false);
		}
		
		
		ConstructionTime.text               = BuildingCreator.structures[BuildingIndex]["TimeToBuild"];
        XPsOnConstruction.text              = BuildingCreator.structures[BuildingIndex]["XpAward"];	

		
		// set production icon
		if(BuildingCreator.structures[BuildingIndex]["ProdType"] == "Gold")
		{
			// A ProdType matching none of the six names leaves the sprite from the previous call.
			ProductionItemIcon.sprite 		= ItemIcons[0];                     
		}
		
		else 
			if(BuildingCreator.structures[BuildingIndex]["ProdType"] == "Metal")
		{
			ProductionItemIcon.sprite 		= ItemIcons[1];                     
		}
		
		else 
			if(BuildingCreator.structures[BuildingIndex]["ProdType"] == "Oil")
		{
			ProductionItemIcon.sprite 		= ItemIcons[2];                     
		}

		else 
			if(BuildingCreator.structures[BuildingIndex]["ProdType"] == "Tool")
		{
			ProductionItemIcon.sprite 		= ItemIcons[3];                     
		}
		
		else 
			if(BuildingCreator.structures[BuildingIndex]["ProdType"] == "Jewelry")
		{
			ProductionItemIcon.sprite 		= ItemIcons[4];                     
		}
		else 
			if(BuildingCreator.structures[BuildingIndex]["ProdType"] == "Armory")
		{
			ProductionItemIcon.sprite 		= ItemIcons[5];                     
		}
		

		if(BuildingCreator.structures[BuildingIndex]["ProdType"] == "None")
		{
			ProductionItemTab.SetActive(false);
		}
		else
		{
			// Time to fill from empty, in integer seconds: StoreCap 100 and ProdPerHour 30 give
			// 100 * 3600 / 30 = 12000, shown as "3hr 20min ".
			ProductionTime.text                 =  ConvertSecondsToTime( int.Parse(BuildingCreator.structures[BuildingIndex]["StoreCap"]) * 3600 / int.Parse(BuildingCreator.structures[BuildingIndex]["ProdPerHour"]));	

			
			ProductionItemTab.SetActive(true);
		}		
		
		Capacity.text = BuildingCreator.structures[BuildingIndex]["StoreCap"];
        			
		// Shows the grassTypes value twice, so 3 becomes "3 x 3".
		cost_Patch.text     = BuildingCreator.grassTypes[BuildingIndex].ToString() + " x " + BuildingCreator.grassTypes[BuildingIndex].ToString();
		
		
		Details.SetActive(true);
	}
	
	public void HideDetails ()
	{
		Details.SetActive(false);
	}
	
	/// <summary>
	/// Under 60 seconds returns an empty string, and leftover seconds are dropped: 5430 gives "1hr
	/// 30min " and 300 gives "5min". Only the hours form ends with a space.
	/// </summary>
	public string ConvertSecondsToTime (int time)
	{	
		if(time < 60)
		{
			return string.Empty;
		}		
		
		int hour    =  time / 3600;
		int minute  =  time % 3600 / 60;
		
		if(hour < 1)
		{
            return minute.ToString() + "min";
		}
		else
		{
            return hour.ToString() + "hr " + minute.ToString() + "min ";
		}
		
	}
	
	
}
