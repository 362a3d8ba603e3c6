/*
 * Fills an Image as a gauge every frame: FillAmountPercentage, set by other scripts, is scaled by
 * MaxFillAmount, so 0.5 × 0.75 gives 0.375.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySpliceGuage : MonoBehaviour
{
    [SerializeField]
    private float MaxFillAmount;

    [HideInInspector]
    public float FillAmountPercentage;

    private Image ThisSpliceGuage;

    private void Awake()
    {
        ThisSpliceGuage = GetComponent<Image>();
    }

    private void Update()
    {
        ThisSpliceGuage.fillAmount = FillAmountPercentage * MaxFillAmount;
    }
}
