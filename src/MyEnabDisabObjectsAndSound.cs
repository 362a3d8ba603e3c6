/*
 * Hides the listed objects while a player-tagged capsule collider is inside this trigger, and
 * shows them again when it leaves. With an empty array, both events do nothing.
 */
using UnityEngine;

public class MyEnabDisabObjectsAndSound : MonoBehaviour
{
	[SerializeField,Header("Leave Below Array Empty If Not Required")]
	private GameObject[] ObjectsToEnabDisab;
	private bool savedObjsStatus;

	private void OnTriggerEnter ( Collider other )
	{
		if (other.tag == "player" && other is CapsuleCollider)
		{
			ChangeObjectsStatus(false);
		}
	}

	private void OnTriggerExit ( Collider other )
	{
		if (other.tag == "player" && other is CapsuleCollider)
		{
			ChangeObjectsStatus(true);
		}
	}

	private void ChangeObjectsStatus(bool newStatus)
	{
		for (int i = 0; i < ObjectsToEnabDisab.Length; i++)
		{
			this.ObjectsToEnabDisab[i].SetActive(newStatus);
		}
	}    //ChangeObjectsStatus

}
