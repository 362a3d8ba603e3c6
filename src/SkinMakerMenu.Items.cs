using UnityEngine;

public partial class SkinMakerMenu
{
    //delete the whole skin made on the vehicle
    private void ResetAll()
    {
        SkinMakerManagerScript.DeleteCurrSkin();
    }

    //called by the brushes once all the skin maker items are applied
    public void AdjustSkinMakerBuyMenuButtonsLiftState()
    {
    }
}
