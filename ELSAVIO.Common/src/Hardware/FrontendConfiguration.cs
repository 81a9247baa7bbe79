using System;
using System.IO;
using System.Linq;
using ELSAVIO.Common.Logging;
using Newtonsoft.Json;

namespace ELSAVIO.Common.Hardware
{
    /// <summary>
    /// The frontend configuration of the connected acquisition cards (model code and channel
    /// counts per card), kept as a JSON array in the user's config folder: the current one and the
    /// latest one found.
    /// </summary>
    public class FrontendConfiguration
    {
        public static string strCurrentFrontendConfigFilePath = Path.Combine(RegistryItem.UserDataConfigPath, "CurrentFrontendConfiguration.json");
        public static string strLatestFrontendConfigFilePath = Path.Combine(RegistryItem.UserDataConfigPath, "LatestFrontendConfiguration.json");

        /// <summary>
        /// One card; counts not set stay 0.
        /// </summary>
        public class FrontendConfig
        {
            public int ModelCode { get; set; }
            public int ACCoupling { get; set; }
            public int AC2Coupling { get; set; }
            public int InputChannels { get; set; }
            public int SourceChannels { get; set; }
            public int TachoChannels { get; set; }
            public int DigitalInputChannels { get; set; }
            public int DigitalOutputChannels { get; set; }
            public int TotalChannels { get; set; }
        }

        /// <summary>
        /// Reads the cards of a configuration file; a missing or unreadable file gives none.
        /// </summary>
        public static FrontendConfig[] ReadFrontendArrayFromFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                    return JsonConvert.DeserializeObject<FrontendConfig[]>(File.ReadAllText(filePath)) ?? new FrontendConfig[0];
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return new FrontendConfig[0];
        }

        /// <summary>
        /// The hardware the cards belong to, from the first card's model code.
        /// </summary>
        public static Hardware.HardwareType GetHardwareType(FrontendConfig[] frontends)
        {
            var first = frontends?.FirstOrDefault(f => f != null);
            if (first == null)
                return Hardware.HardwareType.Unknown;
            if (Spectrum.SpectrumDeviceStrings.ContainsKey((Spectrum.SpectrumModelCode)first.ModelCode))
                return Hardware.HardwareType.Spectrum;
            if (VibPilot.VibXXDeviceStrings.ContainsKey((VibPilot.VibXXModelCode)first.ModelCode))
                return Hardware.HardwareType.VibPilot;
            return Hardware.HardwareType.Unknown;
        }
    }
}
