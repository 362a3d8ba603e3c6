/// <summary>
/// Lists the three HSV colour channels, numbered zero to two in order.
/// </summary>
internal enum HsvChannel
{
    H,
    S,
    V
}
