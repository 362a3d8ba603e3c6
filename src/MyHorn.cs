using UnityEngine;

/// <summary>
/// Unity component holding a horn's price, lifespan and horn sound clip.
/// </summary>
public class MyHorn : MonoBehaviour
{
    public int Price;

    public float TotalLifeSpan;

    public AudioClip hornClip;
}
