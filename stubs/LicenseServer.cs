// Stand-in for the licence server, which can't be had here: it grants no feature, ever.
namespace PELDEBEX.ServerCluster.License
{
    public static class LicenseServer
    {
        public static bool IfGranted(ClientFeatureType featureType)
        {
            return false;
        }
    }
}
