// Stand-in for Unity's UnityEngine.Networking: a web request that reaches no network (its result is a connection error).
namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public string url;
        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }
        public Result result { get; private set; }
        public string error { get; private set; }
        public AsyncOperation SendWebRequest() { result = Result.ConnectionError; error = "Cannot connect to destination host"; var op = new AsyncOperation(); op.Complete(); return op; }
        public void Dispose() { }
    }
}
