using System.Collections.Generic;

namespace ELSAVIO.Common.Hardware
{
    /// <summary>
    /// Input ranges and sample rates of the Agilent (E1432) frontends.
    /// </summary>
    public class Agilent
    {
        public static List<float> GetSupportedRanges(string deviceString)
        {
            return new List<float> { 0.005f, 0.01f, 0.02f, 0.05f, 0.1f, 0.2f, 0.5f, 1f, 2f, 5f, 10f };
        }

        /// <summary>
        /// 51.2 kHz and 65.536 kHz clocks, halved down; without resampling not below 200 Hz.
        /// </summary>
        public static List<float> GetSupportedSampleFrequencies(string deviceString, bool resamplingAllowed = true)
        {
            List<float> sampleRates = new List<float>();
            float minSampleFrequency = resamplingAllowed ? 2 : 200;
            Hardware.AddSampleFrequenciesDiv2(ref sampleRates, 51200, minSampleFrequency);
            Hardware.AddSampleFrequenciesDiv2(ref sampleRates, 65536, minSampleFrequency);
            return sampleRates;
        }
    }

    /// <summary>
    /// Input range and sample rates of sound cards.
    /// </summary>
    public class Audio
    {
        public static List<float> GetSupportedRanges(string deviceString)
        {
            return new List<float> { 1f };
        }

        public static List<float> GetSupportedSampleFrequencies(string deviceString)
        {
            List<float> sampleRates = new List<float> { 192000f, 96000f };
            Hardware.AddAcousticSampleFrequencies(ref sampleRates, 48000, 8000);
            return sampleRates;
        }
    }

    /// <summary>
    /// Input ranges and sample rates of the simulated (dummy) acquisition.
    /// </summary>
    public class Dummy
    {
        public static List<float> GetSupportedRanges(string deviceString)
        {
            return new List<float> { 0.1f, 1f, 10f };
        }

        public static List<float> GetSupportedSampleFrequencies(string deviceString)
        {
            List<float> sampleRates = new List<float>();
            Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref sampleRates, 204800, 100);
            return sampleRates;
        }
    }
}
