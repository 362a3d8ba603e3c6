//holds the trucks prefab indexes list that the buy vehicles menu re-shuffles
public class LoadTrucksTrailersData
{
    public static LoadTrucksTrailersData instance = new LoadTrucksTrailersData();

    public int[] prefabTruckIndexesListToShuffle = new int[1];

    //the index at which the value is found in the list, -1 if it is not there
    public int searchNumInList(int[] list, int value)
    {
        return System.Array.IndexOf(list, value);
    }
}
