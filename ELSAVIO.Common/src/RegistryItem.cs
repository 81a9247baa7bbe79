/*
 * Resolves the application's install folders, per-user data folders and well-known file paths, and
 * reads and writes per-user option values in the Windows registry. Install locations, version and
 * build values come from a machine-wide key in the 32-bit registry view; the UserData paths are
 * built on CommonUserPath, and shipped defaults sit under ConfigDefaultPath, which is built on
 * BinariesPath. Several getters have side effects: PathCombine creates missing folders, and the
 * user-default file getters copy a shipped default into the user folder when the user file is
 * missing. Most option getters and setters work under the current user's Settings key, with a
 * fixed subkey fragment appended per feature. No path or value is cached, so each property read
 * goes back to the registry or the file system.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace ELSAVIO.Common
{
    public static class RegistryItem
    {
        /// <summary>
        /// Root of the per-user settings tree, always opened under HKEY_CURRENT_USER; being
        /// internal, other types in the assembly can address it too.
        /// </summary>
        internal const string KeySettings = @"Software\obnero international\SmartOffice\CurrentVersion\Settings";
        /// <summary>
        /// Options child of KeySettings; only SetOptionsToReg writes to it.
        /// </summary>
        private const string KeySettingsOptions = @"Software\obnero international\SmartOffice\CurrentVersion\Settings\Options";
        /// <summary>
        /// Machine-wide key under HKEY_LOCAL_MACHINE holding the install and user-data locations
        /// and the version and build values.
        /// </summary>
        private const string KeySettingsInstallationPaths = @"Software\obnero international\SmartOffice";

        /// <summary>
        /// Each fragment below starts with a backslash so it can be appended straight onto
        /// KeySettings, e.g. KeySettings + KeyEo2D names the Components\Eo2D child of Settings. For
        /// multi-level fragments, CreateSubKey creates every missing level in one call.
        /// </summary>
        private const string KeyVibPilot = @"\VibPilot";
        private const string KeyAcquisition = @"\Acquisition";
        private const string KeyMDOF = @"\MDOF";
        private const string KeySoundPowerApp = @"\SoundPowerApp";
        private const string KeyAnimation = @"\Animation";
        private const string KeyVXI = @"\VXI";
        private const string KeyNI = @"\NI";
        private const string KeyComputation = @"\Computation";
        private const string KeyProcessingSettings = @"\Processing\Settings";
        private const string KeymmChart = @"\Components\mmChart";
        private const string KeyEo2D = @"\Components\Eo2D";
        private const string KeyShockCapture = @"\ShockCapture\Settings";
        private const string KeyShockResponse = @"\ShockResponse\Settings";
        private const string KeyX3_2M = @"\X3_2M";
        private const string KeyEoWaterfallWiz = @"\Components\EoWaterfallWiz";
        private const string KeyAutoFormat = @"\Components\mmChart\AutoFormat";

		/// <summary>the base path e.g. C:\Development\AnalyzerSoftwareMainframe</summary>
		public static string BasePath
		{
			// RegistryView.Registry32 makes a 64-bit process read the same 32-bit view that a
			// 32-bit process sees, so the value is found whichever way the process runs. The key
			// must exist, because OpenSubKey returns null for a missing key. A missing value, or
			// one not stored as a string, gives null.
			get
			{
                using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
                {
				    return regKey.GetValue("BasePath") as string; // has been checked for existance before installation
                }
            }
		}

        /// <summary>
        /// A non-empty registry value is returned as it is, without checking that the folder
        /// exists. Otherwise a fixed fallback folder on drive C is returned only if it exists, and
        /// null is returned if it does not.
        /// </summary>
        public static string TestingPath
        {
            get
            {
                string testingPath = "";
                using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
                {
                    testingPath = regKey.GetValue("TestingPath") as string; // regKey is set in installer
                }

                // An empty value is handled the same way as a missing one.
                if (string.IsNullOrEmpty(testingPath))
                {
                    testingPath = @"C:\Analyzer Testing";
                    if (System.IO.Directory.Exists(testingPath))
                        return testingPath;
                }
                else
                    return testingPath;
                return null;
            }
        }

        /// <summary>
        /// A non-empty TestingThroughputPath value is returned without checking it. Otherwise the
        /// result is a Throughput files subfolder of TestingPath, or null when TestingPath is null.
        /// </summary>
        public static string TestingThroughputPath
        {
            get
            {
                string testingThroughputPath = "";
                using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
                {
                    testingThroughputPath = regKey.GetValue("TestingThroughputPath") as string; // regKey is set in installer
                }

                if (string.IsNullOrEmpty(testingThroughputPath))
                {
                    if (TestingPath == null)
                        return null;
                    // PathCombine creates the subfolder when it is missing, so the Exists check
                    // that follows holds once creation succeeds. TestingPath is evaluated again
                    // here, with a second registry read.
                    testingThroughputPath = PathCombine(TestingPath, @"Throughput files");
                    if (System.IO.Directory.Exists(testingThroughputPath))
                        return testingThroughputPath;
                }
                else
                    return testingThroughputPath;
                return null;
            }
        }

		/// <summary>
		/// Null when the value is missing or not stored as a string.
		/// </summary>
		public static string CurrentVersion
		{
			get
			{
				using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
				{
					return regKey.GetValue("CurrentVersion") as string;
				}
			}
		}

		/// <summary>
		/// Null when the value is missing or not stored as a string; BuildNumberShort splits this
		/// text.
		/// </summary>
		public static string BuildNumber
		{
			get
			{
				using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
				{
					return regKey.GetValue("BuildNumber") as string;
				}
			}
		}

        /// <summary>
        /// Returns the fourth dot-separated part of BuildNumber, e.g. a value of the form A.B.C.D
        /// gives D. It needs at least four parts: fewer make parts[3] throw
        /// IndexOutOfRangeException, and a null BuildNumber throws NullReferenceException.
        /// </summary>
        public static string BuildNumberShort
        {
            get
            {
                string[] parts = BuildNumber.Split('.');

                return parts[3];
            }
        }

        /// <summary>
        /// The install folders here are built from BasePath with Path.Combine only, so nothing is
        /// created on disk; a null BasePath makes Path.Combine throw ArgumentNullException.
        /// </summary>
        public static string DocumentationPath
        {
            get { return Path.Combine(BasePath, "Documentation"); }
        }
        public static string UtilitiesPath
        {
            get { return Path.Combine(BasePath, "Utilities"); }
        }
        public static string WhatsNewPath
        {
            get { return Path.Combine(DocumentationPath, "Whats new"); }
        }

        public static string IconsPath
        {
            get { return Path.Combine(BasePath, "Icons"); }
        }

		/// <summary>
		/// Root for ConfigDefaultPath, and through it for every shipped default file and folder
		/// below.
		/// </summary>
		public static string BinariesPath
		{
            get
            {
                using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
                {
                    return regKey.GetValue("BinariesPath") as string;
                }
            }
		}

        /// <summary>
        /// True only when the value is stored as the text "1". A missing value, any other text, or
        /// a value of a non-string registry type such as DWORD gives false, because the as string
        /// cast yields null.
        /// </summary>
        public static bool BollardScanVersion
        {
            get
            {
                using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
                {
                    if (regKey.GetValue("BollardScanVersion") as string == "1")
                        return true;
                    return false;
                }
            }
        }

        /// <summary>the base path e.g. C:\Development\AnalyzerSoftwareMainframe\Config Default</summary>
        public static string ConfigDefaultPath
        {
            // Built on BinariesPath rather than BasePath; the ConfigDefaults files here are the
            // sources that the user-default getters copy from.
            get { return Path.Combine(BinariesPath, "ConfigDefaults"); }
        }

        /// <summary>
        /// Root of the UserData paths below; when the value is missing this is null, and the
        /// Path.Combine calls built on it throw ArgumentNullException.
        /// </summary>
        public static string CommonUserPath
        {
            get
            {
                using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(KeySettingsInstallationPaths)) // registry key is Wow6432Node for some reason...
                {
                    return regKey.GetValue("CommonUserPath") as string;
                }
            }
        }
        /// <summary>
        /// Joins the two parts and creates the folder when it is missing. Directory.CreateDirectory
        /// also creates every missing parent, so one read of
        /// UserDataShakerQualificationTemplatesPath can create Projects, Templates and the final
        /// folder. Getters that use this create folders as a side effect, while those using plain
        /// Path.Combine only build the string.
        /// </summary>
        private static string PathCombine(string path, string path2)
        {
            var ret = Path.Combine(path, path2);
            if (!Directory.Exists(ret)) Directory.CreateDirectory(ret); 
            return ret;
        }

        /// <summary>
        /// Creates the Config folder on every read when missing, so the Config file getters built
        /// on it return paths whose folder exists.
        /// </summary>
        public static string UserDataConfigPath
        {
            get { return PathCombine(CommonUserPath, "Config"); }
        }
        /// <summary>
        /// Repeats the same create-if-missing step as PathCombine inline.
        /// </summary>
        public static string UserDataReportingPath
        {
            get { string reportPath = Path.Combine(CommonUserPath, "Reporting"); if (!Directory.Exists(reportPath)) Directory.CreateDirectory(reportPath); return reportPath; }
        }
        /// <summary>
        /// Unlike the Config folder, the MetaData folder is not created here.
        /// </summary>
        public static string UserDataMetaDataPath
        {
            get { return Path.Combine(CommonUserPath, "MetaData"); }
        }
        public static string ConfigSettingsXmlPathFile
        {
            get { return Path.Combine(UserDataConfigPath, "mpNetConfigSettings.xml"); }
        }
        public static string UserScriptsPath
        {
            get { return Path.Combine(CommonUserPath, "User Programs"); }
        }
        public static string UserFormulasPath
        {
            get { string formulaPath = Path.Combine(CommonUserPath, "User Formulas"); if (!Directory.Exists(formulaPath)) Directory.CreateDirectory(formulaPath); return formulaPath; }
        }
        public static string UserAddInsPath
        {
            get { return Path.Combine(BasePath, "Add-Ins"); }
        }
        /// <summary>
        /// One file name is shared by the shipped default and the user copy.
        /// </summary>
        public static string QuickUserProgrammingFileName { get { return "QuickUserProgramming.xml"; } }
        public static string ConfigDefaultsQuickUserProgrammingFile
        {
            get { return Path.Combine(ConfigDefaultPath, QuickUserProgrammingFileName); }
        }
        /// <summary>
        /// Returns the user copy's path in the Config folder. When the user file is missing and the
        /// shipped default exists, the default is copied in first; if neither exists, the path is
        /// still returned and no file is there.
        /// </summary>
        public static string QuickUserProgramming
        {
            get
            {
                string fileName = Path.Combine(UserDataConfigPath, QuickUserProgrammingFileName);
                // The copy is made only when the user file is missing, so a user copy that already
                // exists is never replaced.
                if (!File.Exists(fileName))
                    if (File.Exists(ConfigDefaultsQuickUserProgrammingFile))
                        File.Copy(ConfigDefaultsQuickUserProgrammingFile, fileName);
                return fileName;
            }
        }

        /// <summary>
        /// The Config files from here on sit in the user Config folder, which UserDataConfigPath
        /// creates; the files themselves are neither checked nor created.
        /// </summary>
        public static string UnitTableDatabaseFile
        {
            get { return Path.Combine(UserDataConfigPath, "UnitTable.db.ut"); }
        }
        public static string CalculatedFunctionsFile
        {
            get { return Path.Combine(UserDataConfigPath, "Calculated Functions.txt"); }
        }
        /// <summary>
        /// Menu files are read straight from the shipped ConfigDefaults folder, not from a user
        /// copy.
        /// </summary>
        public static string MainframeMenusFile
        {
            get { return Path.Combine(ConfigDefaultPath, "mpNetMainframeMenus.xml"); }
        }
        public static string ViewerMenusFile
        {
            get { return Path.Combine(ConfigDefaultPath, "mpNetViewerMenus.xml"); }
        }
        public static string RecentProjectFilesXmlFile
        {
            get { return Path.Combine(UserDataConfigPath, "mpNetMainframeRecentFiles.xml"); }
        }
        public static string RecentSetupFilesXmlFile
        {
            get { return Path.Combine(UserDataConfigPath, "mpNetMainframeRecentSetupFiles.xml"); }
        }
        public static string RecentLayoutFilesXmlFile
        {
            get { return Path.Combine(UserDataConfigPath, "mpNetMainframeRecentLayoutFiles.xml"); }
        }

        /// <summary>
        /// The Log folder is not created here.
        /// </summary>
        public static string UserDataLogPath
        {
            get { return Path.Combine(CommonUserPath, "Log"); }
        }
        /// <summary>
        /// The name is today's local date in yyyyMMdd form followed by _mpAnalyzer.log. Taking Date
        /// drops the time of day, so the name changes only when the date does and a new file name
        /// starts each day.
        /// </summary>
        public static string MainLogFile
        {
            get { return Path.Combine(UserDataLogPath, DateTime.Now.Date.ToString("yyyyMMdd") + "_" + "mpAnalyzer.log"); }
        }
        /// <summary>
        /// Subtracts 24 hours before taking the date, which always lands on the previous calendar
        /// day, because local DateTime arithmetic works on ticks and ignores daylight-saving
        /// shifts.
        /// </summary>
        public static string YesterdaysMainLogFile
        {
            get { return Path.Combine(UserDataLogPath, string.Format("{0}_mpAnalyzer.log", DateTime.Now.Subtract(TimeSpan.FromHours(24)).Date.ToString("yyyyMMdd"))); }
        }
        /// <summary>
        /// Uses the same daily date stamp as MainLogFile, with its own suffix.
        /// </summary>
        public static string RegisterAllLogFile
        {
            get { return Path.Combine(UserDataLogPath, string.Format("{0}_mpNetRegisterAll.log", DateTime.Now.Date.ToString("yyyyMMdd"))); }
        }

        /// <summary>
        /// Name of the shipped default inside each ConfigDefaults Formats subfolder; the user copy
        /// uses UserDataFormatUserDefaultFileName instead.
        /// </summary>
        private static string FormatDefaultFileName { get { return "default.sof5"; } }
        private static string UserDataFormatUserDefaultFileName { get { return "userdefault.sof5"; } }
        /// <summary>
        /// Every format folder below is created on read through PathCombine, and each subfolder
        /// getter reads this property first, so Formats exists before its children.
        /// </summary>
        public static string UserDataFormatPath
        {
            get { return PathCombine(CommonUserPath, "Formats"); }
        }
        public static string UserDataBrowserFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "Browser"); }
        }
        public static string UserData2DFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "2D"); }
        }
        public static string UserData3DFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "3D"); }
        }
        public static string UserDataAnimationFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "Animation"); }
        }
        public static string UserDataMultichartFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "Multichart"); }
        }

        public static string LatestBrowserFormatFile
        {
            get { return Path.Combine(UserDataBrowserFormatPath, "latest.sof5"); }
        }
        /// <summary>
        /// Target paths for the user-default copies; reading them creates the per-kind folder, so
        /// File.Copy in the UserDefaults getters has a folder to write into.
        /// </summary>
        private static string UserData2DFormatDefaultFileName
        {
            get { return Path.Combine(UserData2DFormatPath, UserDataFormatUserDefaultFileName); }
        }
        private static string UserData3DFormatDefaultFileName
        {
            get { return Path.Combine(UserData3DFormatPath, UserDataFormatUserDefaultFileName); }
        }
        private static string UserDataAnimationFormatDefaultFileName
        {
            get { return Path.Combine(UserDataAnimationFormatPath, UserDataFormatUserDefaultFileName); }
        }
        private static string UserDataMultichartFormatDefaultFileName
        {
            get { return Path.Combine(UserDataMultichartFormatPath, UserDataFormatUserDefaultFileName); }
        }
        /// <summary>
        /// Shipped format defaults, with one subfolder per chart kind, each holding default.sof5.
        /// </summary>
        private static string ConfigDefaultsFormatsPath
        {
            get { return Path.Combine(ConfigDefaultPath, "Formats"); }
        }
        public static string ConfigDefaultsBrowserFormatsFile
        {
            get { return Path.Combine(ConfigDefaultsFormatsPath, "Browser", "default.sof5"); }
        }
        private static string ConfigDefaults2DFormatsFile
        {
            get { return Path.Combine(ConfigDefaultsFormatsPath, "2D", FormatDefaultFileName); }
        }
        private static string ConfigDefaults3DFormatsFile
        {
            get { return Path.Combine(ConfigDefaultsFormatsPath, "3D", FormatDefaultFileName); }
        }
        private static string ConfigDefaultsAnimationFormatsFile
        {
            get { return Path.Combine(ConfigDefaultsFormatsPath, "Animation", FormatDefaultFileName); }
        }
        private static string ConfigDefaultsMultichartFormatsFile
        {
            get { return Path.Combine(ConfigDefaultsFormatsPath, "Multichart", FormatDefaultFileName); }
        }
        /// <summary>
        /// Holds several XML config files; the folder is created on read, but the files are not.
        /// </summary>
        public static string UserDataQuickReportingFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "QuickReporting"); }
        }
        public static string UserDataQuickReportingFormatsFile
        {
            get { return Path.Combine(UserDataQuickReportingFormatPath, "mpQuickReportConfig.xml"); }
        }
        public static string UserDataBalancingFormatsFile
        {
            get { return Path.Combine(UserDataQuickReportingFormatPath, "mpBalancingConfig.xml"); }
        }
        public static string UserDataImpedanceTubeFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "ImpedanceTube"); }
        }
        public static string UserDataSoundpowerFormatPath
        {
            get { return PathCombine(UserDataFormatPath, "Soundpower"); }
        }
        public static string UserDataImpedanceTubeFormatsFile
        {
            get { return Path.Combine(UserDataImpedanceTubeFormatPath, "mpImpedanceTubeConfig.xml"); }
        }
        /// <summary>
        /// This folder sits under the project templates folder, not under Formats, even though it
        /// is grouped with the format paths.
        /// </summary>
        public static string UserDataShakerQualificationTemplatesPath
        {
            get { return PathCombine(UserDataProjectTemplatesPath, "Shaker Qualification"); }
        }
        public static string UserDataSoundpowerFormatsFile
        {
            get { return Path.Combine(UserDataSoundpowerFormatPath, "mpSoundpowerIso374xConfig.sof5"); }
        }
        public static string UserDataSoundpowerCalibrationFile
        {
            get { return Path.Combine(UserDataSoundpowerFormatPath, "mpSoundpowerIso374xCalibration.xml"); }
        }
        public static string UserDataAddInnTimeAndSpectrumFormatsFile
        {
            get { return Path.Combine(UserDataQuickReportingFormatPath, "mpTimeAndSpectrumConfig.xml"); }
        }

        /// <summary>
        /// If the user's userdefault.sof5 is missing and the shipped default exists, the default is
        /// copied in; when both are missing, the returned path names no file. The 2D, 3D, Animation
        /// and Multichart getters below repeat these steps, with their folders created by the
        /// private path getters.
        /// </summary>
        public static string UserDefaultsBrowserFormatsFile
        {
            get
            {
                string fileName = Path.Combine(UserDataBrowserFormatPath, "userdefault.sof5");
                if (!File.Exists(fileName))
                    if (File.Exists(ConfigDefaultsBrowserFormatsFile))
                        File.Copy(ConfigDefaultsBrowserFormatsFile, fileName);
                return fileName;
            }
        }
        public static string UserDefaults2DFormatsFile
        {
            get
            {
                string fileName = UserData2DFormatDefaultFileName;
                if (!File.Exists(fileName))
                    if (File.Exists(ConfigDefaults2DFormatsFile))
                        File.Copy(ConfigDefaults2DFormatsFile, fileName);
                return fileName;
            }
        }
        public static string UserDefaults3DFormatsFile
        {
            get
            {
                string fileName = UserData3DFormatDefaultFileName;
                if (!File.Exists(fileName))
                    if (File.Exists(ConfigDefaults3DFormatsFile))
                        File.Copy(ConfigDefaults3DFormatsFile, fileName);
                return fileName;
            }
        }
        public static string UserDefaultsAnimationFormatsFile
        {
            get
            {
                string fileName = UserDataAnimationFormatDefaultFileName;
                if (!File.Exists(fileName))
                    if (File.Exists(ConfigDefaultsAnimationFormatsFile))
                        File.Copy(ConfigDefaultsAnimationFormatsFile, fileName);
                return fileName;
            }
        }
        public static string UserDefaultsMultichartFormatsFile
        {
            get
            {
                string fileName = UserDataMultichartFormatDefaultFileName;
                if (!File.Exists(fileName))
                    if (File.Exists(ConfigDefaultsMultichartFormatsFile))
                        File.Copy(ConfigDefaultsMultichartFormatsFile, fileName);
                return fileName;
            }
        }

        /// <summary>
        /// As a static auto-property it holds one value shared by the whole process, and it starts
        /// as true.
        /// </summary>
        public static bool MainframeAnalyzer { get; set; } = true;

        /// <summary>
        /// Reads from the current user's Settings key. It returns an empty string when the key is
        /// missing, but null when the key exists and the value is missing or not a string, so
        /// callers must handle both results.
        /// </summary>
        public static string RegisteredOwner
        {
            get
            {
                RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

                if (regKey == null) return string.Empty;
                RegistryKey settings = regKey.OpenSubKey(KeySettings);

                if (settings == null) return string.Empty;
                return settings.GetValue("RegisteredOwner") as string;
            }
        }

        /// <summary>
        /// Uses the same lookup and the same empty-versus-null results as RegisteredOwner, for a
        /// different value name.
        /// </summary>
        public static string RegisteredOrganization
        {
            get
            {
                RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

                if (regKey == null) return string.Empty;
                RegistryKey settings = regKey.OpenSubKey(KeySettings);

                if (settings == null) return string.Empty;
                return settings.GetValue("RegisteredOrganization") as string;
            }
        }

        /// <summary>
        /// CreateSubKey creates the key when it is missing, so a key is always returned, and a
        /// missing AppliedDPI value falls back to 0. The value is turned into text and then parsed,
        /// so a DWORD and a numeric string both work, while text that is not an integer throws
        /// FormatException.
        /// </summary>
        public static int AppliedDPI
        {
            get
            {
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop\WindowMetrics"); // no check needed here saving error checking in following value gets

                return Convert.ToInt32(regKey.GetValue("AppliedDPI", 0).ToString());
            }
        }

        /// <summary>
        /// The Setups folder is not created here; the copy in UserDefaultsSetupFile needs this
        /// folder to exist already.
        /// </summary>
        public static string UserDataSetupPath
        {
            get { return Path.Combine(CommonUserPath, "Setups"); }
        }
        public static string LatestSetupFile
        {
            get { return Path.Combine(UserDataSetupPath, "latest.sos5"); }
        }
        public static string ConfigDefaultsSetupFile
        {
            get { return Path.Combine(ConfigDefaultPath, "Setups", "default.sos5"); }
        }
        /// <summary>
        /// Copies the shipped default setup into the user Setups folder when the user file is
        /// missing and the default exists; in every case it returns the user path.
        /// </summary>
        public static string UserDefaultsSetupFile
        {
            get
            {
                string fileName = Path.Combine(UserDataSetupPath, "userdefault.sos5");
                if (!File.Exists(fileName))
                    if (File.Exists(ConfigDefaultsSetupFile))
                        File.Copy(ConfigDefaultsSetupFile, fileName);
                return fileName;
            }
        }

        /// <summary>
        /// The Layouts folder is not created here.
        /// </summary>
        public static string UserDataLayoutPath
        {
            get { return Path.Combine(CommonUserPath, "Layouts"); }
        }
        public static string LatestLayoutFile
        {
            get { return Path.Combine(UserDataLayoutPath, "latest.sol5"); }
        }
        /// <summary>
        /// Kept in the Config folder rather than in Layouts.
        /// </summary>
        public static string ApplicationLayoutFile
        { get { return Path.Combine(UserDataConfigPath, "applicationlayout.xml"); } }
        public static string ConfigDefaultsLayoutsPath
        {
            get { return Path.Combine(ConfigDefaultPath, "Layouts"); }
        }
        public static string ConfigDefaultsLayoutsFile
        {
            get { return Path.Combine(ConfigDefaultsLayoutsPath, "default.sol5"); }
        }
        public static string ConfigDefaultsCurrentLayoutsFile
        {
            get { return Path.Combine(ConfigDefaultsLayoutsPath, "currentLayout.sol5"); }
        }
        /// <summary>
        /// Only a bare file name with no folder; ConfigDefaultsSavedLayoutsFile joins it to the
        /// shipped Layouts folder.
        /// </summary>
        public static string ConfigDefaultsUniqueLayoutsFilename
        {
            get { return "this_is_the_current_layout.sol5"; }
        }
        public static string ConfigDefaultsSavedLayoutsFile
        {
            get { return Path.Combine(ConfigDefaultsLayoutsPath, ConfigDefaultsUniqueLayoutsFilename); }
        }
        public static string ConfigDefaultsNewLayoutsFile
        {
            get { return Path.Combine(ConfigDefaultsLayoutsPath, "New.sol5"); }
        }
        /// <summary>
        /// Unlike the other user-default getters, the copy here does not first check that the
        /// shipped default exists, so File.Copy throws FileNotFoundException when that default is
        /// missing. The Layouts folder must also exist already.
        /// </summary>
        public static string UserDefaultsLayoutsFile
        {
            get
            {
                string fileName = Path.Combine(UserDataLayoutPath, "userdefault.sol5");
                if (!File.Exists(fileName))
                    File.Copy(ConfigDefaultsLayoutsFile, fileName);
                return fileName;
            }
        }

        /// <summary>
        /// Not created here, but reading UserDataProjectTemplatesPath or UserDataProjectFileFormats
        /// creates it as a parent.
        /// </summary>
        public static string UserDataProjectsPath
        {
            get { return Path.Combine(CommonUserPath, "Projects"); }
        }
        public static string UserDataProjectsExamplesPath
        {
            get { return Path.Combine(UserDataProjectsPath, "Examples"); }
        }
        public static string UserDataProjectTemplatesPath
        {
            get { return PathCombine(UserDataProjectsPath, "Templates"); }
        }
        public static string UserDataProjectFileFormats
        {
            get { return PathCombine(UserDataProjectsPath, "File formats"); }
        }

        public static string ReferenceDatabaseFile
        {
            get { return Path.Combine(UserDataConfigPath, "References.db.ref"); }
        }
        /// <summary>
        /// Read from the shipped ConfigDefaults folder, not from user data.
        /// </summary>
        public static string MultiLanguageDatabase
        {
            get { return Path.Combine(ConfigDefaultPath, "caldazaMultiLanguage.db"); }
        }

        /// <summary>
        /// CreateSubKey opens the Options key for writing and creates it and any missing parents
        /// first. SetValue with a string argument stores a string value and replaces any existing
        /// value of the same name.
        /// </summary>
        public static void SetOptionsToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettingsOptions);
            regKey.SetValue(name, value);
        }

        /// <summary>
        /// Writes directly under Settings, with the same create-then-write steps as
        /// SetOptionsToReg.
        /// </summary>
        public static void SetSettingsToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings);
            regKey.SetValue(name, value);
        }
        /// <summary>
        /// Path.Combine joins KeySettings and node with a backslash, so node Layouts names the
        /// Layouts child of Settings. The node key is opened writable; when it is missing, it is
        /// created and then opened again. The method does nothing when the current-user base key
        /// cannot be opened.
        /// </summary>
        public static void SetSettingsToReg(string node, string name, string value)
        {
            var nodePath = Path.Combine(KeySettings, node);
            RegistryKey regBaseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);
            if (regBaseKey == null)
                return;
            RegistryKey regHolderKey = regBaseKey.OpenSubKey(nodePath, true);
            if (regHolderKey == null)
            {
                CreateNode(nodePath);
                // Opened again because CreateNode does not return the key it creates.
                regHolderKey = regBaseKey.OpenSubKey(nodePath, true);
            }
            regHolderKey.SetValue(name, value);
        }

        /// <summary>
        /// Splits on Path.PathSeparator and creates each piece as a subkey of the HKEY_CURRENT_USER
        /// root. A path without that character stays one piece, and CreateSubKey creates every
        /// missing level of it, e.g. the full Settings path plus node in one call.
        /// </summary>
        private static void CreateNode(string nodes)
        {
            string[] nodeParts = nodes.Split(Path.PathSeparator);
            RegistryKey regBaseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);
            foreach (string part in nodeParts)
                regBaseKey.CreateSubKey(part);
        }

        /// <summary>
        /// A missing value also gives an empty string, and a value of a non-string type such as a
        /// DWORD comes back as its ToString text, so 1 becomes "1".
        /// </summary>
        public static string GetSettingsFromReg(string key)
        {
            // An empty string comes back when the current user's Settings key is missing.
            RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

            RegistryKey settings = regKey.OpenSubKey(KeySettings);

            if (settings == null) return string.Empty;
            object data = settings.GetValue(key);
            return ((data == null) ? string.Empty : data.ToString());
        }

        /// <summary>
        /// Reads from a child key of Settings. Unlike the one-argument overload, a missing value or
        /// one not stored as a string gives null, while a missing key gives an empty string.
        /// </summary>
        public static string GetSettingsFromReg(string node, string key)
        {
            RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Default);

            if (regKey == null) return string.Empty;
            RegistryKey settings = regKey.OpenSubKey(KeySettings + @"\\" + node);

            if (settings == null) return string.Empty;
            return settings.GetValue(key) as string;
        }

        /// <summary>
        /// Every feature setter below follows one pattern: CreateSubKey opens or creates
        /// KeySettings plus the feature's fragment, and the value is then stored as a string under
        /// name.
        /// </summary>
        public static void SetVibPilotToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyVibPilot);
            regKey.SetValue(name, value);
        }
        public static void SetX3_2MToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyX3_2M);
            regKey.SetValue(name, value);
        }
        public static void SetAcquisitionToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyAcquisition);
            regKey.SetValue(name, value);
        }
        public static void SetShockResponseToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyShockResponse);
            regKey.SetValue(name, value);
        }
        public static void SetMDOFToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyMDOF);
            regKey.SetValue(name, value);
        }
        public static void SetSoundPowerAppToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeySoundPowerApp);
            regKey.SetValue(name, value);
        }
        /// <summary>
        /// Adds one more level under Acquisition, e.g. key Ch1 writes into the Acquisition\Ch1
        /// child of Settings; a key that contains backslashes adds further levels.
        /// </summary>
        public static void SetAcquisitionToKey(string key, string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyAcquisition + '\\' + key);
            regKey.SetValue(name, value);
        }
        public static void SetVXIToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyVXI);
            regKey.SetValue(name, value);
        }
        public static void SetComputationToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyComputation);
            regKey.SetValue(name, value);
        }
        public static void SetProcessingSettingsToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyProcessingSettings);
            regKey.SetValue(name, value);
        }
        public static void SetmmChartToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeymmChart);
            regKey.SetValue(name, value);
        }
        public static void SetNIToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyNI);
            regKey.SetValue(name, value);
        }
        /// <summary>
        /// Reads an int: the Eo2D key is opened or created, a missing value falls back to "0" and
        /// is parsed, so a missing value gives 0 and text that is not an integer throws
        /// FormatException.
        /// </summary>
        public static int GetEo2DToReg(string name)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyEo2D);
            return Convert.ToInt32(regKey.GetValue(name, "0").ToString());
        }
        /// <summary>
        /// Stores the string form; GetEo2DToReg reads it back through Convert.ToInt32, so only
        /// integer text can be read back without a FormatException.
        /// </summary>
        public static void SetEo2DToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyEo2D);
            regKey.SetValue(name, value);
        }
        public static void SetShockCaptureToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyShockCapture);
            regKey.SetValue(name, value);
        }
        public static void SetEoWaterfallWizToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyEoWaterfallWiz);
            regKey.SetValue(name, value);
        }
        public static void SetAnimationToReg(string name, string value)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyAnimation);
            regKey.SetValue(name, value);
        }

        /// <summary>
        /// Reads the value named funcName plus _X, so funcName Spectrum reads Spectrum_X; a missing
        /// value gives Real. CreateSubKey creates the AutoFormat key when needed, so even a read
        /// can leave an empty key behind.
        /// </summary>
        public static string GetAutoFormatX(string funcName)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyAutoFormat);
            return regKey.GetValue(funcName + "_X", "Real").ToString();
        }
        /// <summary>
        /// The Y setting uses funcName itself as the value name, so the X and Y settings for one
        /// function sit side by side in the same key; the default is also Real.
        /// </summary>
        public static string GetAutoFormatY(string funcName)
        {
            RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeySettings + KeyAutoFormat);
            return regKey.GetValue(funcName, "Real").ToString();
        }
    }
}
