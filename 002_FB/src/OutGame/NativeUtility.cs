/*
 * Reports whether any network connection is available, as a two-value reachability enum.
 */
using System.Net.NetworkInformation;

namespace OutGame
{
    public enum NetworkInfo
    {
        NotReachable,
        Reachable,
    }

    public static class NativeUtility
    {
        public static NetworkInfo GetNetworkInfo()
        {
            // Reachable only means some interface is up, not that any server answers.
            return NetworkInterface.GetIsNetworkAvailable() ? NetworkInfo.Reachable : NetworkInfo.NotReachable;
        }
    }
}
