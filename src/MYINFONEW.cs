using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// Unity never calls these two private parameterless methods by itself.
/// </summary>
[Token(Token = "0x20000B8")]
public class MYINFONEW : MonoBehaviour
{
	[Token(Token = "0x60004C0")]
	[Address(RVA = "0x1BE08CC", Offset = "0x1BDC8CC", VA = "0x1BE08CC")]
	private void GleyTrafficSystem()
	{
	}

	[Token(Token = "0x60004C1")]
	[Address(RVA = "0x1BE08D0", Offset = "0x1BDC8D0", VA = "0x1BE08D0")]
	private void PELLANORVehiclePhysics2()
	{
	}
}
