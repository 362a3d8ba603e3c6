using UnityEngine;

public class MyHorn : MyVehiclePart
{
    /// <summary>
    /// Unity serializes this as an asset reference; it is null when left unassigned.
    /// </summary>
    public AudioClip hornClip;
}
