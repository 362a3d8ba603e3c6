using UnityEngine;

/// <summary>
/// Unity component holding a tyre's price, lifespan, texture and forward grip.
/// </summary>
public class MyTyres : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;

    public Texture thisTyreTexture;

    public float forwardGrip;
}
