using UnityEngine;

public class MyTyres : MyVehiclePart
{
    /// <summary>
    /// Unity serializes a reference to the texture asset, not its pixels.
    /// </summary>
    public Texture thisTyreTexture;

    public float forwardGrip;
}
