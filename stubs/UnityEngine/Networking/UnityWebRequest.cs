// Stand-in for Unity's UnityEngine.Networking; the game's files only import the namespace. There is no network.
namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}
