/*
 * Implements zalteNia.INetLicensing explicitly, one expression-bodied member per numbered
 * interface method. Each member forwards lFeature, strVersion, lSeed and lHash unchanged to a
 * named method of this class and returns that method's bool. This part adds no state of its own;
 * all behavior lives in the target methods.
 */
namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// INetLicensing's numbered methods are this class's methods in declaration order (Method22 is
    /// IsFeatureValid, which IsLicensed asks; Method25 is not part of the interface).
    /// </summary>
    public partial class CNetLicensing
    {
        /// <summary>
        /// Explicit implementations can be called only through an INetLicensing reference; the
        /// class's own code calls the named methods directly.
        /// </summary>
        bool zalteNia.INetLicensing.Method1(int lFeature, string strVersion, int lSeed, ref int lHash) => ValidateFeatureLicense(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method2(int lFeature, string strVersion, int lSeed, ref int lHash) => CheckFeatureState(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method3(int lFeature, string strVersion, int lSeed, ref int lHash) => ActivateFeature(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// lHash is passed by ref, so the target sees the caller's incoming value, and whatever it
        /// stores there is what the caller reads after the call returns.
        /// </summary>
        bool zalteNia.INetLicensing.Method4(int lFeature, string strVersion, int lSeed, ref int lHash) => VerifyFeatureAndWarn(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method5(int lFeature, string strVersion, int lSeed, ref int lHash) => TestFeatureAccess(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method6(int lFeature, string strVersion, int lSeed, ref int lHash) => ReserveFeatureToken(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method7(int lFeature, string strVersion, int lSeed, ref int lHash) => RequestFeatureLicense(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// The compiler checks only the signature of each target, so swapping right-hand names here
        /// would silently change which operation a caller gets.
        /// </summary>
        bool zalteNia.INetLicensing.Method8(int lFeature, string strVersion, int lSeed, ref int lHash) => ReleaseFeatureLicense(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method9(int lFeature, string strVersion, int lSeed, ref int lHash) => ConfirmFeatureLicense(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method10(int lFeature, string strVersion, int lSeed, ref int lHash) => ExtendFeatureLease(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method11(int lFeature, string strVersion, int lSeed, ref int lHash) => DeactivateFeature(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method12(int lFeature, string strVersion, int lSeed, ref int lHash) => ResetFeatureState(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// Apart from the returned bool, the only output of any of these calls is the ref lHash
        /// value, including for the channel-count targets.
        /// </summary>
        bool zalteNia.INetLicensing.Method13(int lFeature, string strVersion, int lSeed, ref int lHash) => CalculateMaxChannels(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method14(int lFeature, string strVersion, int lSeed, ref int lHash) => QueryChannelCount(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method15(int lFeature, string strVersion, int lSeed, ref int lHash) => SetChannelLimit(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// Each target must keep the exact (int, string, int, ref int) shape; changing lHash to out
        /// or to a value parameter stops this forwarding from compiling.
        /// </summary>
        bool zalteNia.INetLicensing.Method16(int lFeature, string strVersion, int lSeed, ref int lHash) => ReadLicenseHash(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method17(int lFeature, string strVersion, int lSeed, ref int lHash) => EnableAlertReceiver(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method18(int lFeature, string strVersion, int lSeed, ref int lHash) => DisableAlertReceiver(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method19(int lFeature, string strVersion, int lSeed, ref int lHash) => SetLicenseVersion(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method20(int lFeature, string strVersion, int lSeed, ref int lHash) => ValidateLicenseSeed(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method21(int lFeature, string strVersion, int lSeed, ref int lHash) => CheckUnmanagedFeature(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// The mapping is by name, not by position in this file, so reordering these lines changes
        /// nothing for callers.
        /// </summary>
        bool zalteNia.INetLicensing.Method22(int lFeature, string strVersion, int lSeed, ref int lHash) => IsFeatureValid(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method23(int lFeature, string strVersion, int lSeed, ref int lHash) => GrantFeatureAccess(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method24(int lFeature, string strVersion, int lSeed, ref int lHash) => RevokeFeatureAccess(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// Numbering resumes at Method26 and follows the same forwarding pattern through Method40.
        /// </summary>
        bool zalteNia.INetLicensing.Method26(int lFeature, string strVersion, int lSeed, ref int lHash) => SyncLicenseState(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method27(int lFeature, string strVersion, int lSeed, ref int lHash) => RefreshLicenseFeatures(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method28(int lFeature, string strVersion, int lSeed, ref int lHash) => LoadLicenseCache(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method29(int lFeature, string strVersion, int lSeed, ref int lHash) => GetLicenseStatus(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method30(int lFeature, string strVersion, int lSeed, ref int lHash) => ConnectLicenseServer(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method31(int lFeature, string strVersion, int lSeed, ref int lHash) => StartLicenseLayer(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method32(int lFeature, string strVersion, int lSeed, ref int lHash) => SaveLicenseState(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method33(int lFeature, string strVersion, int lSeed, ref int lHash) => ReadLicenseData(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// Nothing here enforces an order between calls; each forward runs on its own, and any
        /// sequencing depends on the targets and the caller.
        /// </summary>
        bool zalteNia.INetLicensing.Method34(int lFeature, string strVersion, int lSeed, ref int lHash) => MarkApplicationTerminated(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method35(int lFeature, string strVersion, int lSeed, ref int lHash) => VerifyLicenseServer(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method36(int lFeature, string strVersion, int lSeed, ref int lHash) => WriteLicenseVersion(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// StartHeartbeat and StopHeartbeat are separate targets; this part does not tie them
        /// together.
        /// </summary>
        bool zalteNia.INetLicensing.Method37(int lFeature, string strVersion, int lSeed, ref int lHash) => StartHeartbeat(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method38(int lFeature, string strVersion, int lSeed, ref int lHash) => StopHeartbeat(lFeature, strVersion, lSeed, ref lHash);
        bool zalteNia.INetLicensing.Method39(int lFeature, string strVersion, int lSeed, ref int lHash) => ClearLicenseSession(lFeature, strVersion, lSeed, ref lHash);
        /// <summary>
        /// Ends the list: 39 of the numbers from Method1 to Method40 are implemented here.
        /// </summary>
        bool zalteNia.INetLicensing.Method40(int lFeature, string strVersion, int lSeed, ref int lHash) => CloseLicenseSession(lFeature, strVersion, lSeed, ref lHash);
    }
}
