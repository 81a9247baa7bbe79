/*
 * Decides which setup toolbar items a COM client may show and which of them are currently active,
 * using feature licenses and the current setup. The constructor reads every license flag once
 * through the manager's licensing object and caches it in fields. GetAllLicensedSetupToolbarItems
 * lists items from those cached flags. GetFeaturesStatus combines some of the flags with live
 * setup properties, advanced-feature selections and channel counts from the private counting
 * helpers, then rewrites an XML file in the analyzer temp folder with the resulting name/status
 * pairs. The static helpers classify hardware module codes, map NI module names to codes and look
 * up tab captions in the acquisition config XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using zalteNia;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Hardware;

namespace lorbeVio
{
    /// <summary>
    /// The AutoDual class interface and the fixed Guid define the COM identity that callers bind
    /// to, so changing the Guid or the public member layout changes what registered clients see.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("8f173d11-10c5-42de-b791-90f0c9cf4eea")]
    [ComVisible(true)]

    public class CNetSetupTabsToolbar : zalteNia.INetSetupTabsToolbar
    {

        #region --- Properties ---

        /// <summary>
        /// Supplies licensing, the default setup and hardware info. When it is null, the license
        /// flags stay false and every query below returns an empty dictionary or a zero count.
        /// </summary>
        zalteNia.INetManager _manager = null;

        /// <summary>
        /// Cached license flags, all false until InitLicensingSettings sets them once in the
        /// constructor. They are never re-read, so a license change after construction is not
        /// reflected in them; GetFeaturesStatus asks the manager for the Post-Processing license at
        /// call time instead.
        /// </summary>
        bool _acousticLicensed = false;
        bool _soundPowerLicensed = false;
        bool _srsLicensed = false;
        bool _shockCaptureLicensed = false;
        bool _normalModeTuningLicensed = false;
        bool _steppedSineLicensed = false;
        bool _rotateLicensed = false;
        bool _sinRedLicensed = false;
        bool _impactLicensed = false;
        bool _throughputLicensed = false;
        bool _postProcessingLicensed = false;
        bool _soundQualityLicensed = false;
        bool _soundLicensed = false;
        bool _gpsLicensed = false;
        bool _canbusLicensed = false;
        bool _agilentLicensed = false;
        bool _spectrumInstrLicensed = false;
        bool _teacLicensed = false;
        bool _niLicensed = false;
        bool _audioLicensed = false;
        bool _vibPilotLicensed = false;

        /// <summary>
        /// Holds a feature map only when a caller assigns it; GetFeaturesStatus builds its own
        /// dictionary and does not store into this field.
        /// </summary>
        Dictionary<string, bool> _actualFeaturesStatus = null;

        public Dictionary<string, bool> ActualFeaturesStatus { get { return _actualFeaturesStatus; } set { _actualFeaturesStatus = value; } }

        #endregion --- Properties ---

        #region --- Constructor ---

        /// <summary>
        /// Stores the manager and loads the license flags at once. The boolean result of
        /// InitLicensingSettings is dropped, so a failed load shows up only as all-false flags and
        /// a log entry.
        /// </summary>
        public CNetSetupTabsToolbar(zalteNia.INetManager manager)
        {

            _manager = manager;
            InitLicensingSettings();
        }

        /// <summary>
        /// Queries each feature license by numeric id through INetLicensing and stores the result
        /// in the matching field. Returns false without touching any flag when the manager or its
        /// Licenses object is null. If a query throws, it logs the error and returns false; flags
        /// assigned before the failing call keep their values and the rest stay false.
        /// </summary>
        private bool InitLicensingSettings()
        {

            bool success = false;

            if (_manager == null) return success;

            zalteNia.INetLicensing licensing = _manager.Licenses;
            if (licensing == null) return success;

            try
            {

                // The same start tick count is passed to every query, and the out tick is
                // overwritten by each call.
                int dwTick1 = Environment.TickCount;
                int dwTick2 = Environment.TickCount;

                _postProcessingLicensed = licensing.GetFeatureValue(8, "2001", dwTick1, out dwTick2);

                _steppedSineLicensed = licensing.GetFeatureValue(51, "2001", dwTick1, out dwTick2);
                _normalModeTuningLicensed = licensing.GetFeatureValue(51, "2001", dwTick1, out dwTick2);
                _shockCaptureLicensed = licensing.GetFeatureValue(62, "2001", dwTick1, out dwTick2);
                _srsLicensed = licensing.GetFeatureValue(30, "2001", dwTick1, out dwTick2);
                _sinRedLicensed = licensing.GetFeatureValue(58, "2001", dwTick1, out dwTick2);
                _rotateLicensed = licensing.GetFeatureValue(46, "2001", dwTick1, out dwTick2);
                _throughputLicensed = licensing.GetFeatureValue(27, "2001", dwTick1, out dwTick2);
                _acousticLicensed = licensing.GetFeatureValue(32, "2001", dwTick1, out dwTick2);
                _impactLicensed = licensing.GetFeatureValue(25, "2001", dwTick1, out dwTick2);
                _soundQualityLicensed = licensing.GetFeatureValue(64, "2001", dwTick1, out dwTick2);
                _soundLicensed = licensing.GetFeatureValue(67, "2001", dwTick1, out dwTick2);
                _soundPowerLicensed = licensing.GetFeatureValue(66, "2001", dwTick1, out dwTick2);

                _gpsLicensed = licensing.GetFeatureValue(82, "2001", dwTick1, out dwTick2);
                _canbusLicensed = licensing.GetFeatureValue(83, "2001", dwTick1, out dwTick2);

                _agilentLicensed = licensing.GetFeatureValue(23, "2001", dwTick1, out dwTick2);
                _spectrumInstrLicensed = licensing.GetFeatureValue(39, "2001", dwTick1, out dwTick2);
                _teacLicensed = licensing.GetFeatureValue(40, "2001", dwTick1, out dwTick2);
                _niLicensed = licensing.GetFeatureValue(59, "2001", dwTick1, out dwTick2);
                _audioLicensed = licensing.GetFeatureValue(60, "2001", dwTick1, out dwTick2);

                _vibPilotLicensed = licensing.GetFeatureValue(65, "2001", dwTick1, out dwTick2);

                success = true;
            }

            catch (Exception ex)
            {
                // This log entry is the only trace of a failed license load, since the constructor
                // ignores the return value.
                Logger.Error(ex, 101, "InitLicensingSettings");
            }

            return success;
        }
        #endregion --- Constructor ---

        #region --- Methods ---
        /// <summary>
        /// Returns a new list holding one page name. The order of entries is the page display
        /// order, so any added page must be inserted where it should appear.
        /// </summary>
        public List<string> GetSetupToolbarTabs()
        {

            // Note: a defined order is required for the page display order
            List<string> availablePages = new List<string>() { "Standard" };

            return availablePages;
        }

        #endregion --- Methods ---

        /// <summary>
        /// Builds a name-to-active map for every setup toolbar item, evaluated against the given
        /// setup or, when setup is null, against the manager's DefaultSetup. Each key is added once
        /// with Add, so adding an existing name a second time would throw ArgumentException. The
        /// channel and source counting helpers always read DefaultSetup and live hardware, not the
        /// setup argument. Returns an empty dictionary when the manager is null; otherwise the
        /// finished map is also written to the temp XML file.
        /// </summary>
        public Dictionary<string, bool> GetFeaturesStatus(zalteNia.INetSetup setup = null)
        {
            Dictionary<string, bool> featuresStatus = new Dictionary<string, bool>();

            // Ensure that only licensed features are shown

            bool unlicensedRotate = false;
            // The unlicensed* flags hold each feature's Activated setup property, but that
            // property is read only when the feature is licensed. An unlicensed feature therefore
            // counts as not activated in every rule below.
            bool unlicensedSinRed = false;
            bool unlicensedPostProcessing = false;

            if (_manager == null) return featuresStatus;

            zalteNia.INetSetup iSetup = _manager.DefaultSetup;
            if (setup != null) iSetup = setup;

            // Sine Reduction and Rotate activation feed the Sources, Rotate and Sine Reduction
            // rules further down, so they are read before any entry is built.
            if (_sinRedLicensed == true)
            {
                unlicensedSinRed = Convert.ToBoolean(iSetup.SinRed.Property("Activated").Value);
            }
            if (_rotateLicensed == true)
            {
                unlicensedRotate = Convert.ToBoolean(iSetup.Rpm.Property("Activated").Value);
            }

            // Config: always visible
            featuresStatus.Add("Config", true);

            // Post-Processing: Switch the button enabled state
            bool active = false;
            // Asks the manager for the license at call time instead of using
            // _postProcessingLicensed. The item is active only when licensed, activated and
            // Location is 0. Example: activated with Location 1 gives false, yet
            // unlicensedPostProcessing stays true and still blocks Sources below.
            if (_manager.IsLicensed(8))
            {
                unlicensedPostProcessing = Convert.ToBoolean(iSetup.PostProcessing.Property("Activated").Value);
                if (unlicensedPostProcessing == true)
                {
                    if (Convert.ToInt32(iSetup.PostProcessing.Property("Location").Value) == 0)
                    {
                        active = true;
                    }
                }
            }
            featuresStatus.Add("Post-Processing", active);

            // Metadata
            active = AcqConfigSettings.IsAdvancedFeatureSelected("Metadata");
            // Metadata, Inputs, Filtering, Resampling, Sequencing and PostAutomation each depend
            // only on whether the user selected them as advanced features.
            featuresStatus.Add("Metadata", active);

            // Transducers
            featuresStatus.Add("Transducers", true);

            // Inputs
            active = AcqConfigSettings.IsAdvancedFeatureSelected("Inputs");
            featuresStatus.Add("Inputs", active);

            // CAN-Bus is active only when the XML settings report it as both activated and
            // connected; its license flag is not consulted here.
            featuresStatus.Add("CAN-Bus", XMLUse.Current.CANBusActivated && XMLUse.Current.CANBusConnected);
            
            // Tachos
            Dictionary<GlobalTachoMethods.FeatureTypes, bool> features = new Dictionary<GlobalTachoMethods.FeatureTypes, bool> {
            { GlobalTachoMethods.FeatureTypes.ShockCapture, iSetup.ShockCapture.Activated},
            { GlobalTachoMethods.FeatureTypes.SRS, iSetup.SRS.Activated }
                    };
            // The Tachos entry depends only on the advanced-feature selection.
            active = AcqConfigSettings.IsAdvancedFeatureSelected("Tachos");
            featuresStatus.Add("Tachos", active);

            // Strains
            active = false;
            bool impactSelected = false;
            // Impact counts as set only when its Activated property is true and at least one
            // trigger exists. When it is set, Strains, Sources and Temperatures are all reported
            // inactive.
            bool unlicensedImpact = Convert.ToBoolean(iSetup.Impact.Property("Activated").Value) && iSetup.Triggers.Count() > 0;
            if (!unlicensedImpact)
            {
                // The strain count comes from either the post-processing path or the live
                // transducer scan in GetNbStrainChannels; any count above zero enables the item.
                long nbStrains = GetNbStrainChannels();
                if (nbStrains > 0)
                {
                    active = true;
                }
            }
            featuresStatus.Add("Strains", active);

            // Sources
            active = false;
            // Sources needs at least one live source-type frontend and neither Stepped Sine nor
            // Normal Mode Tuning activated. Then either of two rules enables it: post-processing,
            // Rotate and Impact all off; or Sine Reduction on with post-processing and Impact off,
            // which lets Sine Reduction override an active Rotate. Example: 2 source frontends
            // with Rotate and Sine Reduction both activated and the rest off gives true through
            // the second rule.
            if ((GetActiveSourcesCount() > 0) && (!Convert.ToBoolean(iSetup.SteppedSine.Property("Activated").Value)) && (! Convert.ToBoolean(iSetup.SteppedSine.Property("NmtActivated").Value)))
            {
                if ((!unlicensedPostProcessing) && (!unlicensedRotate) && (!unlicensedImpact))
                {
                    active = true;
                }
                if ((unlicensedSinRed) && (!unlicensedPostProcessing) && (!unlicensedImpact))
                {
                    active = true;
                }
            }
            // A candidate that passes the hardware rules is still hidden unless the user selected
            // Sources as an advanced feature; a false candidate is never re-enabled here.
            if (active) active = AcqConfigSettings.IsAdvancedFeatureSelected("Sources");
            featuresStatus.Add("Sources", active);

            // Temperatures
            active = false;
            if (!unlicensedImpact)
            {
                // Only the temperature flag is passed. With post-processing activated the helper
                // returns 0 and Temperatures is off; live, it counts temperature frontends and
                // combined temperature/strain frontends.
                long nbTemp = GetNbInputChannelsByType(false, false, true);
                if (nbTemp > 0)
                {
                    active = true;
                }
            }
            featuresStatus.Add("Temperatures", active);

            // Filtering
            active = AcqConfigSettings.IsAdvancedFeatureSelected("Filtering");
            featuresStatus.Add("Filtering", active);

            // Resampling
            active = AcqConfigSettings.IsAdvancedFeatureSelected("Resampling");
            featuresStatus.Add("Resampling", active);

            // Sequencing
            active = AcqConfigSettings.IsAdvancedFeatureSelected("Sequencing");
            featuresStatus.Add("Sequencing", active);

            // Acoustic
            active = false;
            if (_acousticLicensed)
            {
                // The Octave Processing property is cast to the Octave enum; any value other than
                // zero enables Acoustic when it is licensed.
                Octave octaveProcessing = (Octave)Convert.ToInt32(iSetup.Octave.Property("Processing").Value);
                if (octaveProcessing != 0)
                {
                    active = true;
                }
            }
            featuresStatus.Add("Acoustic", active);

            // Sound Power
            active = false;
            if (_soundPowerLicensed)
            {
                // Sound Power needs the license, Sound activated and SoundPower equal to 2.
                // Example: Sound activated with SoundPower 1 leaves it false.
                if (Convert.ToBoolean(iSetup.Sound.Property("Activated").Value))
                {
                    if (iSetup.Sound.SoundPower == 2) // Fixed value, terrible code but that's the way it is and this is not recoded.
                    {
                        active = true;
                    }
                }
            }
            featuresStatus.Add("Sound Power", active);

            // Rotate
            active = false;
            // Rotate is active only when it is activated without Sine Reduction and neither
            // Throughput nor Post-Processing has Location 1. Example: Rotate on with Throughput
            // Location 0 and Post-Processing Location 2 gives true; Throughput Location 1 gives
            // false.
            if(unlicensedRotate && !unlicensedSinRed)
            {
                if (Convert.ToInt32(iSetup.Throughput.Property("Location").Value) != 1 && !(Convert.ToInt32(iSetup.PostProcessing.Property("Location").Value) == 1))
                {
                    active = true;
                }
            }
            featuresStatus.Add("Rotate", active);

            // Sine Reduction
            active = false;
            // Sine Reduction mirrors its Activated property, which was read only if the feature is
            // licensed.
            if (unlicensedSinRed == true)
            {
                active = true;
            }
            featuresStatus.Add("Sine Reduction", active);

            // Shock Response
            active = false;
            // Shock Response and Shock Capture each need both the cached license flag and their
            // own Activated property.
            if (_srsLicensed)
            {
                if (Convert.ToBoolean(iSetup.SRS.Property("Activated").Value))
                {
                    active = true;
                }
            }
            featuresStatus.Add("Shock Response", active);

            // Shock Capture
            active = false;
            if (_shockCaptureLicensed)
            {
                if (Convert.ToBoolean(iSetup.ShockCapture.Property("Activated").Value))
                {
                    active = true;
                }
            }
            featuresStatus.Add("Shock Capture", active);

            // Normal Mode Tuning
            active = false;
            // Normal Mode Tuning reads the NmtActivated property of the SteppedSine setup object
            // rather than a separate setup object.
            if (_normalModeTuningLicensed)
            {
                if (Convert.ToBoolean(iSetup.SteppedSine.Property("NmtActivated").Value))
                {
                    active = true;
                }
            }
            featuresStatus.Add("Normal Mode Tuning", active);

            // Stepped Sine (only when Normal Mode Tuning is not enabled)
            if (!active)
            {
                // This branch runs only when Normal Mode Tuning is off, and Stepped Sine then
                // follows its license and Activated property. When Normal Mode Tuning is on,
                // Stepped Sine is forced to false, so the two are never both active.
                active = false;
                if (_steppedSineLicensed)
                {
                    if (Convert.ToBoolean(iSetup.SteppedSine.Property("Activated").Value))
                    {
                        active = true;
                    }
                }
            }
            else
            {
                active = false;
            }
            featuresStatus.Add("Stepped Sine", active);

            // Points
            active = false;
            featuresStatus.Add("Points", active);

            // Impact
            active = false;
            if (_impactLicensed)
            {
                if (impactSelected)
                {
                    active = true;
                }
            }
            featuresStatus.Add("Impact", active);

            // Acquisition
            featuresStatus.Add("Acquisition", true);

            // Processing
            featuresStatus.Add("Processing", true);

            // Throughput
            active = false;
            // Throughput needs the cached license flag and its Activated property.
            if (_throughputLicensed)
            {
                if (Convert.ToBoolean(iSetup.Throughput.Property("Activated").Value))
                {
                    active = true;
                }
            }
            featuresStatus.Add("Throughput", active);

            // GPS
            featuresStatus.Add("GPS", XMLUse.Current.GPSActivated && XMLUse.Current.GPSConnected);

            // Save
            featuresStatus.Add("Save", true);

            // PostAutomation
            active = AcqConfigSettings.IsAdvancedFeatureSelected("PostAutomation");
            featuresStatus.Add("PostAutomation", active);

            // take the current setup features and put them in the file so they can be compared later in the Analysis
            WriteSpecificSetupToolbaItemsToXml(featuresStatus);

            // The result of the XML write is ignored; a failed write is only logged, and the
            // computed map is still returned.
            return featuresStatus;

        }

        /// <summary>
        /// Writes the status of the setup toolbar ribbons and tabs to be compared later in Analysis.
        /// </summary>
        /// <param name="items">The current setup with is a tab.Item where the Item is "Strains" and Tab is where the state is 1 or 0 
        /// that determines if it was set.</param>
        /// <returns>true if file written successfully</returns>
        private bool WriteSpecificSetupToolbaItemsToXml(Dictionary<string, bool> items)
        {
            bool bret = false;

            try
            {
                string xmlFromLine;

                // Deletes any earlier file first so an old status set is not left behind;
                // File.Delete does nothing if the file is absent. An empty map returns true and
                // writes no file. Otherwise each entry becomes one SetupToolbarItem element; for
                // example, Strains=true writes Name="Strains" Status="1". Any IO error is logged
                // and false is returned.
                string xmlPath =  Path.Combine( PathExtensions.GetAnalyzerTempPath(), "mpSoaNET-SetupToolbarItems.xml");
                File.Delete(xmlPath);

                if ( items.Count <= 0)
                {
                    return true;
                }
                else // there is some text to write.
                {
                    using (StreamWriter writer = new StreamWriter(xmlPath))
                    {
                        xmlFromLine = "<?xml version=\"1.0\"?>";
                        writer.WriteLine(xmlFromLine);
                        xmlFromLine = "<SetupToolbarItems>";
                        writer.WriteLine(xmlFromLine);

                        // Entries are written in the dictionary's enumeration order, one
                        // self-closing element per line, between the XML declaration and the root
                        // element.
                        foreach (KeyValuePair<string, bool> tab in items)
                        {
                            xmlFromLine = string.Format("<SetupToolbarItem Name=\"{0}\" Status=\"{1}\" />", tab.Key, tab.Value ? "1" : "0");
                            writer.WriteLine(xmlFromLine);
                        }
                        
                        xmlFromLine = "</SetupToolbarItems>";
                        writer.WriteLine(xmlFromLine);

                        writer.Flush();
                        writer.Close();
                    }
                    bret = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 381, "WriteSpecificSetupToolbaItemsToXml");
            }

            return bret;

        }
        
        /// <summary>
        /// Counts strain channels of the DefaultSetup. With post-processing activated it delegates
        /// to GetNbInputChannelsByType, which counts transducers whose InputMode is 136. Live, it
        /// counts transducers that have InputMode 136 or whose Comment names an NI module classed
        /// as strain. Returns 0 when the manager or the default setup is null.
        /// </summary>
        private long GetNbStrainChannels()
        {
            long nbStrain = 0;
            if (_manager == null) return nbStrain;

            zalteNia.INetSetup setup = _manager.DefaultSetup;
            if (setup == null) return nbStrain;

            bool postProcessingEnabled = Convert.ToBoolean(setup.PostProcessing.Property("Activated").Value);
            if (postProcessingEnabled)
            {
                nbStrain = GetNbInputChannelsByType(false, true, false); // straincount
            }

            else // live
            {
                long nbTr = setup.Transducers.Count();
                for (long tr = 0; tr < nbTr; tr++)
                {
                    zalteNia.INetTransducer transducer = setup.Transducers[tr];
                    // The Comment text is mapped to an NI module code. An unknown name maps to
                    // 342, which is not in the strain list, so it adds nothing.
                    if ((int)transducer.InputMode == 136 || IsStrainDevice(GetModuleCodeNI(transducer.Comment)))
                    {
                        nbStrain++;
                    }
                }
            }

            return nbStrain;
        }

        /// <summary>
        /// Gets the NI module name for the given module code.
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns>The module name, or "NI_Undef" if the code is unknown</returns>
        public static string GetModuleNameNI(long moduleId)
        {
            // Performs a direct dictionary lookup. An unknown id raises KeyNotFoundException,
            // which is turned into the fallback name instead of propagating.
            try
            {
                return NI._NIBoards[moduleId];
            }
            catch (KeyNotFoundException) // Exception Unknown Board moduleId
            {
                return "NI_Undef";
            }

        }

        /// <summary>
        /// Gets the NI module definition using its text value.
        /// </summary>
        /// <param name="moduleId">The manufacturer defined module type coded id</param>
        /// <returns>Value in NI._NIBoards if moduleId was found, 342 if not.</returns>
        public static long GetModuleCodeNI(string moduleId)
        {
            // Strips the simulated-device suffix, then scans the board map for the first entry
            // whose name equals the text exactly (case-sensitive) and returns its key; with no
            // match the code stays 342. Replace removes every occurrence of the suffix, not only
            // the trailing one.
            long code = 342;// NI_Undef (None)
            if (moduleId.EndsWith(Hardware.strSimulatedAppendix))
                moduleId = moduleId.Replace(Hardware.strSimulatedAppendix, "");

            foreach (var pair in NI._NIBoards)
            {
                if (pair.Value == moduleId)
                {
                    code = pair.Key;
                    break;
                }
            }

            return code;
        }

        /// <summary>
        /// Counts channels of the kinds whose flags are set, and the flags may be combined. With
        /// post-processing activated, a strain request counts transducers with InputMode 136; a
        /// temperature request then resets the count to 0, and an input request replaces it with
        /// GetMaxFrontendInputs, so later flags override earlier ones. Live, each hardware frontend
        /// can add to several counts. Example: models 1009, 1022 and 1016 with strain and
        /// temperature requested give 1009 and 1022 for strain plus 1022 and 1016 for temperature,
        /// 4 in total.
        /// </summary>
        private long GetNbInputChannelsByType(bool inputChannels, bool strainChannels, bool tempChannels)
        {
            long nbChannels = 0;
            if (_manager == null) return nbChannels;

            zalteNia.INetSetup setup = _manager.DefaultSetup;
            if (setup == null) return nbChannels;

            bool postProcessingEnabled = Convert.ToBoolean(setup.PostProcessing.Property("Activated").Value);
            if (postProcessingEnabled)
            {
                if (strainChannels) // straincount requested
                {
                    long nbTr = setup.Transducers.Count();
                    for (long tr = 0; tr < nbTr; tr++)
                    {
                        zalteNia.INetTransducer transducer = setup.Transducers[tr];
                        if ((int)transducer.InputMode == 136)
                        {
                            nbChannels++;
                        }
                    }
                }
                if (tempChannels) nbChannels = 0; // only hardware can measure temperature
                if (inputChannels) nbChannels = GetMaxFrontendInputs();
            }

            else // live
            {
                foreach (zalteNia.INetFrontend frontend in _manager.Acquisition.HardwareInfo.Frontends)
                {
                    if (strainChannels)
                    {
                        if (IsStrainDevice(Convert.ToInt32(frontend.Property("Model").Value))
                            || IsTempAndStrainDevice(Convert.ToInt32(frontend.Property("Model").Value)))
                            nbChannels++;
                        // A frontend whose Module is BR810 adds one more strain count, on top of
                        // any count from its Model.
                        if (frontend.Module == "BR810")
                            nbChannels++;
                    }
                    if (tempChannels)
                    {
                        if (IsTempDevice(Convert.ToInt32(frontend.Property("Model").Value))
                            || IsTempAndStrainDevice(Convert.ToInt32(frontend.Property("Model").Value)))
                            nbChannels++;
                    }
                    if (inputChannels)
                    {
                        // Input channels are frontends whose model is neither strain-only nor
                        // temperature-only, so a combined model such as 1022 counts as an input
                        // too.
                        if (!IsStrainDevice(Convert.ToInt32(frontend.Property("Model").Value))
                            && !IsTempDevice(Convert.ToInt32(frontend.Property("Model").Value)))
                            nbChannels++;
                    }
                }
            } // Live
            return nbChannels;
        }

        /// <summary>
        /// Returns true if the corresponding module is a Temperature Measurement Device.
        /// </summary>
        /// <param name="moduleId">The Module Id</param>
        /// <returns>true if the module is a temperature module</returns>
        public static bool IsTempDevice(long moduleId)
        {
            // The list is rebuilt on each call and searched linearly; only the four listed codes
            // return true.
            bool isTempDevice = false;

            List<long> arrayTempDevices = new List<long>()
                                        {1016,
                                         1017,
                                         1020,
                                         1061
                                        };

            if (arrayTempDevices.Contains(moduleId))
            {
                isTempDevice = true;
            }

            return isTempDevice;
        }

        /// <summary>
        /// Returns true if the corresponding module is a Strain Measurement Device.
        /// </summary>
        /// <param name="moduleId">The Module Id</param>
        /// <returns>true if the module is a Strain Module</returns>
        public static bool IsStrainDevice(long moduleId)
        {
            // Five codes return true. The combined temperature/strain code 1022 is not among them
            // and is checked separately by IsTempAndStrainDevice.
            bool isStrainDevice = false;

            List<long> arrayStrainDevices = new List<long>()
                                            {1009,
                                            1038,
                                            1039,
                                            1064,
                                            1066
                                            };

            if (arrayStrainDevices.Contains(moduleId))
            {
                isStrainDevice = true;
            }

            return isStrainDevice;
        }

        /// <summary>
        /// Returns true if the corresponding module is a Temperature AND Strain Measurement Device.
        /// </summary>
        /// <param name="moduleId">The Module Id</param>
        /// <returns>true if the module is a Strain AND Temperature Module</returns>
        public static bool IsTempAndStrainDevice(long moduleId)
        {
            // Exactly one code, 1022, is classed as combined. The strain and temperature counters
            // OR this check with the single-kind checks so that such a module counts for both.
            bool isTempAndStrainDevice = false;

            List<long> tempStrainDevices = new List<long>()
                                            {1022
                                            };

            if (tempStrainDevices.Contains(moduleId))
            {
                isTempAndStrainDevice = true;
            }

            return isTempAndStrainDevice;
        }

        /// <summary>
        /// Counts frontends of the DefaultSetup whose Type property is 440. Returns 0 when the
        /// manager, the setup or its frontend collection is null.
        /// </summary>
        private long GetMaxFrontendInputs()
        {
            int maxFrontendInputs = 0;
            if (_manager == null) return maxFrontendInputs;

            zalteNia.INetSetup setup = _manager.DefaultSetup;
            if (setup == null) return maxFrontendInputs;

            zalteNia.INetFrontends existingFrontends = setup.Frontends;
            if (existingFrontends == null) return maxFrontendInputs;

            long nbFrontends = existingFrontends.Count();
            for (long i = 0; i < nbFrontends; i++)
            {
                zalteNia.INetFrontend frontend = existingFrontends[i];
                if (Convert.ToInt32(frontend.Property("Type").Value) == 440)
                {
                    maxFrontendInputs++;
                }
            }

            return maxFrontendInputs;
        }

        /// <summary>
        /// Counts live hardware frontends whose Type property is 441. Unlike GetMaxFrontendInputs,
        /// it reads the acquisition hardware info rather than the setup.
        /// </summary>
        private long GetActiveSourcesCount()
        {
            int nbSources = 0;
            if (_manager == null) return nbSources;

            foreach (zalteNia.INetFrontend frontend in _manager.Acquisition.HardwareInfo.Frontends)
            {
                if (Convert.ToInt32(frontend.Property("Type").Value) == 441)
                {
                    nbSources++;
                }
            }

            return nbSources;
        }

        /// <summary>
        /// Returns a new list on each call, so callers may change it freely. The names are the same
        /// strings GetFeaturesStatus uses as keys, apart from Points, which is not listed.
        /// </summary>
        public static List<string> GetSetupTabIcons()
        {
            List<string> icons = new List<string>()
            {
                "Config",
                "Shock Response",
                "Shock Capture",
                "Stepped Sine",
                "Normal Mode Tuning",
                "Impact",
                "Rotate",
                "Sine Reduction",
                "Post-Processing",
                "Metadata",
                "Transducers",
                "Inputs",
                "CAN-Bus",
                "Tachos",
                "Strains",
                "Temperatures", 
                "Sources",
                "Acquisition",
                "Sequencing",
                "Filtering",
                "Resampling",
                "Processing",
                "Acoustic",
                "Sound Power",
                "Throughput",
                "GPS",
                "Save",
                "PostAutomation",
            };

            return icons;
        }

        /// <summary>
        /// Lists the items this installation may show, in display order: unconditional items
        /// always, plus items whose cached license flag is set. It does not consult the setup, so
        /// an item listed here can still be inactive in GetFeaturesStatus. Points and Impact are
        /// not included.
        /// </summary>
        public List<string> GetAllLicensedSetupToolbarItems()
        {
            List<string> items = new List<string>(){"Config"};

            // Post-Processing
            if (_postProcessingLicensed) items.Add("Post-Processing");

            // Metadata
            items.Add("Metadata");

            // Transducers
            items.Add("Transducers");

            // Inputs
            items.Add("Inputs");

            if (_canbusLicensed) items.Add("CAN-Bus");

            // Tachos
            items.Add("Tachos");

            // Strains
            items.Add("Strains");

            // Sources
            items.Add("Sources");

            // Temperatures
            items.Add("Temperatures");               

            // Acoustic
            if (_acousticLicensed) items.Add("Acoustic");
            
            // Sound Power
            if (_soundPowerLicensed) items.Add("Sound Power");

            // Rotate
            if (_rotateLicensed) items.Add("Rotate");

            // Sine Reduction
            if (_sinRedLicensed) items.Add("Sine Reduction");

            // Shock Response
            if (_srsLicensed) items.Add("Shock Response");

            // Shock Capture
            if (_shockCaptureLicensed) items.Add("Shock Capture");

            // Stepped Sine
            if (_steppedSineLicensed) items.Add("Stepped Sine");

            // Normal Mode Tuning
            if (_normalModeTuningLicensed) items.Add("Normal Mode Tuning");

            // Acquisition
            items.Add("Acquisition");

            // Sequencing
            items.Add("Sequencing");

            // Filtering
            items.Add("Filtering");

            // Resampling
            items.Add("Resampling");

            // Processing
            items.Add("Processing");

            // Throughput
            if (_throughputLicensed) items.Add("Throughput");

            // GPS
            if (_gpsLicensed) items.Add("GPS");

            // Save
            items.Add("Save");

            // PostAutomation
            items.Add("PostAutomation");

            return items;
        }

        /// <summary>
        /// Returns the Caption of the first Tab element in the acquisition config XML whose Id
        /// equals tabItem and which has a Caption attribute. Falls back to tabItem itself when the
        /// file is missing, when no Tab matches, or when loading fails; exceptions are logged, not
        /// thrown. Example: with a Tab whose Id is "Strains" and whose Caption is set, passing
        /// "Strains" returns that Caption.
        /// </summary>
        public static string GetSetupTabItemCaption(string tabItem)
        {
            string caption = tabItem;
            XDocument document = null;
            XAttribute xAttribute = null;

            try
            {

                CNetRegistry registryOperations = new CNetRegistry();
                string fileName = registryOperations.AcquisitionConfigXmlFile;

                if (!File.Exists(fileName)) return caption;

                document = XDocument.Load(fileName);
                if (document == null) return caption;

                // Descendants searches the whole tree, so Tab elements at any depth are
                // considered, and a matching Id without a Caption does not stop the search.
                var data = from iTabItem in document.Descendants("Tab")
                           select iTabItem;
                if (data == null) return caption;

                foreach (var node in data)
                {
                    if (node.Attributes("Id").Any())
                    {
                        xAttribute = node.Attribute("Id");
                        var nodeValue = xAttribute.Value;
                        if (nodeValue == tabItem)
                        {
                            if (node.Attributes("Caption").Any())
                            {
                                xAttribute = node.Attribute("Caption");
                                caption = xAttribute.Value;
                                break;
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                Logger.Error(ex, 764, "GetSetupTabItemCaption");
            }

            return caption;
        }
    }
}
