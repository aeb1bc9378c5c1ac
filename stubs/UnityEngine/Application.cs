// Stand-in for the Unity engine's assembly, which hosts the library in a game: only the network
// reachability that the library reads. Here it is settable, so a run can be on carrier data.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }
}
