using UnityEngine;

public class MyCurrencyData : MonoBehaviour
{
    //spends from the player's cash, only if there is enough of it
    public bool TrySpendGems(int amount)
    {
        if (MyGameManager.instance.playerRecordFile.playerCash < amount)
            return false;

        MyGameManager.instance.AddRemoveCash(-amount);
        MyGameManager.instance.SavePlayerCashAndFile();
        return true;
    }
}
