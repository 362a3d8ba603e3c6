using UnityEngine;
using UnityEngine.UI;

public class RejectCustomizationMenu : MonoBehaviour
{
	/// <summary>
	/// Start runs once, before the first frame in which this component is enabled.
	/// </summary>
	private void Start()
	{
	}

	private void RepairBody()
	{
	}

	private void Closethismenu()
	{
	}

	[SerializeField]
	private Button RepairBodyButton;

	[SerializeField]
	private Button CloseThisMenuButton;
}
