using UnityEngine;
using UnityEngine.UI;

public class RejectPurchaseMenu : MonoBehaviour
{
	private void Start()
	{
	}

	private void OpenIAPCashMenu()
	{
	}

	private void Closethismenu()
	{
	}

	[SerializeField]
	private Button CloseThisMenuButton;

	/// <summary>
	/// When left empty this is null, so any use needs a null check.
	/// </summary>
	[SerializeField]
	[Header("Leave Empty If Not Using Below Button")]
	private Button GetCashButton;
}
