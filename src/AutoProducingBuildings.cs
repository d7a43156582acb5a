/*
 * Drives the detail dialog for production and storage buildings: ShowDetails maps the structure
 * type to a table row index and icons, fills either the production or the storage panel, then
 * computes and shows next-level figures, costs and rewards. For production buildings, a one-second
 * Countdown repeat is started in PopulateProductionDetails and stopped by every close path. Each
 * tick it shrinks the remaining fill time, redraws the time bar and reprices the gem cost of
 * finishing now. UpgradeClicked and FinishNow act on prices and gem cost left in fields by those
 * earlier steps, so they only hold meaningful values after ShowDetails has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoProducingBuildings : MonoBehaviour {
	
	public static AutoProducingBuildings Instance;
	
	public ResourceGenerator resourceGenerator;
    public Image NextUpgradeItemIcon;
	public Image ProductionItemIcon;
	
	public Sprite[] itemsIcons;
	public Sprite[] BuildingsImages;
	
	
	
	public Stats stats;
	public StructureCreator structureCreator;
	
	/// <summary>
	/// Type string passed to ShowDetails; both switches and the storage/production split compare
	/// against it, so a value outside the listed cases skips every case.
	/// </summary>
	private string structureType;
	private StructureSelector structureSelector;
	private MessageNotification messageNotification;
	
	/// <summary>
	/// Level copied from the StructureSelector in ShowDetails; next-level figures use
	/// currentUpgrade + 1, and UpgradeBuilding increments it and writes it back.
	/// </summary>
	private int currentUpgrade;

	[Header("Detail Texts & icons")]
	public GameObject DIALOG; // the paraent UI holding all these texts
    public GameObject UpgradeSectionLock;

    public GameObject ProductionObject;
    public GameObject StorageObject;
    public Text StorageObject_Text;
    public Image StorageObject_Icon;
    public Sprite[] StorageObj_Icons;

    [SerializeField]
	private Text Heading;
	[SerializeField]
	private Text CurrentUpgrade;
	[SerializeField]
	private Text CurrentlyProduced;
	[SerializeField]
	private Text RemainingTime;
	[SerializeField]
	private Text ProductionPerHour;
	[SerializeField]
	private Text StorageCapacity;
	[SerializeField]
	private Text ProductionType;
	[SerializeField]
	private Text NextUpgrade;

	
	[SerializeField]
	private Image BuildingImage;
	[SerializeField]
	private Image TimeBar;
	
	
	[Header("Next Upgrade stuff")]
	[SerializeField]
	private Text GemsCost_FinishNow;
	
	public GameObject metals;
	public GameObject oil;
	public GameObject jewelry;
	public GameObject armory;
	
	[SerializeField]
	private Text Updated_ProductionPerHour;
	[SerializeField]
	private Text Updated_StorageCapacity;
	[SerializeField]
	private Text Updated_Population;
    [SerializeField]
	private Text Coins_UpdateCost;
	[SerializeField]
	private Text Tools_UpdateCost;
	[SerializeField]
	private Text Metals_UpdateCost;
	[SerializeField]
	private Text Oil_UpdateCost;
	[SerializeField]
	private Text Jewelry_UpdateCost;
	[SerializeField]
	private Text Armory_UpdateCost;
	
	[SerializeField]
	private Text Upgrade_RewardGems;
	[SerializeField]
	private Text Upgrade_XPs;
	
	/// <summary>
	/// Seconds until storage is full, decremented once per Countdown tick; total_Time is the
	/// empty-to-full duration and serves as the time-bar denominator.
	/// </summary>
	private float remaining_Time ;	
	private float total_Time ;
	/// <summary>
	/// Recomputed every Countdown tick, so FinishNow charges the price shown at the moment of the
	/// click.
	/// </summary>
	private int gems_Cost;
	/// <summary>
	/// Row key into structureCreator.structures, 1 to 8 by type; image arrays are read at
	/// buildingIndex - 1.
	/// </summary>
	private int buildingIndex;
	
	private int Coins_price;
	private int Tools_price;
	private int Metals_price;
	private int Oil_price;
	private int Jewelry_price;
	private int Armory_price;
	
	private float prodPerHour;
	private float storageCapacity;
	private float currentlyProduced;

	private float updated_storageCapacity;
	private float current_storageCapacity;
	
	private float updated_prodPerHour;
	
	private float rewardGems;
	private float rewardXPs;
	
	/// <summary>
	/// Population value from the table, fed to the per-type formulas; updated_Population is the
	/// increase the next level adds, not a total.
	/// </summary>
	private int basic_Population;
	private int updated_Population;

    public InAppManager inAppManager;
    /// <summary>
    /// Only the first instance to wake is stored in Instance; later ones leave it as is.
    /// </summary>
    void Awake ()
	{
		if(Instance == null)
		{
			Instance = this;	
		}
	}
	
	/// <summary>
	/// Runs once a second through InvokeRepeating. The decrement happens before anything is shown,
	/// so the first tick already shows one second less than the computed time. The repeat is
	/// cancelled on the tick where the value reaches zero or below, and that tick still updates the
	/// gem price and the bar.
	/// </summary>
	void Countdown ()
	{		
		if( (remaining_Time = remaining_Time - 1) <= 0)
		{
			CancelInvoke("Countdown");
		}
		
		// The cast truncates, so 59.7 remaining seconds are priced as 59.
		Calculate_Show_Gems((int) remaining_Time );
		
		ShowRemainingTime(remaining_Time, total_Time);
	}
	
	void Calculate_Show_Gems (int time)
	{
         gems_Cost = EconomyFormulas.Gems_Calculation(time);
		GemsCost_FinishNow.text = gems_Cost.ToString();
	}
	
	/// <summary>
	/// Grants the rewards and deducts the coin and tool prices left by Calculate_Show_NextUpdate,
	/// then raises the level. Of the six prices, only coins and tools are checked and charged here.
	/// </summary>
	public void UpgradeClicked ()
	{
		if(VerifyConditions())
		{
			stats.crystals += (int) rewardGems;
			stats.experience += (int) rewardXPs;
			
			// Coins go in the first argument and tools in the fourth; FinishNow and
			// InAppManager.AddGems use the third for gems.
			stats.SubstractResources(Coins_price, 0 , 0,
									 Tools_price, 0 , 0, 0);
			UpgradeBuilding();
		}
		else
		{
			Debug.Log("Not Enough Resources");
		}
	}
	
	/// <summary>
	/// Writes the new level back to the selector before asking it to update its sprites, then adds
	/// only the population difference computed for this one step. Closing through
	/// HideAutoProducingBuildingsDialog also stops Countdown and calls structureCreator.OK.
	/// </summary>
	void UpgradeBuilding ()
	{
		currentUpgrade ++;
		structureSelector.CurrentUpgrade = currentUpgrade;
		structureSelector.UpdateSpritesAccordingToLevel();

		// update stats
		stats.Population += updated_Population;
		stats.UpdateUI();
		
		HideAutoProducingBuildingsDialog();
	}
	
	/// <summary>
	/// Entry point for the dialog. It resets the cost colours VerifyConditions may have turned red,
	/// records the selector and level, picks the table row and icons by type, fills one of the two
	/// panels and then the next-upgrade section. The switch must run first because both populate
	/// methods and Calculate_Show_NextUpdate read buildingIndex; an unlisted type keeps the index
	/// from the previous call.
	/// </summary>
	public void ShowDetails (StructureSelector _structureSelector, MessageNotification _messageNotification, string _StructureType)
	{
		Coins_UpdateCost.color = Color.white;
		Tools_UpdateCost.color = Color.white;
		
		structureSelector = _structureSelector;		
		currentUpgrade = _structureSelector.CurrentUpgrade;		
		structureType = _StructureType;
		
		switch(structureType)
		{
			case "Hut":
				ProductionItemIcon.sprite = itemsIcons[0];
				NextUpgradeItemIcon.sprite = itemsIcons[0];
				buildingIndex = 1;
				break;
				
			case "StiltHouse":
				ProductionItemIcon.sprite = itemsIcons[0];
				NextUpgradeItemIcon.sprite = itemsIcons[0];
				buildingIndex = 2;
				break;
				
			case "LongHouse":
				ProductionItemIcon.sprite = itemsIcons[0];
				NextUpgradeItemIcon.sprite = itemsIcons[0];
				buildingIndex = 3;
				break;
				
			case "Cottage":
				ProductionItemIcon.sprite = itemsIcons[0];
				NextUpgradeItemIcon.sprite = itemsIcons[0];
				buildingIndex = 4;
				break;
				
			case "Mine":
				ProductionItemIcon.sprite = itemsIcons[1];
				NextUpgradeItemIcon.sprite = itemsIcons[1];
				buildingIndex = 5;
				break;
				
			case "OilRefinery":
				ProductionItemIcon.sprite = itemsIcons[2];
				NextUpgradeItemIcon.sprite = itemsIcons[2];
				buildingIndex = 6;
				break;
				
			// Storage types set only the next-upgrade icon; their panel icon is picked in
			// PopulateStorage.
			case "MetalStorage":
				NextUpgradeItemIcon.sprite = itemsIcons[3];
				buildingIndex = 7;
				break;
				
			case "OilStorage":
				NextUpgradeItemIcon.sprite = itemsIcons[4];
				buildingIndex = 8;
				break;	
		}

        // Only the production branch stores the notification, because only
        // PopulateProductionDetails reads it.
        if(structureType == "MetalStorage" || structureType == "OilStorage")
        {
            StorageObject.SetActive(true);
            ProductionObject.SetActive(false);
            PopulateStorage();
        }
        else
        {
            messageNotification = _messageNotification;
            StorageObject.SetActive(false);
            ProductionObject.SetActive(true);
            PopulateProductionDetails();
        }

		// Runs after the panel is filled: for production types it leaves Updated_StorageCapacity
		// as PopulateProductionDetails set it, and for storage types it writes both storage
		// capacity texts itself.
		Calculate_Show_NextUpdate();        	
		DIALOG.SetActive(true);
	}
	
	/// <summary>
	/// Loads the base row from the structures table, then the type switch replaces most values with
	/// level-scaled ones, passing currentUpgrade + 1 as the target level. int.Parse throws
	/// FormatException if a cell is not a plain integer.
	/// </summary>
	void Calculate_Show_NextUpdate ()	
	{

		updated_prodPerHour     = int.Parse(structureCreator.structures[buildingIndex]["ProdPerHour"]);
		updated_storageCapacity = int.Parse(structureCreator.structures[buildingIndex]["StoreCap"]);
        basic_Population        =  int.Parse(structureCreator.structures[buildingIndex]["Population"]);

		// These parsed rewards are overwritten in every listed case with currentUpgrade + 1 and
		// survive only for an unlisted type.
		rewardGems				=      int.Parse(structureCreator.structures[buildingIndex]["GemReward"]);
		rewardXPs				=      int.Parse(structureCreator.structures[buildingIndex]["XpAward"]);
		
		Coins_price				=      int.Parse(structureCreator.structures[buildingIndex]["Coins"]);
		Tools_price				=       int.Parse(structureCreator.structures[buildingIndex]["Tools"]);
		Metals_price			=     int.Parse(structureCreator.structures[buildingIndex]["Metals"]);
		Oil_price				=       int.Parse(structureCreator.structures[buildingIndex]["Oil"]);
		Jewelry_price			=     int.Parse(structureCreator.structures[buildingIndex]["Jewelry"]);
		Armory_price			=      int.Parse(structureCreator.structures[buildingIndex]["Armory"]);
		
		switch(structureType)
		{
			case "Hut":
				
    				updated_prodPerHour     = EconomyFormulas.Residential_Hut_Production_Coins_Formula_Upgrade((int)updated_prodPerHour, (currentUpgrade + 1));
    				// Storage capacity is scaled with the same production formula as the hourly
    				// rate.
    				updated_storageCapacity = EconomyFormulas.Residential_Hut_Production_Coins_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1));
    				// Difference between the formula at the next and the current level: if it
    				// gives 30 at level 3 and 24 at level 2, upgrading from level 2 adds 6.
    				updated_Population      = EconomyFormulas.Residential_Hut_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Residential_Hut_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade)) ;
				
	                // Rewards equal the target level: upgrading from level 2 awards 3 gems and 3
	                // XP.
	                rewardXPs 				= (currentUpgrade + 1);
	                rewardGems 				= (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Residential_Hut_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Residential_Hut_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
				break;
				
			case "StiltHouse":
				
    				updated_prodPerHour     = EconomyFormulas.Residential_StiltHouse_Production_Coins_Formula_Upgrade((int)updated_prodPerHour, (currentUpgrade + 1));
    				updated_storageCapacity = EconomyFormulas.Residential_StiltHouse_Production_Coins_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1));
    				updated_Population      = EconomyFormulas.Residential_StiltHouse_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Residential_StiltHouse_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade));
				
	                rewardXPs 				= (currentUpgrade + 1);
	                rewardGems 				= (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Residential_StiltHouse_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Residential_StiltHouse_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
			    
				break;
				
			case "LongHouse":
				
    				updated_prodPerHour     = EconomyFormulas.Residential_LongHouse_Production_Coins_Formula_Upgrade((int)updated_prodPerHour, (currentUpgrade + 1));
    				updated_storageCapacity = EconomyFormulas.Residential_LongHouse_Production_Coins_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1));
    				updated_Population      = EconomyFormulas.Residential_LongHouse_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Residential_LongHouse_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade));

	                rewardXPs 				= (currentUpgrade + 1);
	                rewardGems 				= (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Residential_LongHouse_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Residential_LongHouse_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
				break;
				
			case "Cottage":
				
    				updated_prodPerHour     = EconomyFormulas.Residential_Cottage_Production_Coins_Formula_Upgrade((int)updated_prodPerHour, (currentUpgrade + 1));
    				updated_storageCapacity = EconomyFormulas.Residential_Cottage_Production_Coins_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1));
    				updated_Population      = EconomyFormulas.Residential_Cottage_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Residential_Cottage_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade));
				
	                rewardXPs 				= (currentUpgrade + 1);
	                rewardGems 				= (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Residential_Cottage_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Residential_Cottage_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
				break;
				
			case "Mine":
				
    				updated_prodPerHour     = EconomyFormulas.Natural_Mine_Production_MetalBars_Formula_Upgrade((int)updated_prodPerHour, (currentUpgrade + 1));
    				updated_storageCapacity = EconomyFormulas.Natural_Mine_Production_MetalBars_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1));                    
    				updated_Population      = EconomyFormulas.Natural_Mine_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Natural_Mine_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade));
				
	                rewardXPs 				= (currentUpgrade + 1);
	                rewardGems 				= (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Natural_Mine_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Natural_Mine_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
				break;
				
			case "OilRefinery":
				
    				updated_prodPerHour     = EconomyFormulas.Natural_OILRefinary_Production_MetalBars_Formula_Upgrade((int)updated_prodPerHour, (currentUpgrade + 1));
    				updated_storageCapacity = EconomyFormulas.Natural_OILRefinary_Production_MetalBars_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1));
    				updated_Population      = EconomyFormulas.Natural_OILRefinary_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Natural_OILRefinary_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade));
				
	                rewardXPs 				= (currentUpgrade + 1);
	                rewardGems 				= (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Natural_OILRefinary_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Natural_OILRefinary_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
				break;
				
			case "MetalStorage":
				
	                // Storage types show capacity at the current level and at the next one using
	                // the matching production formula; they set no updated_prodPerHour.
	                StorageObject_Text.text                 = EconomyFormulas.Natural_Mine_Production_MetalBars_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade)).ToString();
                    Updated_StorageCapacity.text            = EconomyFormulas.Natural_Mine_Production_MetalBars_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1)).ToString();
    				updated_Population      = EconomyFormulas.Natural_Mine_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Natural_Mine_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade));
				
	                rewardXPs 				                = (currentUpgrade + 1);
	                rewardGems 				                = (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Natural_Mine_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Natural_Mine_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
				break;
				
			case "OilStorage":
				
                    StorageObject_Text.text                 = EconomyFormulas.Natural_OILRefinary_Production_MetalBars_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade)).ToString();
                    Updated_StorageCapacity.text            = EconomyFormulas.Natural_OILRefinary_Production_MetalBars_Formula_Upgrade((int)updated_storageCapacity, (currentUpgrade + 1)).ToString();
    				updated_Population      = EconomyFormulas.Natural_OILRefinary_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade + 1)) - EconomyFormulas.Natural_OILRefinary_Cost_Population_Formula_Upgrade(basic_Population, (currentUpgrade));

	                rewardXPs 				= (currentUpgrade + 1);
	                rewardGems 				= (currentUpgrade + 1);
				
                   Coins_price				= EconomyFormulas.Natural_OILRefinary_Cost_Coins_Formula_Upgrade(Coins_price, (currentUpgrade + 1));
			    	Tools_price				= EconomyFormulas.Natural_OILRefinary_Cost_Tools_Formula_Upgrade(Tools_price, (currentUpgrade + 1));
				break;
		}
		
		  Updated_Population.text        				= updated_Population.ToString();
          Coins_UpdateCost.text     					= Coins_price.ToString();
		   Tools_UpdateCost.text					= Tools_price.ToString();
	
		
		// rewards
	
		Upgrade_RewardGems.text				= ((int) rewardGems).ToString();
		Upgrade_XPs.text					= ((int) rewardXPs).ToString();


        // The upgrade section is unlocked only while TownHallLevel is strictly greater than the
        // building level: town hall 3 allows upgrading a level-2 building but not a level-3 one.
        if(stats.TownHallLevel > currentUpgrade)
        {
            UpgradeSectionLock.SetActive(false);
        }
        else
        {
            UpgradeSectionLock.SetActive(true);
        }
    }
	
	/// <summary>
	/// Available amounts are base stock plus pending additions minus pending deductions. Coins are
	/// checked first and return early, so when both fall short only the coin price turns red; the
	/// red stays until ShowDetails resets it.
	/// </summary>
	bool VerifyConditions()
	{
		int currentCoins 	= stats.gold  	 + stats.deltaGoldPlus  - stats.deltaGoldMinus;
		int currentTools 	= stats.tool  	 + stats.deltaToolPlus  - stats.deltaToolMinus;
		
		if(Coins_price > currentCoins)
		{
			Coins_UpdateCost.color = Color.red;
			Debug.Log("No coins");
			return false;	
		}
		
		if(Tools_price > currentTools)
		{
			Tools_UpdateCost.color = Color.red;
			Debug.Log("No tools");
			return false;	
		}
		
		return true;
	}
	
	/// <summary>
	/// Reads base capacity, base rate and current stock from the notification; the displayed
	/// capacity and rate are scaled by level, but the timer uses the unscaled base values.
	/// </summary>
	public void PopulateProductionDetails ()
	{

        int orignalStorageCapacity  = messageNotification.StorageCapacity;
        int originalProdPerHour     = messageNotification.ProductionPerHour;


		storageCapacity             = EconomyFormulas.StorageCapacity_Calculation(orignalStorageCapacity, (currentUpgrade));
		currentlyProduced	        = messageNotification.CurrentlyProduced;
        prodPerHour                 = EconomyFormulas.ProductionPerHour_Calculation(originalProdPerHour, (currentUpgrade));		

		// Base capacity 100, produced 40 and base rate 30 per hour give (60 / 30) * 3600 = 7200
		// seconds; currentlyProduced is a float, so this is float division.
		remaining_Time 		= ( (orignalStorageCapacity - currentlyProduced ) / originalProdPerHour ) * 3600;
		// The cast keeps the fraction: 100 / 30 is 3 in integer division but about 3.33 hours
		// here, about 12000 seconds.
		total_Time 			= ( (float) orignalStorageCapacity  / originalProdPerHour ) * 3600;
		
		// Zero delay makes the first tick run without waiting. Each call adds another repeat,
		// which is why every close path cancels Countdown.
		InvokeRepeating("Countdown", 0, 1);
		
		Heading.text 		= structureCreator.structures[buildingIndex]["Name"];
		CurrentUpgrade.text = "LEVEL  " + currentUpgrade;
        NextUpgrade.text    = "Upgrade to LEVEL  "+ (currentUpgrade + 1);
		BuildingImage.sprite = BuildingsImages[buildingIndex - 1];
		
		
		ProductionPerHour.text 		= ((int) prodPerHour).ToString();
		StorageCapacity.text 		= ((int) storageCapacity).ToString();
		ProductionType.text 		= structureCreator.structures[buildingIndex]["ProdType"];

                   // Next-level capacity for production types is set here;
                   // Calculate_Show_NextUpdate does not overwrite it for these types.
                   Updated_StorageCapacity.text =
                                        EconomyFormulas.StorageCapacity_Calculation(orignalStorageCapacity, (currentUpgrade + 1)).ToString();
	}
	

    /// <summary>
    /// Fills the shared header for storage buildings and picks the storage icon: index 0 for
    /// MetalStorage, 1 for any other type reaching here. Both capacity texts are written afterwards
    /// by Calculate_Show_NextUpdate.
    /// </summary>
    public void PopulateStorage ()
    {
        if(structureType == "MetalStorage")
        {
            StorageObject_Icon.sprite = StorageObj_Icons[0];                
        }
        else
        {
            StorageObject_Icon.sprite = StorageObj_Icons[1];     
        }


        Heading.text        = structureCreator.structures[buildingIndex]["Name"];
        CurrentUpgrade.text = "LEVEL  " + currentUpgrade;
        NextUpgrade.text    = "Upgrade to LEVEL  "+ (currentUpgrade + 1);
        BuildingImage.sprite = BuildingsImages[buildingIndex - 1];  
        ProductionPerHour.text =((int) prodPerHour).ToString();
      
    }
    
    /// <summary>
    /// Charges the latest gems_Cost set by Countdown; if crystals fall short it opens the
    /// get-more-gems dialog and changes nothing. The dialog is closed before
    /// ResourceGenerator.FinishNow receives the selector's structure and production-list indexes.
    /// </summary>
    public void FinishNow ()
    {
		if(gems_Cost > stats.crystals)
        {
            inAppManager.ShowGetMoreGemsDialog();
            return;
        }
        
        stats.SubstractResources(0,0, gems_Cost, 0, 0, 0, 0);
        
		HideAutoProducingBuildingsDialog();
        resourceGenerator.FinishNow(structureSelector.structureIndex, structureSelector.productionListIndex);
    }
	
	/// <summary>
	/// Cancels Countdown before hiding, so the hidden dialog stops updating and the next
	/// ShowDetails does not leave two repeats running; then calls structureCreator.OK.
	/// </summary>
	public void HideAutoProducingBuildingsDialog ()
	{
		CancelInvoke("Countdown");		
		DIALOG.SetActive(false);
		structureCreator.OK();
	}
	
	/// <summary>
	/// Closes like HideAutoProducingBuildingsDialog but skips structureCreator.OK.
	/// </summary>
	public void CloseDialogToMoveBuilding ()
	{
		CancelInvoke("Countdown");		
		DIALOG.SetActive(false);
	}
	
	
	/// <summary>
	/// The bar fills as time runs out: total 7200 and remaining 3600 give 1 - 0.5 = 0.5. Time
	/// splits by float modulo then truncation, so 3725 seconds gives "1 h 2 m 5 s ". Hours appear
	/// only when at least one; minutes only when hours are zero and minutes positive; otherwise
	/// seconds alone.
	/// </summary>
	void ShowRemainingTime (float __remainingTime, float __totalTime)
	{
		TimeBar.fillAmount = 1 - __remainingTime / __totalTime;
		
		int hour    =  (int) (__remainingTime / 3600);
		int minute  =  (int) (__remainingTime % 3600 / 60 );
		int second  =  (int) (__remainingTime % 3600 % 60 );
		
		if(hour > 0 && second >= 0)
			RemainingTime.text = hour.ToString() +" h " + minute.ToString() + " m " + second.ToString() + " s ";	
		else
			if(minute > 0 && second >= 0)
			RemainingTime.text = minute.ToString() + " m " + second.ToString() + " s ";	
		
		else
			RemainingTime.text = second.ToString() + " s ";	
	}
}
