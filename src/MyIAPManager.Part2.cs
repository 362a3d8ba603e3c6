/// <summary>
/// The other half of MyIAPManager: the cash bundle products.
/// </summary>
public partial class MyIAPManager
{
	private void internal_AddIAPs()
	{
	}
}
