//holds the saved used trucks lists that the buy vehicles menu reads
public class GameDataManager
{
    public static GameDataManager instance = new GameDataManager();

    //a zero entry means no truck was acquired from that list
    public int[] savedUsedSemiTrucksOrigIndexesList = new int[1];
    public int[] savedBanksSemiTrucksIndexesListBeingUsed = new int[1];
}
