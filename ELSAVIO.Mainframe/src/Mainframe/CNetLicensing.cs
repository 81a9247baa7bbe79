/*
 * Wraps an unmanaged licensing layer (CNetUnManagedLicensing) for COM clients. StartLicenseLayer
 * creates that wrapper, starts the license server watch and resolves the server's process id. Most
 * checks pass a tick-count seed to an unmanaged call and compare the token it returns with
 * CNetSecurity.Hash of that seed, the feature number and a version string. StartHeartbeat arms a
 * timer that checks whether the recorded process still exists and calls the registered
 * LicenseLayerHeartbeat delegate when it does not. Feature results and the channel maximum are
 * cached in instance fields across calls, and Dispose stops the timer and releases the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace ELSAVIO.Mainframe
{
	//
	// Call the License System..
	//
	[Guid("C64710DC-9866-415d-9583-F02B34FD209A")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public partial class CNetLicensing : zalteNia.INetLicensing, IDisposable
	{

		internal const string expirationDateTimeKeyword = "The license of the program will expire on ";

		/// <summary>
		/// Unmanaged wrapper, created by StartLicenseLayer; while it is null, most public methods
		/// return false or an empty string without calling anything.
		/// </summary>
		CNetUnManagedLicensing _NetUnManagedLicensing = null;
		/// <summary>
		/// Process id of the license server as decrypted in StartLicenseLayer; -1 means unknown,
		/// and it is reset to -1 by Dispose and when the lookup fails.
		/// </summary>
		private int _Pid = -1;

		private System.Timers.Timer _Heartbeat = null;
		/// <summary>
		/// Timer period in milliseconds; OnCheckHeartbeat switches between this and 60000 depending
		/// on whether a named mutex can be opened.
		/// </summary>
		private double _DefaultHeartbeatInterval = 15000;

		/// <summary>
		/// Called when the heartbeat finds no server process or StartLicenseLayer cannot resolve a
		/// valid pid; it is also copied into the wrapper during StartLicenseLayer, so it must be
		/// set before that call to reach the wrapper.
		/// </summary>
		private zalteNia.LicenseLayerHeartbeatDelegate _LicenseLayerHeartbeat = null;

		public CNetLicensing()
		{
		}

		~CNetLicensing()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// Take yourself off the Finalization queue to prevent finalization code for this object from executing a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The bDisposing branch is empty, so the finalizer and explicit Dispose run the same
		/// cleanup; nulling _Heartbeat makes a tick that has not yet reached its checks in
		/// OnCheckHeartbeat return early.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			// Call Dispose() on other objects owned by this instance. 
			if (bDisposing)
			{

			}
			// Do cleanup of resources not already done by previous call to Dispose(??cleanup). 
			// Ex: call a Dispose function in a third-party lib object.
			try
			{
				if (_Heartbeat != null)
				{
					_Heartbeat.Enabled = false;
					_Heartbeat.Dispose();
					_Heartbeat = null;
				}
				if (_NetUnManagedLicensing != null)
				{
					_NetUnManagedLicensing.Dispose();
					_NetUnManagedLicensing = null;
				}
			}
			catch (System.Exception ex)
			{
				ELSAVIO.Common.Logging.Logger.Error(ex);
				// Only the timer reference is dropped here; if the wrapper's Dispose threw,
				// _NetUnManagedLicensing keeps its reference.
				_Heartbeat = null;
			}
			_Pid = -1;
		}

		/// <summary>
		/// Runs on a timer thread for every tick; the timer is disabled while the check runs and
		/// re-enabled at the end, so with AutoReset on, ticks cannot overlap. An exception skips
		/// the re-enable and leaves the heartbeat stopped.
		/// </summary>
		private void OnCheckHeartbeat()
		{
			try
			{
				// Set to true when a process with _Pid is found, so false here means the server
				// process is missing.
				bool bTerminated = false;
				int lSeed = System.Environment.TickCount;
				int lSession = System.Environment.TickCount;
				bool bExists = false;

				if (_Heartbeat == null) return;
				// Enabled is false after StopHeartbeat or while another tick is still inside this
				// method.
				if (!_Heartbeat.Enabled) return;
				_Heartbeat.Enabled = false;

				if (_NetUnManagedLicensing != null)
				{
					// Linear scan of every running process; a process that exited and whose id was
					// reused by another process still counts as found.
					foreach (Process cProcess in Process.GetProcesses())
					{
						if (cProcess.Id == _Pid)
						{
							bTerminated = true;
							break;
						}
					}
					if (!bTerminated)
					{
						ELSAVIO.Common.Logging.Logger.Error(string.Format("[CheckHeartbeat] License process pid({0}) not found.",_Pid));
					}
					else
					{
						// The checkpoint call's result and the updated session value are not used
						// by this method.
						_NetUnManagedLicensing.VerifyLicenseCheckpoint((int)ELSAVIO.Common.Enums.CLicKeys.GetHeartbeat, "2001", lSeed, ref lSession);
						Mutex lCheckMutex = null;
						bExists = false;
						try
						{
							// bExists is the negation of TryOpenExisting, so it is false when the
							// mutex was opened and true when it does not exist; an exception
							// leaves it false with no mutex.
							bExists = !Mutex.TryOpenExisting("BBC2F837-4262-4f5c-BAE6-3B69051646C9", out lCheckMutex);
						}
						catch (System.Exception ex)
						{
							ELSAVIO.Common.Logging.Logger.Error(ex);
						}
						if (!bExists && lCheckMutex != null)
						{
							// The interval is lengthened to 60000 ms only when the mutex was
							// opened; the handle is disposed right away because only its existence
							// matters.
							_Heartbeat.Interval = 60000.0;
							lCheckMutex.Dispose();
							lCheckMutex = null;
						}
						else
						{
							_Heartbeat.Interval = _DefaultHeartbeatInterval;
						}
					}
				}
				// Also reached when the wrapper is null, since bTerminated then stays false and
				// the delegate is invoked on every tick.
				if (!bTerminated)
				{
					if (_LicenseLayerHeartbeat != null)
					{
						ELSAVIO.Common.Logging.Logger.Error(string.Format("[CheckHeartbeat] License Server is not running."));
						_LicenseLayerHeartbeat();
					}
				}
				_Heartbeat.Enabled = true;
			}
			catch (System.Exception ex)
			{
				ELSAVIO.Common.Logging.Logger.Error(ex);
			}
			return;
		}

		public string Info
		{
			get
			{
				string rtn = "";
				// Returns an empty string until StartLicenseLayer has created the wrapper.
				if (_NetUnManagedLicensing == null) return rtn;
				rtn = _NetUnManagedLicensing.Info;

				return rtn;
			}
		}

		/// <summary>
		/// Write-only; because the value is copied into the wrapper only inside StartLicenseLayer,
		/// a later assignment affects only this class's own calls.
		/// </summary>
		public zalteNia.LicenseLayerHeartbeatDelegate LicenseLayerHeartbeat
		{
			set
			{
				_LicenseLayerHeartbeat = value;
			}
		}

		public string Mode
		{
			get
			{
				string rtn = "";
				// Mode drives IsNetLicense and IsDongle, which both treat an empty string as "no
				// license mode".
				if (_NetUnManagedLicensing == null) return rtn;
				rtn = _NetUnManagedLicensing.Mode;
				return rtn;
			}
		}

		/// <summary>
		/// Prefixes matched with StartsWith by licenseType and IsNetLicense; IsDongle reads index
		/// 1, so the order of entries matters.
		/// </summary>
		private static List<string> _cLicenseModes = new List<string> {
																			"Software License",
																			"Dongle License",
																			"Floating License",
			};

		/// <summary>
		/// Upper-case names whose index plus one is the month number used by both GetMonth
		/// overloads.
		/// </summary>
		private static List<string> months = new List<string> {
			"JANUARY",
			"FEBRUARY",
			"MARCH",
			"APRIL",
			"MAY",
			"JUNE",
			"JULY",
			"AUGUST",
			"SEPTEMBER",
			"OCTOBER",
			"NOVEMBER",
			"DECEMBER",
			};

		/// <summary>
		/// Cached result of CalculateMaxChannels; -1 means not yet computed, and
		/// ReadGlobalLicenseFeatures resets it so the next call recomputes.
		/// </summary>
		int m_lMaxChannelsLicensed = -1;
		/// <summary>
		/// Null until ReadGlobalLicenseFeatures runs; ValidateFeatureLicense reads it, and a
		/// missing key counts as unlicensed.
		/// </summary>
		Dictionary<ELSAVIO.Common.Enums.LicenseFeatures, bool> _cGlobalLicenseFeatures = null;

		/// <summary>
		/// Rebuilds the feature map by querying every LicenseFeatures value through
		/// VerifyFeatureAndWarn, passing 0 from Convert.ToInt32(false) so no message box appears.
		/// It returns true even when the wrapper is null, in which case the old map and channel
		/// cache are kept.
		/// </summary>
		protected bool ReadGlobalLicenseFeatures()
		{
			bool bResult = false;
			bool bLicensed = false;
			int lHash = System.Environment.TickCount;
			int lSeed = System.Environment.TickCount;

			bResult = false;
			if (_NetUnManagedLicensing != null)
			{
				_cGlobalLicenseFeatures = new Dictionary<ELSAVIO.Common.Enums.LicenseFeatures, bool>();
				foreach (ELSAVIO.Common.Enums.LicenseFeatures cFeature in Enum.GetValues(typeof(ELSAVIO.Common.Enums.LicenseFeatures)))
				{
					// Enum.GetValues returns a value once for each member that names it, so this
					// guard stops Add from throwing on members that share a number.
					if (!_cGlobalLicenseFeatures.ContainsKey(cFeature))
					{
						bLicensed = VerifyFeatureAndWarn((int)cFeature,"2001",Convert.ToInt32(false), ref lSeed);
						_cGlobalLicenseFeatures.Add(cFeature, bLicensed);
					}
				}
				m_lMaxChannelsLicensed = -1;
			}
			bResult = true;
			return bResult;
		}

		/// <summary>
		/// Case-insensitive through ToUpper: "march" gives 3, an unknown name gives -1, and a null
		/// argument throws.
		/// </summary>
		public static int GetMonth(string month)
		{
			int rtn = -1;
			if (months.Contains(month.ToUpper())) rtn = months.IndexOf(month.ToUpper()) + 1;
			return rtn;
		}

		public static string GetMonth(int month)
		{
			string rtn = "";
			// Accepts only 1 to 12, so 0 or 13 gives an empty string and 12 gives "DECEMBER".
			if ((month < 1) || (month > 12)) return rtn;
			rtn = months[month - 1];
			return rtn;
		}

		/// <summary>
		/// Returns the first matching prefix, so a mode of "Dongle License 2" gives "Dongle
		/// License" and anything unmatched gives "Unknown"; a null mode throws.
		/// </summary>
		public static string licenseType(string mode)
		{
			string rtn = "Unknown";
			foreach (string m in _cLicenseModes)
			{
				if (mode.StartsWith(m))
				{
					rtn = m;
					break;
				}
			}
			return rtn;
		}

		/// <summary>
		/// lHash is cleared first, so every false result leaves it at 0, and an empty version
		/// string returns false. If VerifyLicenseActivation fails, the feature is checked again
		/// through VerifyFeatureAndWarn and its status is fetched. If it succeeds, the answer comes
		/// from the cached map, which reads false until ReadGlobalLicenseFeatures has run. On
		/// success lHash becomes Hash(lSeed, feature number text, strVersion), the value
		/// IsFeatureValid recomputes.
		/// </summary>
		public bool ValidateFeatureLicense(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			string sHash = "";
			lHash = 0;
			if (_NetUnManagedLicensing == null) return rtn;
			if (strVersion.Length > 0)
			{
				rtn = false;
				if (!_NetUnManagedLicensing.VerifyLicenseActivation(lFeature, strVersion, lSeed, ref lHash))
				{
					bool use_old_method = VerifyFeatureAndWarn(lFeature, strVersion, Convert.ToInt32(false), ref lHash);
					if (use_old_method)
					{
						rtn = true;
						// GetLicenseStatus overwrites lHash through ref, so the hash is rebuilt
						// afterwards.
						GetLicenseStatus(lFeature, strVersion, lSeed, ref lHash);
						sHash = lFeature.ToString();
						lHash = (int)ELSAVIO.Common.CNetSecurity.Hash(lSeed, sHash, strVersion);
					}
				}
				else
				{
					if (_cGlobalLicenseFeatures != null)
						if (_cGlobalLicenseFeatures.ContainsKey((ELSAVIO.Common.Enums.LicenseFeatures)lFeature)) rtn = _cGlobalLicenseFeatures[(ELSAVIO.Common.Enums.LicenseFeatures)lFeature];
				}
			}
			if (rtn)
			{
				sHash = lFeature.ToString();
				lHash = (int)ELSAVIO.Common.CNetSecurity.Hash(lSeed, sHash, strVersion);
			}
			return rtn;
		}

		public bool CheckFeatureState(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return CheckFeatureState(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ActivateFeature(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ActivateFeature(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// lSeed is used only as a flag here: nonzero shows a message box on failure. The feature
		/// passes when the token from VerifyLicenseUser equals the locally computed hash, and lHash
		/// is never written.
		/// </summary>
		public bool VerifyFeatureAndWarn(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			if (_NetUnManagedLicensing == null) return rtn;
			long lPass = 0;
			int lToken = 0;
			int lSeedInput = 0;
			string sHash = "";
			do
			{
				lSeedInput = System.Environment.TickCount;
				_NetUnManagedLicensing.VerifyLicenseUser(lFeature, strVersion, lSeedInput, ref lToken);
				sHash = lFeature.ToString();
				lPass = ELSAVIO.Common.CNetSecurity.Hash(lSeedInput, sHash, strVersion);
			} while (lPass == 0);
			if (lPass == lToken) rtn = true;
			if (!rtn)
			{
				string lDescription = "";
				lDescription = zalteNia.LicenseDefinitions.GetComponentName(lFeature);
				// The warning needs both a non-empty component name and the flag; every caller in
				// this class passes 0 and stays silent.
				if ((lDescription.Length > 0) && (Convert.ToBoolean(lSeed)))
					MessageBox.Show(lDescription + " is not licensed on this Computer!", "License Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return rtn;
		}

		public bool TestFeatureAccess(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return TestFeatureAccess(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ReserveFeatureToken(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ReserveFeatureToken(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool RequestFeatureLicense(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return RequestFeatureLicense(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ReleaseFeatureLicense(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ReleaseFeatureLicense(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ConfirmFeatureLicense(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ConfirmFeatureLicense(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ExtendFeatureLease(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ExtendFeatureLease(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool DeactivateFeature(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return DeactivateFeature(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ResetFeatureState(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ResetFeatureState(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// Returns the channel maximum in lHash, not in the return value, which is true whenever
		/// the wrapper exists; lFeature and strVersion are ignored. The value starts at 16, each
		/// licensed extra feature adds a fixed amount and the demo and streaming bits subtract. For
		/// example, with fdExtraMPEBit and fdExtraLPRBit licensed the result is 16+16+96=128, and
		/// with fdDemoBit as well it is 124.
		/// </summary>
		public bool CalculateMaxChannels(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			int lMax = 0;
			bool bRtn = false;
			lHash = 0;
			if (_NetUnManagedLicensing == null) return bRtn;
			// The cached maximum is reused until ReadGlobalLicenseFeatures resets it to -1.
			if (m_lMaxChannelsLicensed != -1)
			{
				lMax = m_lMaxChannelsLicensed;
				lHash = m_lMaxChannelsLicensed;
			}
			else
			{
				lMax = 16;
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPEBit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 16;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPEBit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE2Bit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 16;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE2Bit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE3Bit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 16;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE3Bit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE4Bit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 16;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE4Bit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE5Bit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 16;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraMPE5Bit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraLPRBit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 96;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraLPRBit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraVCBit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 192;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraVCBit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraLPR2Bit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 384;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraLPR2Bit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraVC2Bit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax += 768;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdExtraVC2Bit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdDemoCountBit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax -= 8;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdDemoCountBit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdDemoBit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax -= 4;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdDemoBit, "2001", lSeed, ref lHash);
				}
				bRtn = VerifyFeatureAndWarn((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdStreamingBit, "2001", Convert.ToInt32(false), ref lHash);
				if (bRtn)
				{
					lMax -= 2;
					GetLicenseStatus((Int16)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdStreamingBit, "2001", lSeed, ref lHash);
				}
				// GetLicenseStatus overwrote lHash during the checks, so it is set to the final
				// maximum here.
				m_lMaxChannelsLicensed = lMax;
				lHash = m_lMaxChannelsLicensed;
			}
			return true;
		}

		public bool QueryChannelCount(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return QueryChannelCount(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool SetChannelLimit(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return SetChannelLimit(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ReadLicenseHash(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ReadLicenseHash(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool EnableAlertReceiver(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return EnableAlertReceiver(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool DisableAlertReceiver(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return DisableAlertReceiver(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// lFeature is ignored and 7 is passed to Method36 in its place; a null or empty version
		/// string returns false without calling the layer.
		/// </summary>
		public bool SetLicenseVersion(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			if (_NetUnManagedLicensing == null) return rtn;
			if (String.IsNullOrEmpty(strVersion)) return rtn;
			_NetUnManagedLicensing.Method36(7, strVersion, lSeed, ref lHash);
			rtn = true;
			return rtn;
		}

		public bool ValidateLicenseSeed(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ValidateLicenseSeed(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool CheckUnmanagedFeature(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return CheckUnmanagedFeature(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// Ignores strVersion and lSeed, using "2001" and its own tick-count seed, and accepts only
		/// when the hash written by ValidateFeatureLicense is nonzero and equal to the one
		/// recomputed here.
		/// </summary>
		public bool IsFeatureValid(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			long lPass = 0;
			int lResult = 0;
			int lSeedIn = 0;
			string sHash = "";
			if (_NetUnManagedLicensing == null) return rtn;
			lSeedIn = System.Environment.TickCount;
			sHash = lFeature.ToString();
			if (ValidateFeatureLicense(lFeature, "2001", lSeedIn, ref lResult))
			{
				lPass = ELSAVIO.Common.CNetSecurity.Hash(lSeedIn, sHash, "2001");
				if (lPass != 0)
					if (lPass == lResult) rtn = true;
			}
			return rtn;
		}

		public bool GrantFeatureAccess(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return GrantFeatureAccess(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool RevokeFeatureAccess(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return RevokeFeatureAccess(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ProbeLicenseLayer(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ProbeLicenseLayer(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool SyncLicenseState(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return SyncLicenseState(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// The device check hashes the fdCMPAlertReceiver number rather than lFeature, so the token
		/// must match that hash. Only on a match is the feature map reloaded, which also clears the
		/// channel cache; an exception is logged and the current rtn is returned.
		/// </summary>
		public bool RefreshLicenseFeatures(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			int lPassIn = 0;
			int lPassOut = 0;
			try
			{
				if (_NetUnManagedLicensing == null) return rtn;
				lPassIn = System.Environment.TickCount;
				_NetUnManagedLicensing.VerifyLicenseDevice(lFeature, strVersion, lPassIn, ref lPassOut);
				long lPass = 0;
				string sPass = "";
				sPass = ((int)zalteNia.LicenseDefinitions.eLICENSEFEATURES.fdCMPAlertReceiver).ToString();
				lPass = ELSAVIO.Common.CNetSecurity.Hash(lPassIn, sPass, strVersion);
				if (lPass != 0)
					if (lPass == lPassOut) rtn = true;
				if (!rtn) return rtn;
				ReadGlobalLicenseFeatures();
			}
			catch (System.Exception ex)
			{
				ELSAVIO.Common.Logging.Logger.Error(ex.Message);
			}
			return rtn;
		}

		public bool LoadLicenseCache(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return LoadLicenseCache(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// Forwards to Method33 and returns its result; lHash receives whatever that call writes,
		/// and the method returns false with no wrapper.
		/// </summary>
		public bool GetLicenseStatus(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			string s = "";
			string requestedLicenseVersion = strVersion;
			int reqestedLicenseFeature = lFeature;

			if (_NetUnManagedLicensing == null) return false;
			s = new String(' ', 260);

			rtn = _NetUnManagedLicensing.Method33(lFeature, strVersion, lSeed, ref lHash);

			return rtn;
		}

		public bool ConnectLicenseServer(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ConnectLicenseServer(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// Returns true at once if the wrapper already exists. Otherwise it starts the server
		/// watch, then tries up to ten times to export an encrypted pid, decrypt it with the same
		/// seed and find that process running. Any failure resets _Pid, calls the heartbeat
		/// delegate and disposes this object, which also stops the heartbeat timer.
		/// </summary>
		public bool StartLicenseLayer(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			string sHash = string.Empty;
			string sUID = string.Empty;
			int lHash1 = 0;
			int lSeed1 = 0;
			string sPid = string.Empty;
			bool bProceed = true;

			string hash = CNetUnManagedLicensing.FilenameHash;

			if (_NetUnManagedLicensing != null)
				return true;

			try
			{
				_NetUnManagedLicensing = new CNetUnManagedLicensing();
				if (_NetUnManagedLicensing == null)
				{
					_NetUnManagedLicensing.Dispose();
					_NetUnManagedLicensing = null;
					bProceed = false;
				}
				_NetUnManagedLicensing.LicenseLayerHeartbeat = this._LicenseLayerHeartbeat;
				if (bProceed)
				{
					if (!_NetUnManagedLicensing.StartLicenseServerWatch(lFeature, strVersion, lSeed, ref lHash))
					{
						_NetUnManagedLicensing.Dispose();
						_NetUnManagedLicensing = null;
						ELSAVIO.Common.Logging.Logger.Error("Method7 failed");
						bProceed = false;
					}
				}
				bool bDone = false;
				if (bProceed)
				{
					// Retrying only helps when the decrypted pid is not yet a running process; an
					// export or decrypt failure ends the loop at once.
					for (int i = 0; i < 10; i++)
					{
						lSeed1 = System.Environment.TickCount;
						if (!_NetUnManagedLicensing.VerifyLicenseExport(lFeature, strVersion, lSeed1, ref lHash1))
						{
							_NetUnManagedLicensing.Dispose();
							_NetUnManagedLicensing = null;
							ELSAVIO.Common.Logging.Logger.Error("Method13 failed");
							bProceed = false;
						}
						if (bProceed)
						{
							_Pid = ELSAVIO.Common.CNetSecurity.DecryptValue(lHash1, lSeed1);
							// DecryptValue must yield a positive id; 0 or a negative value is
							// treated as a failure.
							if (_Pid <= 0)
							{
								ELSAVIO.Common.Logging.Logger.Error("DecryptValue failed");
								bProceed = false;
							}
						}
						if (!bProceed)
						{
							break;
						}
						if (bProceed)
						{
							if (IsValidPid(_Pid))
							{
								bDone = true;
								break;
							}
						}
					}
				}
				if (!bDone)
				{
					ELSAVIO.Common.Logging.Logger.Error(string.Format("PID:{0} not found", _Pid));
					_Pid = -1;
				}
				else
				{
					rtn = true;
				}
			}
			catch (Exception ex)
			{
				ELSAVIO.Common.Logging.Logger.Error(ex);
			}
			// Also reached after an exception, so the delegate fires whenever no usable pid was
			// obtained.
			if (_Pid <= 0)
			{
				ELSAVIO.Common.Logging.Logger.Error(string.Format("PID:{0} is invalid", _Pid));
				if (_LicenseLayerHeartbeat != null) _LicenseLayerHeartbeat();
			}
			if (!rtn) Dispose();
			return rtn;
		}

		/// <summary>
		/// Same process scan as the heartbeat, used to confirm that the decrypted pid belongs to a
		/// running process.
		/// </summary>
		private bool IsValidPid(int Pid)
		{
			bool rtn = false;
			foreach (Process p in Process.GetProcesses())
			{
				if (p.Id == Pid)
				{
					rtn = true;
					break;
				}
			}
			return rtn;
		}

		public bool SaveLicenseState(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return SaveLicenseState(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool ReadLicenseData(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ReadLicenseData(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool MarkApplicationTerminated(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return MarkApplicationTerminated(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool VerifyLicenseServer(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return VerifyLicenseServer(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool WriteLicenseVersion(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return WriteLicenseVersion(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// The Elapsed handler runs OnCheckHeartbeat on a thread-pool thread every interval. The
		/// returned hash always uses "2001" rather than strVersion.
		/// </summary>
		public bool StartHeartbeat(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;

			_Heartbeat = new System.Timers.Timer(_DefaultHeartbeatInterval);
			_Heartbeat.Elapsed += (s, a) => OnCheckHeartbeat();
			_Heartbeat.AutoReset = true;
			_Heartbeat.Enabled = true;

			string hashString = lFeature.ToString();
			lHash = (int)ELSAVIO.Common.CNetSecurity.Hash(lSeed, hashString, "2001");
			rtn = true;

			return rtn;
		}

		/// <summary>
		/// Safe to call repeatedly because a null timer is skipped; it returns true and a hash of
		/// lFeature with "2001" even if disposal threw.
		/// </summary>
		public bool StopHeartbeat(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			bool rtn = false;
			string hashString;

			try
			{
				if (_Heartbeat != null)
				{
					_Heartbeat.Enabled = false;
					_Heartbeat.Dispose();
					_Heartbeat = null;
				}
			}
			catch (System.Exception ex)
			{
				ELSAVIO.Common.Logging.Logger.Error(ex);
				_Heartbeat = null;
			}

			hashString = lFeature.ToString();
			lHash = (int) ELSAVIO.Common.CNetSecurity.Hash(lSeed, hashString, "2001");
			rtn = true;
			
			return rtn;
		}

		public bool ClearLicenseSession(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return ClearLicenseSession(lFeature, strVersion, lSeed, ref lHash);
		}

		public bool CloseLicenseSession(int lFeature, string strVersion, int lSeed, ref int lHash)
		{
			return CloseLicenseSession(lFeature, strVersion, lSeed, ref lHash);
		}

		/// <summary>
		/// Returns true without any unmanaged call unless IsNetLicense is true. Otherwise it runs
		/// Method17 and then VerifyLicenseSeat for MM_NVH_56_RELEASE, each with a fresh tick-count
		/// seed, and succeeds only if both return true; the returned hash is not checked.
		/// </summary>
		public bool ActivateAlertReceiver()
		{
			int hash = 0;
			int seed = 0;
			// this shouldn't happen but let's run use a test program, etc...
			if (!IsNetLicense())
				return true;

			if (_NetUnManagedLicensing == null)
				_NetUnManagedLicensing = new CNetUnManagedLicensing();
			if (_NetUnManagedLicensing == null)
				return false;
			seed = System.Environment.TickCount;

			if (!_NetUnManagedLicensing.Method17(
				(int)ELSAVIO.Common.Enums.LicenseFeatures.MM_NVH_56_RELEASE /* 88 */, "2001", seed, ref hash))
				return false;
			seed = System.Environment.TickCount;

			if (!_NetUnManagedLicensing.VerifyLicenseSeat(
				(int)ELSAVIO.Common.Enums.LicenseFeatures.MM_NVH_56_RELEASE /* 88 */, "2001", seed, ref hash))
				return false;

			return true;
		}

		/// <summary>
		/// Same gate as ActivateAlertReceiver, but it makes a single Method11 call for
		/// MM_NVH_56_RELEASE and returns that call's result.
		/// </summary>
		public bool DeactivateAlertReceiver()
		{
			int hash = 0;
			int seed = 0;

			// this shouldn't happen but let's run use a test program, etc...
			if (!IsNetLicense())
				return true;

			if (_NetUnManagedLicensing == null)
				_NetUnManagedLicensing = new CNetUnManagedLicensing();
			if (_NetUnManagedLicensing == null)
				return false;
			seed = System.Environment.TickCount;

			if (!_NetUnManagedLicensing.Method11(
				(int)ELSAVIO.Common.Enums.LicenseFeatures.MM_NVH_56_RELEASE /* 88 */, "2001", seed, ref hash))
				return false;

			return true;
		}

		/// <summary>
		/// Requires an existing wrapper and returns the VerifyLicenseCluster result for
		/// MM_NVH_56_RELEASE; the hash is ignored.
		/// </summary>
		public bool FlagApplicationTerminated()
		{
			int hash = 0;
			int seed = 0;

			if (_NetUnManagedLicensing == null)
				return false;
			seed = System.Environment.TickCount;
			if (!_NetUnManagedLicensing.VerifyLicenseCluster(
				(int)ELSAVIO.Common.Enums.LicenseFeatures.MM_NVH_56_RELEASE, "2001", seed, ref hash))
				return false;

			return true;
		}

		/// <summary>
		/// Requires an existing wrapper and returns the VerifyLicenseBackup result for
		/// MM_NVH_56_RELEASE; the hash is ignored.
		/// </summary>
		public bool ReleaseToken()
		{
			int hash = 0;
			int seed = 0;
			if (_NetUnManagedLicensing == null)
				return false;
			seed = System.Environment.TickCount;
			if (!_NetUnManagedLicensing.VerifyLicenseBackup(
				(int)ELSAVIO.Common.Enums.LicenseFeatures.MM_NVH_56_RELEASE, "2001", seed, ref hash))
				return false;

			return true;
		}

		// true if this license is tied to the network (nic)...
		public bool IsNetLicense()
		{
			// False for an empty Mode, which includes having no wrapper; otherwise true only when
			// Mode starts with none of the three prefixes, so "Floating License" gives false.
			bool rtn = false;
			string mode = this.Mode;

			if (string.IsNullOrEmpty(mode))
				return rtn;

			rtn = true;
			foreach(string s in _cLicenseModes)
			{
				if (mode.StartsWith(s))
				{ 
					rtn = false; 
					break; 
				}
			}
			
			return rtn;
		}

		public bool IsDongle()
		{
			// An empty Mode gives false; otherwise the result is true unless Mode starts with
			// "Dongle License".
			bool rtn = false;
			string mode = this.Mode;

			if (string.IsNullOrEmpty(mode))
				return rtn;

			rtn = !mode.StartsWith(_cLicenseModes[1]);

			return rtn;
		}
	}
}
