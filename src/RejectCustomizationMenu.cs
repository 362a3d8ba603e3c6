using UnityEngine;
using UnityEngine.UI;

public class RejectCustomizationMenu : MonoBehaviour
{
	/// <summary>
	/// Start runs once, before the first frame in which this component is enabled.
	/// </summary>
	private void Start()
	{
		RepairBodyButton.onClick.AddListener(RepairBody);
		CloseThisMenuButton.onClick.AddListener(Closethismenu);
	}

	/// <summary>
	/// The body is repaired in the parts shop, which opens for it.
	/// </summary>
	private void RepairBody()
	{
		PartsMenuManagerScript.gameObject.SetActive(true);
		Closethismenu();
	}

	private void Closethismenu()
	{
		gameObject.SetActive(false);
	}

	[SerializeField]
	private Button RepairBodyButton;

	[SerializeField]
	private Button CloseThisMenuButton;

	[SerializeField]
	private MyPartsMenuManager PartsMenuManagerScript;
}
