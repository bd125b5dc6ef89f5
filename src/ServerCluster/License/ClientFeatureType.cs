/*
 * Client features that the licence can grant; Global.IsEnabled checks them.
 */
namespace PELDEBEX.ServerCluster.License
{
    public enum ClientFeatureType
    {
        HistoryTracking
    }
}
