using UnityEngine.Purchasing;

/// <summary>
/// MyIAPManager: the cash bundle products.
/// </summary>
public partial class MyIAPManager
{
	private void internal_AddIAPs(ConfigurationBuilder builder)
	{
		// Eight bundles, one for each count in MyGameManager.PP_CashBundlesTotalBuys, cheapest first.
		CashBundleIDs = new string[] { "cash_bundle_1", "cash_bundle_2", "cash_bundle_3", "cash_bundle_4", "cash_bundle_5", "cash_bundle_6", "cash_bundle_7", "cash_bundle_8" };
		CashBundleValue = new int[] { 5000, 12000, 30000, 75000, 200000, 500000, 1200000, 3000000 };
		TotalCashBundles = CashBundleIDs.Length;

		for (int k = 0; k < TotalCashBundles; k++)
		{
			builder.AddProduct(CashBundleIDs[k], ProductType.Consumable);
		}
	}
}
