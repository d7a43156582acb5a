/*
 * Supplies Soomla store assets built from the PELDERIXInAppPurchases SKU list, with one
 * market-purchased good per SKU and no currencies, currency packs or categories.
 */
using UnityEngine;
using Soomla.Store;
public class ConsoliStore : MonoBehaviour , IStoreAssets

{
	public VirtualGood[] VirtualGoodslist;
	
	
	
	public int GetVersion() {
		return 1;
	}

	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() {

			// The array is rebuilt on each call and sized to the SKU count, so good i always
			// matches SKU i.
			VirtualGoodslist = new VirtualGood[PELDERIXInAppPurchases.instance.SKUS.Count];
		for (int i=0;i<PELDERIXInAppPurchases.instance.SKUS.Count;i++)
				{
				// Single-type SKUs become SingleUseVG goods and every other type becomes a
				// LifetimeVG; both use the SKU ID as item ID and market product ID.
				if(PELDERIXInAppPurchases.instance.SKUS[i].productType==PELDERIXInAppPurchases.product.single)
						VirtualGoodslist[i] = new SingleUseVG("name"+i,"",PELDERIXInAppPurchases.instance.SKUS[i].ID,
							new PurchaseWithMarket(PELDERIXInAppPurchases.instance.SKUS[i].ID, 1.00));
				else
					VirtualGoodslist[i] = new LifetimeVG("name"+i,"",PELDERIXInAppPurchases.instance.SKUS[i].ID,
					                                       new PurchaseWithMarket(PELDERIXInAppPurchases.instance.SKUS[i].ID, 1.00));
				}
		

		return VirtualGoodslist;
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
	
	
}
