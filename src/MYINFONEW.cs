/*
 * A Unity component holding two private methods, both with empty bodies.
 */
using UnityEngine;

public class MYINFONEW : MonoBehaviour
{
	private void GleyTrafficSystem()
	{
	}

	private void PELLANORVehiclePhysics2()
	{
	}
}
