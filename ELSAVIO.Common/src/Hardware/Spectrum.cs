namespace ELSAVIO.Common.Hardware
{
    #region using

    using ELSAVIO.Common.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// Main informative + methods regarding Spectrum hardware
    /// </summary>
    public class Spectrum
    {
        #region enum

        /// <summary>
        /// Known model codes off all Spectrum hardware the application supports
        /// </summary>
        public enum SpectrumModelCode
        {
            /// <summary>
            /// Values are the board model codes. GenerateModuleName reads the fourth hex digit as
            /// the family (3, 4, 9) and the last four as the model number.
            /// </summary>
            Unknown = 0x1000000,
            M2i4022 = 0x34022,
            M2i4711exp = 0x44711,
            M2i4721exp = 0x44721,
            M2i4731exp = 0x44731,
            M2i4741exp = 0x44741,
            M2i4932exp = 0x44932,
            M2p5962x4 = 0x95962,
            M2p5968x4 = 0x95968,
        }

        #endregion

        #region constants

        /// <summary>
        /// GetModelCode searches this table by value, so the names must stay unique. Unknown must
        /// stay here because GetModuleName falls back to it.
        /// </summary>
        public static Dictionary<SpectrumModelCode, string> SpectrumDeviceStrings = new Dictionary<SpectrumModelCode, string>()
        {
            { SpectrumModelCode.Unknown, "Spectrum_Undef" },
            { SpectrumModelCode.M2i4022, "M2i.4022" },
            { SpectrumModelCode.M2i4711exp, "M2i.4711-exp" },
            { SpectrumModelCode.M2i4721exp, "M2i.4721-exp" },
            { SpectrumModelCode.M2i4731exp, "M2i.4731-exp" },
            { SpectrumModelCode.M2i4741exp, "M2i.4741-exp" },
            { SpectrumModelCode.M2i4932exp, "M2i.4932-exp" },
            { SpectrumModelCode.M2p5962x4, "M2p.5962-x4" },
            { SpectrumModelCode.M2p5968x4, "M2p.5968-x4" }
        };
        #endregion

        #region public methods

        /// <summary>
        /// Returns a Spectrum module IEPE range (Vp value) corresponding to the input, if supported,
        /// otherwise 10V is returned.
        /// </summary>
        /// <param name="deviceString">This can be the full device string, will only take the number of the beginning</param>
        /// <returns></returns>
        public static List<float> GetSupportedRanges(string deviceString)
        {
            List<float> supportedRanges;
            // Substring tests, so the order matters. A string with none of these substrings gets
            // the single 10 V range.
            if (deviceString.Contains("4711-exp") || deviceString.Contains("4721-exp") || deviceString.Contains("4731-exp") || deviceString.Contains("4741-exp"))
            {
                // 4M2C expansion module:
                supportedRanges = new List<float> { 0.05f, 0.1f, 0.25f, 0.5f, 1f, 2f, 5f, 10f };
            }
            else if (deviceString.Contains("4932-exp") || deviceString.Contains("4022") || deviceString.Contains("5962-x4") || deviceString.Contains("5968-x4"))
            {
                // 8xM2p Card (newer):
                supportedRanges = new List<float> { 0.2f, 0.5f, 1, 2, 5, 10 };
            }
            else
            {
                // default, older Spectrum module: e.g. 5 x M2i.4931
                supportedRanges = new List<float> { 10 };
            }

            return supportedRanges;
        }

        /// <summary>
        /// Generates a string with name for a Spectrum board from it's ModelCode
        /// Originally, this was hexNumber.ToString(), but for newer hardware, the ModelCode itself is not enough. Replaces .ToString() 
        /// </summary>
        /// <param name="lModuleId">The ModelCode of the board in integer format</param>
        /// <returns>A generated name in the style "M2i.xxxx[-exp] or the name of an already known device"</returns>
        public static string GetModuleName(int lModuleId)
        {
            // The cast to the enum always succeeds for any int, so the dictionary lookup is the
            // only check that the code is known.
            if (SpectrumDeviceStrings.ContainsKey((SpectrumModelCode)lModuleId))
            {
                return SpectrumDeviceStrings[(SpectrumModelCode)lModuleId];
            }
            else
            {
                // For an unknown code, the user sees the name built from the hex digits, while the
                // caller receives the Unknown name.
                Logger.ErrorWithMessageBox("Unknown Spectrum device detected: " + GenerateModuleName(lModuleId) + ".", "Spectrum hardware detection");
                return SpectrumDeviceStrings[SpectrumModelCode.Unknown];
            }
        }

        /// <summary>
        /// Returns the known Spectrum ModelCode that matches the board name
        /// </summary>
        /// <param name="deviceString">The Spectrum boardname without card number, e.g. M2i.4932-exp</param>
        /// <returns>The corresponding ModelCode</returns>
        public static SpectrumModelCode GetModelCode(string deviceString)
        {
            // Strips the simulated suffix so a simulated board resolves to the same code as the
            // real one.
            if (deviceString.EndsWith(Hardware.strSimulatedAppendix))
            {
                deviceString = deviceString.Replace(Hardware.strSimulatedAppendix, "");
            }

            // When no name matches, FirstOrDefault yields a default pair, so the key returned is
            // the enum value 0. That is not Unknown, because Unknown is not 0.
            return SpectrumDeviceStrings.FirstOrDefault(x => x.Value == deviceString).Key;
        }

        /// <summary>
        /// Returns supported Sample Frequencies in Hz for a given hardware
        /// </summary>
        /// <param name="deviceString">The actual device from the configuration string</param>
        /// <returns>List of floats with Sample Frequencies</returns>
        public static List<float> GetSupportedSampleFrequencies(string deviceString)
        {
            List<float> result = new List<float>();

            // The checks run in this order and stop at the first match, so a string containing
            // several model numbers takes the first match.
            if (deviceString.Contains("4711-exp")) //4M2C - expansion module
            {
                // nothing to do
            }
            else if (deviceString.Contains("4721-exp")) //4M2C - expansion module
            {
                result.AddRange(new List<float> { 250000, 200000 });
            }
            else if (deviceString.Contains("4731-exp")) //4M2C - expansion modul
            {
                result.AddRange(new List<float> { 500000, 250000, 200000 });
            }
            else if (deviceString.Contains("4741-exp")) //4M2C - expansion module
            {
                result.AddRange(new List<float> { 1329966, 1000000, 500000, 250000, 200000 }); // 1,32,33 MS/s is maximum, other values are integer divider
            }
            else if (deviceString.Contains("4932-exp"))
            {
                result.AddRange(new List<float> { 30000000, 20000000, 10000000, 5000000, 2000000, 1000000, 500000, 250000, 200000 }); // Spectrum M2i and M2p expansion
            }
            else if (deviceString.Contains("4022")) //M2i.4022 - 14Bit simultaneous sampling on 4 channels
            {
                result.AddRange(new List<float> { 20000000, 10000000, 5000000, 2000000, 1000000, 500000, 250000, 200000 });
            }
            else if (deviceString.Contains("5962-x4"))
            {
                result.AddRange(new List<float> { 125000000, 100000000, 75000000, 50000000, 25000000, 20000000, 10000000, 5000000, 2000000, 1329966, 1000000, 500000, 250000, 200000 });
            }
            else if (deviceString.Contains("5968-x4"))
            {
                result.AddRange(new List<float> { 125000000, 100000000, 75000000, 50000000, 25000000, 20000000, 10000000, 5000000, 2000000, 1329966, 1000000, 500000, 250000, 200000 });
            }

            // These rates are added for every board. The integer expressions are evaluated at
            // compile time: 2000000 / 100 = 20000 and 5000000 / 1000 = 5000.
            result.AddRange(new List<float> { 1E+5f, 5E+4f, 2000000 / 100, 1000000 / 100, 5000000 / 1000, 2000000 / 1000, 1000000 / 1000 });

            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Generates a string name for a Spectrum board from it's ModelCode, originally, this was register.ToString(),
        /// but for newer hardware, the ModelCode is not enough.
        /// </summary>
        /// <param name="lModuleId"></param>
        /// <returns></returns>
        private static string GenerateModuleName(int lModuleId)
        {
            // Padded to eight hex digits. Example: 0x44932 becomes "00044932", giving the family
            // digit "4" and the model "4932", so the name is "M2i.4932-exp".
            string name = lModuleId.ToString("X8");
            string letter = name.Substring(3, 1);
            string ending = "";
            string codeName = name.Substring(4, 4);

            switch (letter)
            {
                case "3":
                    letter = "M2i.";
                    break;
                case "4":
                    letter = "M2i.";
                    ending = "-exp";
                    break;
                case "9":
                    letter = "M2p.";
                    ending = "-x4";
                    break;
                // Unknown families keep the M2i prefix but hide the number as "xxxx".
                default:
                    letter = "M2i.";
                    codeName = "xxxx";
                    ending = "";
                    break;
            }
            return letter + codeName + ending;
        }

        /// <summary>
        /// Generates the corresponding Spectrum FrontendConfiguration for a given hardware from Spectrum ModelCode
        /// </summary>
        /// <param name="modelCode">ModelCode in Spectrum style (code)</param>
        /// <returns>a FrontendConfiguration class that can be used to write a .IRNXX file for the card</returns>
        public static FrontendConfiguration.FrontendConfig GenerateFrontendConfiguration(SpectrumModelCode modelCode)
        {
            FrontendConfiguration.FrontendConfig config = new FrontendConfiguration.FrontendConfig();
            config.ModelCode = (int)modelCode;
            switch (modelCode)
            {
                case SpectrumModelCode.Unknown:
                    // Unknown and unlisted codes return null, so callers must check for null.
                    config = null;
                    break;
                case SpectrumModelCode.M2i4022: // old 4 channel BNC, differs from others
                    config.InputChannels = 4;
                    break;
                case SpectrumModelCode.M2i4711exp:
                case SpectrumModelCode.M2i4721exp:
                case SpectrumModelCode.M2i4731exp:
                case SpectrumModelCode.M2i4741exp:
                    config.InputChannels = 16;
                    break;
                case SpectrumModelCode.M2i4932exp:
                    config.InputChannels = 8;
                    break;
                case SpectrumModelCode.M2p5962x4:
                    config.InputChannels = 4;
                    break;
                case SpectrumModelCode.M2p5968x4:
                    config.InputChannels = 8;
                    break;
                default:
                    config = null;
                    break;
            }

            if (config != null)
            {
                // Totals are summed only for a non-null config. SourceChannels and TachoChannels
                // are not set here, so they keep whatever values the FrontendConfig constructor
                // gives them.
                config.TotalChannels = config.InputChannels + config.SourceChannels + config.TachoChannels;
            }

            return config;
        }
        #endregion
    }
}
