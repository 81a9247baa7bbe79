using zalteNia;

namespace lorbeVio
{
    internal static class LicensingExtensions
    {
        /// <summary>
        /// Asks the licensing layer for a feature by name: INetLicensing does not declare
        /// GetFeatureValue, so the call goes to the object's own member. A layer without it
        /// throws, which the callers treat as not licensed.
        /// </summary>
        internal static bool GetFeatureValue(this INetLicensing licensing, int feature, string version, int seed, out int hash)
        {
            dynamic layer = licensing;
            hash = 0;
            return (bool)layer.GetFeatureValue(feature, version, seed, out hash);
        }
    }
}
