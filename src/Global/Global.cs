using System;
using PELDEBEX.ServerCluster.License;

namespace PELDEBEX.Client.Global
{
    public static class Global
    {
        /// <summary>
        /// The signed-in user, set at the start.
        /// </summary>
        public static Guid LoginUserId { get; set; }

        /// <summary>
        /// Whether the licence grants the feature.
        /// </summary>
        public static bool IsEnabled(ClientFeatureType featureType)
        {
            return LicenseServer.IfGranted(featureType);
        }
    }
}
