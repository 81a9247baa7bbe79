/*
 * Dispatch contract for the licensing layer: a disposable object that reports license information
 * and mode and accepts a heartbeat callback. It answers a series of numbered queries that share
 * one signature and hand a hash back by reference. It also has calls to activate and deactivate
 * the alert receiver, flag termination, release the token and tell network licenses from dongles.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
	/// <summary>
	/// A callback with no arguments and no result; the licensing object receives it through the
	/// set-only LicenseLayerHeartbeat property.
	/// </summary>
	public delegate void LicenseLayerHeartbeatDelegate();


	/// <summary>
	/// The interface also extends IDisposable, so whoever owns an instance is expected to call
	/// Dispose on it.
	/// </summary>
	[ComVisible(true)]
	[Guid("397C5D0B-7017-4d2c-ABB5-319608D64D5F"), 
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetLicensing : IDisposable
	{
		string Info { get; }
		/// <summary>
		/// The property is set-only, so callers can install the heartbeat callback but cannot read
		/// it back; a caller that needs the delegate later must keep its own reference.
		/// </summary>
		LicenseLayerHeartbeatDelegate LicenseLayerHeartbeat { set; }
        string Mode { get; }

        /// <summary>
        /// Each numbered method takes a feature number, a version string and a seed, and returns a
        /// bool. Because lHash is passed by ref, the implementation can write a value back into the
        /// caller's variable alongside the return value.
        /// </summary>
        bool Method1(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method2(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method3(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method4(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method5(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method6(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method7(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method8(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method9(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method10(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method11(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method12(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method13(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method14(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method15(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method16(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method17(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method18(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method19(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method20(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method21(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method22(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method23(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method24(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method26(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method27(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method28(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method29(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method30(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method31(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method32(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method33(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method34(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method35(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method36(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method37(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method38(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method39(int lFeature, string strVersion, int lSeed, ref int lHash);
		bool Method40(int lFeature, string strVersion, int lSeed, ref int lHash);

		/// <summary>
		/// The alert receiver is switched by paired activate and deactivate calls, and each call
		/// reports success as a bool.
		/// </summary>
		bool ActivateAlertReceiver();
		bool DeactivateAlertReceiver();
		bool FlagApplicationTerminated();
		bool ReleaseToken();
        /// <summary>
        /// IsNetLicense and IsDongle are separate queries rather than one enum, so nothing in the
        /// contract keeps them from returning the same value.
        /// </summary>
        bool IsNetLicense();
        bool IsDongle();
    }
}
