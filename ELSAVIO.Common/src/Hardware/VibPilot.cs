/*
 * Maps a family of measurement devices between numeric model codes and device-name strings, and
 * derives per-model input ranges, sample frequencies and frontend channel layouts. Device names
 * become model codes by reverse lookup in VibXXDeviceStrings, and both GetSupportedRanges and
 * GetSupportedSampleFrequencies switch on that code. Module ids go the other way, from number to
 * name. GenerateFrontendConfiguration takes a model code directly and returns null for codes it
 * has no layout for.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ELSAVIO.Common.Hardware
{
	public class VibPilot
	{
        /// <summary>
        /// Codes fall in three blocks by high byte (0x01, 0x02, 0x03), and members are offsets
        /// within a block. No member equals 0, the default value of the enum.
        /// </summary>
        public enum VibXXModelCode
        {
            Unknown = 0x01000000 /* 16.777.216d */,
            VP4 = Unknown+4 /* 16.777.220d */,
            VP8 = Unknown+8 /* 16.777.224d */,
            Base = 0x02000000 /* 33.554.432d */,
            CTGen = Base + 139792 /* 33.694.224d */,
            AI810 = Base + 2064 /* 33.556.496d */,
            AI820 = Base + 2080 /* 33.556.512d */,
            BR810 = Base + 133136 /* 33.687.568d */,
            T2S210 = Base + 74256 /* 33.628.688d */,
            T4S410 = Base + 82960 /* 33.637.392d */,
            VP4E = 0x03000000 + 4 /* 50.331.652d */,
            VP8E = VP4E + 4 /* 50.331.656d */,
        }

        /// <summary>
        /// Both lookup directions use this table. Each name must stay unique, because the reverse
        /// lookup takes the first entry whose value matches.
        /// </summary>
        public static Dictionary<VibXXModelCode, string> VibXXDeviceStrings = new Dictionary<VibXXModelCode, string>
        {
            { VibXXModelCode.Unknown, "VP_Undef" },
            { VibXXModelCode.VP4, "VibPilot-4-USB" },
            { VibXXModelCode.VP8, "VibPilot-8-USB" },
            { VibXXModelCode.Base, "VibRunner Base" },
            { VibXXModelCode.CTGen, "CTGen (VibMobile)" },
            { VibXXModelCode.AI810, "AI810" },
            { VibXXModelCode.AI820, "AI820" },
            { VibXXModelCode.BR810, "BR810" },
            { VibXXModelCode.T2S210, "T2S210" },
            { VibXXModelCode.T4S410, "T4S410" },
            { VibXXModelCode.VP4E, "VibPilot-4-E" },
            { VibXXModelCode.VP8E, "VibPilot-8-E" }
        };

        /// <summary>
        /// Unmatched names give model code 0 and, like any model not listed, get the single range
        /// 10.
        /// </summary>
        public static List<float> GetSupportedRanges(string deviceString)
        {
            switch (GetModelCodeVibXX(deviceString))
            {
                case VibXXModelCode.AI820:
                    return new List<float> { 0.1f, 0.316f, 1f, 3.16f, 10f, 20f};
                case VibXXModelCode.BR810:
                    return new List<float> { 0.1f, 1f, 10f };
                case VibXXModelCode.VP4E:
                case VibXXModelCode.VP8E:
                    return new List<float> { 1, 10f };
                default:
                    return new List<float> { 10 };
            }
        }

        public static VibXXModelCode GetModelCodeVibXX(string deviceString)
        {
            // A null device string throws here. Replace removes every occurrence of the suffix,
            // not only the trailing one.
            if (deviceString.EndsWith(Hardware.strSimulatedAppendix))
            {
                deviceString = deviceString.Replace(Hardware.strSimulatedAppendix, "");
            }

            // With no match, FirstOrDefault yields a default pair, so the result is 0 rather than
            // Unknown.
            return VibXXDeviceStrings.FirstOrDefault(x => x.Value == deviceString).Key;
        }

        /// <summary>
        /// Example: 33556496 casts to AI810 and returns "AI810"; an id with no entry returns the
        /// Unknown name "VP_Undef".
        /// </summary>
        public static string GetModuleNameVibXX(int lModuleId)
        {
            VibXXModelCode modelcode = (VibXXModelCode)lModuleId;
            if(VibXXDeviceStrings.ContainsKey(modelcode))
            {
                return VibXXDeviceStrings[modelcode];
            }
            return VibXXDeviceStrings[VibXXModelCode.Unknown];
        }


		public static List<float> GetSupportedSampleFrequencies(string deviceString, bool resamplingAllowed = true)
		{
			List<float> sampleRates = new List<float>();

			switch (GetModelCodeVibXX(deviceString))
			{
                // Unknown, VP4, VP8, Base and unmatched names add nothing here and get only the
                // default frequencies added after the switch.
                case VibXXModelCode.Unknown:
                    break;
				case VibXXModelCode.VP4:
                    break;
				case VibXXModelCode.VP8:
                    break;
                // Empty case labels fall through, so T2S210 and T4S410 share the AI810 group's
                // frequencies.
                case VibXXModelCode.T2S210:
                case VibXXModelCode.T4S410:

				case VibXXModelCode.AI810:
				case VibXXModelCode.CTGen:
				case VibXXModelCode.BR810:
                    Hardware.Add80kHzRowSampleFrequencies(ref sampleRates, 102400, 160);
                    // The second 80kHz-row call, with 80 and 5, is made only when resampling is
                    // allowed.
                    if (resamplingAllowed)
                        Hardware.Add80kHzRowSampleFrequencies(ref sampleRates, 80, 5);
                    Hardware.AddAcousticSampleFrequencies(ref sampleRates, 48000, 8000);
                    Hardware.AddEvenSampleFrequencies(ref sampleRates, 100000, 100);

                    break;
                // AI820 falls through to the VP4E/VP8E group, which adds 204800 and 131072 ahead
                // of the same helper calls as the group above.
                case VibXXModelCode.AI820:

				case VibXXModelCode.VP4E:
				case VibXXModelCode.VP8E:
					sampleRates.AddRange( new List<float> { 204800f, 131072f });
                    Hardware.Add80kHzRowSampleFrequencies(ref sampleRates, 102400, 160);
                    if (resamplingAllowed)
                        Hardware.Add80kHzRowSampleFrequencies(ref sampleRates, 80, 5);
                    Hardware.AddAcousticSampleFrequencies(ref sampleRates, 48000, 8000);
                    Hardware.AddEvenSampleFrequencies(ref sampleRates, 100000, 100);
					break;
			}

            // Runs for every model; when resampling is not allowed, the call passes an extra 200.
            if (resamplingAllowed)
            {
                Hardware.AddDefaultSampleFrequencies(ref sampleRates, 102400);
            }
            else
            {
                Hardware.AddDefaultSampleFrequencies(ref sampleRates, 102400, 200); 
            }

			return sampleRates;
		}

		/// <summary>
		/// Returns null for Unknown and for any code without a case, so callers must check the
		/// result. Fields a case does not set keep their initial values. The AC2Coupling argument
		/// is used only for AI820: VP4E and VP8E always get 10000, and VP4 and VP8 get 0.
		/// </summary>
		public static FrontendConfiguration.FrontendConfig GenerateFrontendConfiguration(VibXXModelCode modelCode, int AC2Coupling = 10000)
		{
			FrontendConfiguration.FrontendConfig config = new FrontendConfiguration.FrontendConfig();
            // Set before the switch, so every model that returns a config keeps its code.
            config.ModelCode = (int)modelCode;

			switch (modelCode)
			{
                case VibPilot.VibXXModelCode.Unknown:
                    config = null;
                    break;
				case VibPilot.VibXXModelCode.VP4:
					config.ACCoupling = 340;
					config.AC2Coupling = 0;
					config.InputChannels = 4;
					config.SourceChannels = 2;
					config.TachoChannels = 2;
					config.DigitalInputChannels = 8;
					config.DigitalOutputChannels = 8;
					break;
				case VibPilot.VibXXModelCode.VP8:
					config.ACCoupling = 340;
					config.AC2Coupling = 0;
					config.InputChannels = 8;
					config.SourceChannels = 2;
					config.TachoChannels = 2;
					config.DigitalInputChannels = 8;
					config.DigitalOutputChannels = 8;
					break;

				// Base sets only digital channels, so its TotalChannels comes from the three
				// counts left at their initial values.
				case VibPilot.VibXXModelCode.Base:
                    config.DigitalInputChannels = 8;
                    config.DigitalOutputChannels = 8;
					break;

				case VibPilot.VibXXModelCode.CTGen:
					config.SourceChannels = 2;
					config.TachoChannels = 2;
					config.DigitalInputChannels = 4;
					config.DigitalOutputChannels = 4;
					break; 

				case VibPilot.VibXXModelCode.AI810:
					config.ACCoupling = 340;
					config.InputChannels = 8;
					break;

				case VibPilot.VibXXModelCode.AI820:
					config.ACCoupling = 300;
					config.AC2Coupling = AC2Coupling;
					config.InputChannels = 8;
					break;

				case VibPilot.VibXXModelCode.BR810:
					config.InputChannels = 8;
					break;

                case VibPilot.VibXXModelCode.T2S210:
                    config.SourceChannels = 2;
                    config.TachoChannels = 2;
                    break;

                case VibPilot.VibXXModelCode.T4S410:
                    config.SourceChannels = 4;
                    config.TachoChannels = 4;
                    break;

				case VibPilot.VibXXModelCode.VP4E:
					config.ACCoupling = 230;
					config.AC2Coupling = 10000;
					config.InputChannels = 4;
					config.SourceChannels = 2;
					config.TachoChannels = 2;
					config.DigitalInputChannels = 8;
					config.DigitalOutputChannels = 8;
					break;
				case VibPilot.VibXXModelCode.VP8E:
					config.ACCoupling = 230;
					config.AC2Coupling = 10000;
					config.InputChannels = 8;
					config.SourceChannels = 2;
					config.TachoChannels = 2;
					config.DigitalInputChannels = 8;
					config.DigitalOutputChannels = 8;
					break;
                default:
                    config = null;
                    break;
			}

			// Digital channels are not counted: VP8 gives 8 + 2 + 2 = 12, and VP4E gives 4 + 2 + 2
			// = 8.
			if (config != null)
				config.TotalChannels = config.InputChannels + config.SourceChannels + config.TachoChannels;
			return config;
		}
	}
}
