/*
 * Closes its menu on the close button and, through an optional cash button, also opens the in-app
 * cash menu via the game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RejectPurchaseMenu : MonoBehaviour
{
	private void Start()
	{
		CloseThisMenuButton.onClick.AddListener(Closethismenu);

		// With no cash button assigned only closing is wired.
		if (GetCashButton != null)
		{
			GetCashButton.onClick.AddListener(OpenIAPCashMenu);
		}
	}

	private void OpenIAPCashMenu()
	{
		Closethismenu();
		MyGameManager.instance.IAPMangMenuScript.ChangeIAPCashMenuStatus(true);
	}

	private void Closethismenu()
	{
		gameObject.SetActive(false);
	}

	[SerializeField]
	private Button CloseThisMenuButton;

	[SerializeField]
	[Header("Leave Empty If Not Using Below Button")]
	private Button GetCashButton;
}
