/*
 * Exposes two serialized Color32 arrays for editing in the Unity inspector; there is no behaviour.
 */
using UnityEngine;

public class ColourTesting : MonoBehaviour
{
    //normal colours
    [SerializeField, ColorHtmlProperty]
    public Color32[] NormalColour;

    //specular colours
    [SerializeField, ColorHtmlProperty]
    public Color32[] SpecularColour;
}
