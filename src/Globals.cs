/// <summary>
/// Tags of the vehicles the player can own, as CustomizationSceneManager lists them.
/// </summary>
public static class Globals
{
    /// <summary>
    /// Each constant's value is the same text as its own name, so comparing against the constant or
    /// the literal gives the same result.
    /// </summary>
    public const string Truck = "Truck", Pickup = "Pickup", Excavator = "Excavator";

    /// <summary>
    /// Seven semi-trailer kinds. Of all these constants, only these values start with
    /// "SemiTrailer".
    /// </summary>
    public const string SemiTrailerFlatbed = "SemiTrailerFlatbed", SemiTrailerOpenContainer = "SemiTrailerOpenContainer",
        SemiTrailerTipper = "SemiTrailerTipper", SemiTrailerRefrigerator = "SemiTrailerRefrigerator",
        SemiTrailerFuelTanker = "SemiTrailerFuelTanker", SemiTrailerCarCarrier = "SemiTrailerCarCarrier",
        SemiTrailerCloseContainer = "SemiTrailerCloseContainer";

    /// <summary>
    /// Seven rigid-trailer kinds. Of all these constants, only these values start with
    /// "RigidTrailer".
    /// </summary>
    public const string RigidTrailerFlatbed = "RigidTrailerFlatbed", RigidTrailerOpenContainer = "RigidTrailerOpenContainer",
        RigidTrailerTipper = "RigidTrailerTipper", RigidTrailerCloseContainer = "RigidTrailerCloseContainer",
        RigidTrailerRefrigerator = "RigidTrailerRefrigerator", RigidTrailerFuelTanker = "RigidTrailerFuelTanker",
        RigidTrailerWood = "RigidTrailerWood";
}
