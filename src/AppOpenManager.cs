/// <summary>
/// App-open ads; Lk is called when the garage scene closes.
/// </summary>
public static class AppOpenManager
{
    public static void Lk()
    {
    }
}
