/*
 * Spins the object about its own y axis at five degrees a second.
 */
using UnityEngine;

public class GRCamRotate : MonoBehaviour
{
	private void Update()
	{
		base.transform.Rotate(new Vector3(0f, 1f, 0f) * 5f * Time.deltaTime);
	}
}
