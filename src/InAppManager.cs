/*
 * Runs the gem shop: shows and hides the get-more-gems dialog, starts a purchase through
 * GSSInAppPurchases with itself as the callback target, and on success adds the matching gem count
 * to Stats.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour, IGSSInAppPurchases {
	
	public static InAppManager Instance;
	public GameObject GetMoreGemsDialog;
	

	Stats stats;	
	
	/// <summary>
	/// Only the first instance becomes Instance. Stats is found by GameObject name, so an object
	/// named exactly Stats must exist at wake time, or GetComponent is called on null and throws.
	/// </summary>
	void Awake ()
	{
		if(Instance == null)
		{
			Instance = this;	
		}
	
		
	stats = GameObject.Find("Stats").GetComponent<Stats>();		
	}
	
	public void ShowRewardedVideoAd ()
	{
		RewardedVideoListener.Instance.ShowAd();
	}
	
	public void ShowGetMoreGemsDialog ()
	{
		GetMoreGemsDialog.SetActive(true);
		MusicManager.instance.Click();
	}
	
	public void HideGetMoreGemsDialog ()
	{
		GetMoreGemsDialog.SetActive(false);
		MusicManager.instance.Click();
	}


    public void BuyPackage(string InAppId)
    {                 
        GSSInAppPurchases.PurchaseItem(InAppId, this);
        
        MusicManager.instance.Click();
    }


    /// <summary>
    /// Each listed id maps to a fixed gem amount passed to AddGems; any other id falls through with
    /// no effect.
    /// </summary>
    public void PurchaseSuccessful(string sku) {

        switch (sku)
	   {
	   case "com.example.age.of.kingdom.offline.empire.100.diamonds":
	       AddGems(100);
		   break;
		   
		   case "com.example.age.of.kingdom.offline.empire.250.diamonds":
		   AddGems(250);
		   break;
		   
		   case "com.example.age.of.kingdom.offline.empire.600.diamonds":
		   AddGems(600);
		   break;
		   
		   case "com.example.age.of.kingdom.offline.empire.1500.diamonds":
		   AddGems(1500);
		   break;
		   
		   case "com.example.age.of.kingdom.offline.empire.5000.diamonds":
		   AddGems(5000);
		   break;
		   
		   case "com.example.age.of.kingdom.offline.empire.8000.diamonds":
		   AddGems(8000);
		   break;
	   }
    }
    
    
     /// <summary>
     /// Does nothing, so a canceled purchase leaves stats unchanged.
     /// </summary>
     public void PurchaseCanceled(string sku) {
    }
    
    
    /// <summary>
    /// Gems go in the third argument of AddResources, the same slot FinishNow charges through
    /// SubstractResources; the UI and creator menus are then refreshed to show the new total.
    /// </summary>
    public void AddGems (int qty)
    {
    	stats.AddResources(0, 0, qty, 0, 0, 0, 0);
		stats.UpdateUI();
		stats.UpdateCreatorMenus();
		
    }
}
