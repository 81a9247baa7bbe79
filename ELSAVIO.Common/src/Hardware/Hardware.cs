using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common.Hardware
{
    public class Hardware
    {
        /// <summary>
        /// IsNIDevice strips this suffix from a module name before the NI board lookup; the field
        /// is public and not readonly, so code that assigns it changes what is stripped from then
        /// on.
        /// </summary>
        public static string strSimulatedAppendix = " (Simulated)"; // for XA30, SpectrumSim, AgilentSim, and VibPilotSim, NIMax can only Detect real hardware, thus all simualted versions are hard coded
        /// <summary>
        /// Acqusition System
        /// </summary>
        [ComVisible(true)]
        [Guid("7b4e1d72-40cf-4d66-a5cc-19085d2a22df")]
        public enum HardwareType
        {
            /// <summary>
            /// Unknown is 0, so it is default(HardwareType) and the result of
            /// GetSelectedHardwareFromRegistry when no name matches; with the enum exposed through
            /// ComVisible, these explicit numbers are the values COM clients see.
            /// </summary>
            Unknown = 0, // fallback only
            Dummy = 1,
            Audio = 2,
            NI = 3,
            Agilent = 4,
            Spectrum = 5,
            VibPilot = 6,
            PostProcessing = 7
        }
        /// <summary>
        /// internal names of the acquisition dlls
        /// </summary>
        public static Dictionary <HardwareType, string> HardwareTypeNames = new Dictionary<HardwareType, string>
        {{HardwareType.Unknown, "unknown"}, {HardwareType.Dummy, "dummy_acq"}, {HardwareType.Audio, "audio_acq"}, { HardwareType.NI, "ni_acq"}, { HardwareType.Agilent, "agilent_acq"}, { HardwareType.Spectrum, "spectrum_acq"}, {HardwareType.VibPilot, "vibpilot_acq"}, {HardwareType.PostProcessing, "postprocessing_acq"}};

        /// <summary>
        /// get the possible range setting values
        /// </summary>
        /// <param name="currentHardware"></param>
        /// <returns></returns>
        public static List<float> GetSupportedRanges(HardwareType currentHardware, string deviceString)
        {
            // Unknown and PostProcessing have no case and fall to default, which yields the single
            // 10 V range, the same list used as the starting value; an empty list can only come
            // from a back end.
            List<float> lstSupportedRanges = new List<float>() { 10.0f };
            switch (currentHardware)
            {
                case HardwareType.Agilent:
                    lstSupportedRanges = Agilent.GetSupportedRanges(deviceString);
                    break;
                case HardwareType.Audio:
                    lstSupportedRanges = Audio.GetSupportedRanges(deviceString);
                    break;
                case HardwareType.Dummy:
                    lstSupportedRanges = Dummy.GetSupportedRanges(deviceString);
                    break;
                case HardwareType.NI:
                    lstSupportedRanges = NI.GetSupportedRanges(deviceString);
                    break;
                case HardwareType.Spectrum:
                    lstSupportedRanges = Spectrum.GetSupportedRanges(deviceString);
                    break;
                case HardwareType.VibPilot:
                    lstSupportedRanges = VibPilot.GetSupportedRanges(deviceString);
                    break;
                default:
                    lstSupportedRanges = new List<float>() { 10.0f };
                    break;
            }
            return lstSupportedRanges;
        }

        /// <summary>
        /// Checks, if it supports DIO
        /// </summary>
        /// <param name="currentHardware"></param>
        /// <returns></returns>
        public bool SupportsDIO(HardwareType currentHardware)
        {
            // Only Dummy and VibPilot report digital I/O; every other type, Unknown and
            // PostProcessing included through default, reports false. Unlike the other helpers
            // this is an instance method, so a Hardware object is needed to call it.
            bool blnSupportDIO = false;
            switch (currentHardware)
            {
                case HardwareType.Agilent:
                    blnSupportDIO = false;
                    break;
                case HardwareType.Audio: 
                    blnSupportDIO = false;
                    break;
                case HardwareType.Dummy:
                    blnSupportDIO = true;
                    break;
                case HardwareType.NI:
                    blnSupportDIO = false;
                    break;
                case HardwareType.Spectrum:
                    blnSupportDIO = false;
                    break;
                case HardwareType.VibPilot:
                    blnSupportDIO = true;
                    break;
                default:
                    blnSupportDIO = false;
                    break;
            }
            return blnSupportDIO;
        }

        /// <summary>
        /// finds the nearest available value for a certain range
        /// </summary>
        /// <param name="listOfValues"></param>
        /// <param name="currentValue"></param>
        /// <param name="direction">0: nearest value; -1: next lower or equal value, 1: next upper or equal value</param>
        /// <returns></returns>
        public static float FindNearestValueInList(List<float> listOfValues, float currentValue, int direction = 0)
        {
            // Sort works in place, so the caller's list is left in ascending order as a side
            // effect; the searches below depend on that order. An empty list makes every branch
            // end in ElementAt with an index that does not exist, which throws.
            listOfValues.Sort();
            switch (direction)
            {
                // return value of next lower or equal value
                case -1:
                    // Scans from the top down; if every entry is above the value it falls back to
                    // the smallest. Example: {1, 2, 5} with 3 returns 2, and with 0.5 returns 1.
                    for (int i = listOfValues.Count - 1; i >= 0; i--)
                    {
                        if (listOfValues.ElementAt(i) <= currentValue)
                        {
                            return listOfValues.ElementAt(i);
                        }
                    }
                    return listOfValues.ElementAt(0);

                // return value of next upper or equal value
                case 1:
                    // Scans upward; if no entry reaches the value it falls back to the largest.
                    // Example: {1, 2, 5} with 3 returns 5, and with 6 also returns 5.
                    for (int i = 0; i < listOfValues.Count; i++)
                    {
                        if (listOfValues.ElementAt(i) >= currentValue)
                        {
                            return listOfValues.ElementAt(i);
                        }
                    }
                    return listOfValues.ElementAt(listOfValues.Count - 1);

                // return nearest value
                default:
                    // first check if the given value is smaller or equal to the lowest possible value
                    if (currentValue <= listOfValues.ElementAt(0))
                    {
                        return listOfValues.ElementAt(0);
                    }
                    // Any direction other than -1 or 1 lands in this branch. The loop stops at the
                    // first entry above the value and compares the distance to it with the
                    // distance to its lower neighbour, a tie going to the lower one. Example: {1,
                    // 2, 5} with 3 gives 3-2=1 against 5-3=2, so 2; with 3.5 both distances are
                    // 1.5, so 2 again.
                    for (int i = 1; i < listOfValues.Count; i++)
                    {
                        // value is contained in List!
                        if (currentValue == listOfValues.ElementAt(i))
                        {
                            return listOfValues.ElementAt(i);
                        }
                        // value is greater than list item i-1, check if i or i-1
                        else if (currentValue < listOfValues.ElementAt(i))
                        {
                            if ((currentValue - listOfValues.ElementAt(i - 1)) <= (listOfValues.ElementAt(i) - currentValue))
                            {
                                return listOfValues.ElementAt(i - 1);
                            }
                            else
                            {
                                return listOfValues.ElementAt(i);
                            }
                        }
                    }
                    // Reached when the value lies above the largest entry, which is then the
                    // nearest.
                    return listOfValues.ElementAt(listOfValues.Count - 1);
            }
        }

        /// <summary>
        /// returns the string of the supported range item from a currentRange setting
        /// </summary>
        /// <param name="currentRange"></param>
        /// <returns></returns>
        internal static string RangeToString(float currentRange)
        {
            // Picks the shortest format that shows the value without loss by testing whether the
            // value, ten times it and a hundred times it are whole. Examples: 0.5 gives "500 mV",
            // 10 gives "10 V", 2.5 gives "2.5 V", 1.25 gives "1.25 V" and 0.125 gives "125 mV".
            // string.Format uses the current culture, so the decimal separator follows it. A zero
            // range formats as " mV" alone, because the # pattern prints nothing for zero.
            string rangeString = string.Empty;
            // for range values below 1 V use mV instead to save characters in combobox drop down
            if (currentRange < 1.0f)
            {
                // mV range, no comma values
                rangeString = string.Format("{0:#} mV", currentRange * 1000.0f);
            }
                //V range
            else
            {
                // no comma value
                if (Math.Ceiling(currentRange) == currentRange)
                {
                    rangeString = string.Format("{0:#} V", currentRange);
                }
                    // 1 comma value (e.g.: 0.1 1 10)
                else if (Math.Ceiling(10 * currentRange) == (10 * currentRange))
                {
                    rangeString = string.Format("{0:0.0} V", currentRange);
                }
                    // 2 comma values (e.g.: 2.5)
                else if (Math.Ceiling(100 * currentRange) == (100 * currentRange))
                {
                    rangeString = string.Format("{0:0.00} V", currentRange);
                }
                    // 3 comma values
                else
                {
                    // Anything finer is rounded to three decimals, so 1.0004 shows as "1.000 V".
                    rangeString = string.Format("{0:0.000} V", currentRange);
                }
            }
            return rangeString;
        }

        /// <summary>
        /// Fill up dictionary for all the supported range items
        /// </summary>
        public static Dictionary<string, float> GenerateRangeItemsFromList(List<float> supportedRanges)
        {
            // Keys are the display strings from RangeToString and values the original floats, so a
            // selected combobox text maps back to its range; insertion follows the list order.
            // Dictionary.Add throws ArgumentException when two ranges format to the same text,
            // such as a repeated entry in the list.
            Dictionary<string, float> RangeItems = new Dictionary<string, float>();
            foreach (var currentRange in supportedRanges)
            {
                // generate string from value
                string rangeString = RangeToString(currentRange);

                // fill up dictionary with new value
                RangeItems.Add(rangeString, currentRange);
            }
            return RangeItems;
        }
        
        public static float GetNearestSampleFrequency(HardwareType currentHardware, float currentSampleRate, string deviceString, bool resamplingAllowed = true)
        {
            // The back end's rates arrive deduplicated and largest first; a rate present by exact
            // float equality is returned unchanged. Otherwise FindNearestValueInList re-sorts this
            // local list ascending and snaps to the closest, ties going to the lower rate: with
            // {48000, 44100, 32000} a request of 46000 is 1900 from 44100 and 2000 from 48000, so
            // 44100 is returned.
            List<float> lstPossibleSampleFrequencies = GetSupportedSampleFrequencies(currentHardware, deviceString, resamplingAllowed);
            if (lstPossibleSampleFrequencies.Count == 0 || lstPossibleSampleFrequencies.Contains(currentSampleRate))
               return currentSampleRate;

            // If the hardware type gives no rates, the list is empty and the caller's rate is kept
            // as it is.
            currentSampleRate = Hardware.FindNearestValueInList(lstPossibleSampleFrequencies, currentSampleRate);
            return currentSampleRate;
        }


        /// <summary>
        /// Checks if the current range is supported everytime, otherwise it selects the nearest available range
        /// </summary>
        /// <param name="currentRange"></param>
        /// <param name="rangeString"></param>
        /// <returns></returns>
        public static bool GetNearestRange(HardwareType currentHardware, float currentRange, string deviceString, ref string rangeString)
        {
            // The bool reports an exact match; either way rangeString receives the display text of
            // the range that applies. The snapped value only changes the local copy of
            // currentRange, so callers get it as text only. Example: ranges {1, 5, 10} and 7 give
            // "5 V" and false, since 7-5=2 is not more than 10-7=3.
            List<float> lstSupportedRanges = GetSupportedRanges(currentHardware, deviceString);
            if (lstSupportedRanges.Contains(currentRange))
            {
                rangeString = RangeToString(currentRange);
                return true;
            }
            else
            {
                currentRange = Hardware.FindNearestValueInList(lstSupportedRanges, currentRange);
                rangeString = RangeToString(currentRange);
                return false;
            }
        }
        /// <summary>
        /// Add the default, acoustic and even sample frequencies to the list, which are lower or equal the max sample rate
        /// </summary>
        /// <param name="sampleFrequencies">Stores sample freqxuencies</param>
        /// <param name="maxSampleFrequency">nyquist frequency / max sample rate</param>
        /// <param name="minSampleFrequency">lower cut off frequency / min sample rate</param>
        public static void AddDefaultAcousticAndEvenSampleFrequencies(ref List<float> sampleFrequencies, float maxSampleFrequency = 48000, float minSampleFrequency = 8000.0f)
        {
            // Passes the same bounds to all three table helpers, overriding their own defaults.
            // The tables share some values, such as 100 and 200, and nothing here removes repeats.
            // With the defaults of 8000 to 48000 the result is 32768, 25600, 16384, 12800 and
            // 8192, then the eight acoustic rates, then 20000 and 10000.
            AddDefaultSampleFrequencies(ref sampleFrequencies, maxSampleFrequency, minSampleFrequency);
            AddAcousticSampleFrequencies(ref sampleFrequencies, maxSampleFrequency, minSampleFrequency);
            AddEvenSampleFrequencies(ref sampleFrequencies, maxSampleFrequency, minSampleFrequency);
        }

        /// <summary>
        /// Add some acoustic sample frequencies to the list, which are lower or equal the max sample rate
        /// </summary>
        /// <param name="sampleFrequencies">Stores sample freqxuencies</param>
        /// <param name="maxSampleFrequency">nyquist frequency / max sample rate</param>
        /// <param name="minSampleFrequency">lower cut off frequency / min sample rate</param>
        public static void AddAcousticSampleFrequencies(ref List<float> sampleFrequencies, float maxSampleFrequency = 48000, float minSampleFrequency = 8000.0f)
        {
            // default sample frequencies
            List<float> lstAcousticSampleFrequencies = new List<float>();
            lstAcousticSampleFrequencies.Add(48000.0f);
            lstAcousticSampleFrequencies.Add(44100.0f);
            lstAcousticSampleFrequencies.Add(32000.0f);
            lstAcousticSampleFrequencies.Add(24000.0f);
            lstAcousticSampleFrequencies.Add(22050.0f);
            lstAcousticSampleFrequencies.Add(16000.0f);
            lstAcousticSampleFrequencies.Add(11025.0f);
            lstAcousticSampleFrequencies.Add(8000.0f);
            // Both bounds are inclusive, so with the defaults every one of these eight rates is
            // added, from 48000 down to 8000 in this order.
            foreach (float samplerate in lstAcousticSampleFrequencies)
                {
                    if (samplerate <= maxSampleFrequency && samplerate >= minSampleFrequency)
                    {
                        sampleFrequencies.Add(samplerate);
                    }
                }
            return;
        }

        /// <summary>
        /// Add some even sample frequencies (1, 2, 5 steps) to the list, which are lower or equal the max sample rate
        /// </summary>
        /// <param name="sampleFrequencies">Stores sample freqxuencies</param>
        /// <param name="maxSampleFrequency">nyquist frequency / max sample rate</param>
        /// <param name="minSampleFrequency">lower cut off frequency / min sample rate</param>
        public static void AddEvenSampleFrequencies(ref List<float> sampleFrequencies, float maxSampleFrequency = 100000, float minSampleFrequency = 100)
        {
            // default sample frequencies
            List<float> lstPowerOf10SampleFrequencies = new List<float>()
                    {10000000.0f, 5000000.0f, 2000000.0f, 1000000.0f, 500000.0f, 200000.0f, 100000.0f, 50000.0f, 20000.0f
                    ,  10000.0f, 5000.0f, 2000.0f, 1000.0f, 500.0f, 200.0f, 100.0f, 50.0f, 20.0f, 10.0f, 5.0f, 2.0f,1.0f};

            // Bounds are inclusive; with the defaults of 100 to 100000 this adds 100000, 50000,
            // 20000, 10000, 5000, 2000, 1000, 500, 200 and 100, largest first.
            foreach (float samplerate in lstPowerOf10SampleFrequencies)
            {
                if (samplerate <= maxSampleFrequency && samplerate >= minSampleFrequency)
                {
                    sampleFrequencies.Add(samplerate);
                }
            }
            return;
        }

        /// <summary>
        /// Add some basic sample frequencies to the list, like 1, 2, 4, 8, ... related to a vibxx
        /// </summary>
        /// <param name="sampleFrequencies">Stores sample freqxuencies</param>
        /// <param name="maxSampleFrequency">nyquist frequency / max sample rate</param>
        /// <param name="minSampleFrequency">lower cut off frequency / min sample rate</param>
        public static void AddDefaultSampleFrequencies(ref List<float> sampleFrequencies, float maxSampleFrequency = 51200*2, float minSampleFrequency = 200)
        {
            // default sample frequencies
            List<float> lstVibXXSampleFrequencies = new List<float>() { 51200.0f * 4, 32768.0f * 4, 51200.0f * 2, 16384.0f * 4, 25600.0f * 2, 16384.0f * 2, 12800.0f * 2, 8192.0f * 2, 6400.0f * 2, 4096.0f * 2, 3200.0f * 2, 2048.0f * 2, 1600.0f * 2, 1024.0f * 2, 800*2, 512.0f * 2, 400.0f*2, 256*2, 200.0f*2, 128.0f*2, 100.0f*2, 64.0f * 2, 50.0f*2, 32.0f*2, 25.0f*2, 16.0f*2, 12.5f*2, 8.0f*2, 4.0f*2, 2.0f * 2, 1.0f * 2, 0.5f * 2 };
            // The table merges two halving series in descending order, one from 204800 down to 25
            // and one from 131072 down to 1, giving 204800, 131072, 102400, 65536, 51200 and so
            // on. With the defaults of 200 to 102400 the first two are skipped and 200 is the last
            // added.
            foreach (float samplerate in lstVibXXSampleFrequencies)
            {
                if (samplerate <= maxSampleFrequency && samplerate >= minSampleFrequency)
                {
                    sampleFrequencies.Add(samplerate);
                }
            }
            return;
        }

        public static void Add80kHzRowSampleFrequencies(ref List<float> sampleFrequencies, float maxSampleFrequency = 51200 *2, float minSampleFrequency = 160)
        {
            // default sample frequencies
            List<float> lstSampleFrequencies = new List<float>() { 81920.0f * 1, 40960.0f * 1, 20480.0f * 1, 10240.0f * 1, 5120.0f * 1, 2560.0f * 1, 1280.0f * 1, 640.0f * 1, 320.0f * 1, 160.0f * 1, 80.0f * 1, 40.0f * 1, 20.0f * 1, 10.0f * 1, 5.0f * 1 };
            // The table halves from 81920 down to 5; with the defaults of 160 to 102400 it adds
            // the ten rates from 81920 to 160.
            foreach (float samplerate in lstSampleFrequencies)
            {
                if (samplerate <= maxSampleFrequency && samplerate >= minSampleFrequency)
                {
                    sampleFrequencies.Add(samplerate);
                }
            }
            return;
        }

        public static void AddSampleFrequenciesDiv2(ref List<float> sampleFrequencies, float maxSampleFrequency, float minSampleFrequency)
        {
            // Bounds given in reverse are put in order first, and the larger one is always added,
            // even when it is not a power-of-two multiple of the smaller.
            if (maxSampleFrequency < minSampleFrequency)
            {
                float tempSampleFrequency = minSampleFrequency;
                minSampleFrequency = maxSampleFrequency;
                maxSampleFrequency = tempSampleFrequency;
            }
            float currSampleFrequency = maxSampleFrequency;
            sampleFrequencies.Add(currSampleFrequency);
            currSampleFrequency /= 2.0f;
            // Halves while the result stays at or above the lower bound: 1000 and 100 give 1000,
            // 500, 250 and 125, stopping at 62.5. The lower bound must be positive, because
            // repeated halving of a float ends at 0, which still passes a bound of zero or less,
            // and the loop would not stop.
            while (currSampleFrequency >= minSampleFrequency)
            {
                sampleFrequencies.Add(currSampleFrequency);
                currSampleFrequency /= 2.0f;
            }
        }

        public static void AddSampleFrequenciesDivider(ref List<float> sampleFrequencies, float maxSampleFrequency, float minSampleFrequency)
        {
            if (maxSampleFrequency < minSampleFrequency)
            {
                float tempSampleFrequency = minSampleFrequency;
                minSampleFrequency = maxSampleFrequency;
                maxSampleFrequency = tempSampleFrequency;
            }
            float currSampleFrequency = maxSampleFrequency;
            int divider = 2;
            sampleFrequencies.Add(currSampleFrequency);
            currSampleFrequency = (maxSampleFrequency) / divider;
            // Adds maximum/2, /3, /4 and so on while the quotient stays at or above the lower
            // bound: 1000 and 200 give 1000, 500, 333.33, 250 and 200, stopping at 166.67. The
            // quotients are generally not whole numbers. With a positive maximum the lower bound
            // has to be positive for the quotient ever to fall below it.
            while (currSampleFrequency >= minSampleFrequency)
            {
                sampleFrequencies.Add(currSampleFrequency);
                divider++;
                currSampleFrequency = (maxSampleFrequency) / divider;
            }
        }

        /// <summary>
        /// When the third argument is an int, overload resolution prefers this form over the float
        /// lower-bound one, so the value is read as a divider count. Dividers 1 through maxDivider
        /// are used with no bound check: 1000 and 4 give 1000, 500, 333.33 and 250; a count below 1
        /// adds nothing.
        /// </summary>
        public static void AddSampleFrequenciesDivider(ref List<float> sampleFrequencies, float maxSampleFrequency, int maxDivider)
        {
            for (int divider = 1; divider <= maxDivider; divider++)
            {
                sampleFrequencies.Add((maxSampleFrequency) / divider);
            }
        }

        /// <summary>
        /// For every decimation and divider pair the rate is clockrate / (decimation × divider) in
        /// float; the bounds are tested on the rounded rate but the unrounded rate is stored.
        /// Example: clock 1000000, decimation 4, divider 3 gives about 83333.33, tested as 83333
        /// and added. A zero in either list gives an infinite or undefined rate that fails the
        /// bound test and is skipped. Equal rates from different pairs are each added.
        /// </summary>
        public static void AddSampleFrequenciesDecimationAndDivider(ref List<float> sampleFrequencies,  int clockrate, List<int> decimations, List<int> dividers, float maxSampleRate = 1000000, float minSampleRate = 0)
        {            
            foreach (int decimation in decimations)
            {
                foreach (var divider in dividers)
                {
                    float calcuatedSampleRate = clockrate / (float)(decimation * divider);
                    if ((minSampleRate <= Math.Round(calcuatedSampleRate)) && (Math.Round(calcuatedSampleRate) <= maxSampleRate))
                        sampleFrequencies.Add(calcuatedSampleRate);
                } 

            }
            return;
        }

        public static void AddSampleFrequenciesDivider(ref List<float> sampleFrequencies, float maxSampleFrequency, int minDivider, int maxDivider)
        {
            // Like the count form but starting at minDivider. The division runs in float, so a
            // divider of 0 adds an infinite value rather than throwing, and a negative divider
            // adds a negative rate; minDivider above maxDivider adds nothing.
            for (int divider = minDivider; divider <= maxDivider; divider++)
            {
                sampleFrequencies.Add((maxSampleFrequency) / divider);
            }
        }
        /// <summary>
        /// The int is cast straight to VibrationModuleTypeCodes, and C# accepts any int in such a
        /// cast, so an id outside the enum falls to default and gives false; only the three CALDAZA
        /// codes listed return true.
        /// </summary>
        public static bool SupportsAdditionalACCoupling(int lModuleId)
        {
            switch ((VibXXTypes.VibrationModuleTypeCodes)lModuleId)
            {
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA8_100Hz:
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA8_600Hz:
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA24_100Hz:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Same three module codes as the id overload, with the code taken from the module name
        /// through VibPilot.GetModelCodeVibXX.
        /// </summary>
        public static bool SupportsAdditionalACCoupling(string strModuleName)
        {
            switch ((VibXXTypes.VibrationModuleTypeCodes)VibPilot.GetModelCodeVibXX(strModuleName))
            {
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA8_100Hz:
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA8_600Hz:
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA24_100Hz:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Tests the same three module codes as SupportsAdditionalACCoupling, so the two answers
        /// agree for any module name; editing one case list does not carry over to the other.
        /// </summary>
        public static bool Supports200kHzSampleRate(string strModuleName)
        {
            switch ((VibXXTypes.VibrationModuleTypeCodes)VibPilot.GetModelCodeVibXX(strModuleName))
            {
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA8_100Hz:
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA8_600Hz:
                case VibXXTypes.VibrationModuleTypeCodes.CALDAZA24_100Hz:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        public static bool IsNIDevice(string strModuleName)
        {
            // Simulated devices carry strSimulatedAppendix after their name; removing it lets a
            // simulated board match the same entry as the real one. Replace removes every
            // occurrence of the suffix, not only the trailing one, and a null name throws at
            // EndsWith.
            if (strModuleName.EndsWith(strSimulatedAppendix))
                strModuleName = strModuleName.Replace(strSimulatedAppendix, "");
            // The match is against the dictionary's values, not its keys, and is an exact,
            // case-sensitive string comparison.
            return NI._NIBoards.ContainsValue(strModuleName);
        }

        /// <summary>
        /// Gets the supported sample frequencies for the given hardware, sorted descending
        /// </summary>
        /// <param name="currentHardware"></param>
        /// <param name="strInputDevice"></param>
        /// <param name="resamplingAllowed"></param>
        /// <returns></returns>
        public static List<float> GetSupportedSampleFrequencies(HardwareType currentHardware, string strInputDevice, bool resamplingAllowed = true)
        {
            List<float> sampleFrequencies = new List<float>();

            // Unknown and PostProcessing have no case, so they return an empty list, which
            // GetNearestSampleFrequency takes as keeping the requested rate. Agilent is always
            // asked with resampling enabled, whatever resamplingAllowed says.
            switch (currentHardware)
            {
                case HardwareType.Dummy:
                    sampleFrequencies = Dummy.GetSupportedSampleFrequencies(strInputDevice);
                    break;
                case HardwareType.Audio:
                    sampleFrequencies = Audio.GetSupportedSampleFrequencies(strInputDevice);
                    break;
                case HardwareType.NI:
                    sampleFrequencies = NI.GetSupportedSampleFrequencies(strInputDevice, resamplingAllowed);
                    break;
                case HardwareType.Agilent:
                    sampleFrequencies = Agilent.GetSupportedSampleFrequencies(strInputDevice, true);
                    break;
                case HardwareType.Spectrum:
                    sampleFrequencies = Spectrum.GetSupportedSampleFrequencies(strInputDevice);
                    break;
                case HardwareType.VibPilot:
                    sampleFrequencies = VibPilot.GetSupportedSampleFrequencies(strInputDevice, resamplingAllowed);
                    break;
            }
            // Distinct drops repeated rates by exact float equality, then Sort and Reverse leave
            // the list largest first. Example: {8000, 48000, 8000} becomes {48000, 8000}.
            sampleFrequencies = sampleFrequencies.Distinct().ToList();
            sampleFrequencies.Sort();
            sampleFrequencies.Reverse();

            return sampleFrequencies;
        }

        public static HardwareType GetSelectedHardwareFromRegistry()
        {
            HardwareType selectedAcqSystemOfProject = HardwareType.Unknown;
            string strRegSystemFile = "";

            // The returned name is already lowercase, and in post-processing mode it is the
            // PostProcessing table entry; an empty result means no DLL name could be read, and
            // Unknown is returned.
            strRegSystemFile = Hardware.GetInstalledDllInfoFromRegistry().Trim().ToLower();

            if (strRegSystemFile == string.Empty)
                return selectedAcqSystemOfProject;

            // get dll info from registry => installer sets registry path to selected system dll

            strRegSystemFile = strRegSystemFile.ToLower();
            // The name is compared exactly against the HardwareTypeNames entries in this chain; a
            // name matching none of them leaves Unknown.
            if (strRegSystemFile == Hardware.HardwareTypeNames[HardwareType.Dummy])
                selectedAcqSystemOfProject = HardwareType.Dummy;
            else if (strRegSystemFile == Hardware.HardwareTypeNames[HardwareType.Audio])
                selectedAcqSystemOfProject = HardwareType.Audio;
            else if (strRegSystemFile == Hardware.HardwareTypeNames[HardwareType.NI])
                selectedAcqSystemOfProject = HardwareType.NI;
            else if (strRegSystemFile == Hardware.HardwareTypeNames[HardwareType.Spectrum])
                selectedAcqSystemOfProject = HardwareType.Spectrum;
            else if (strRegSystemFile == Hardware.HardwareTypeNames[HardwareType.VibPilot])
                selectedAcqSystemOfProject = HardwareType.VibPilot;            
            else if (strRegSystemFile == Hardware.HardwareTypeNames[HardwareType.PostProcessing])
                selectedAcqSystemOfProject = HardwareType.PostProcessing;
            return selectedAcqSystemOfProject;
        }


        public static string GetInstalledDllInfoFromRegistry()
        {
            string strFileDll = string.Empty;
            string strFileDllInternalName = string.Empty;
            string strReturn = string.Empty;
            // Post-processing mode is decided by the named event alone and takes precedence over
            // any stored DLL path.
            if (Hardware.IsPostProcessingAcqSelected())
            {
                strFileDllInternalName = Hardware.HardwareTypeNames[HardwareType.PostProcessing];
                strReturn = strFileDllInternalName;
            }
            else
            {
                // The stored path is read through XMLUse.Current. What gets matched is the
                // InternalName from the DLL's version resource, not its file name, so a renamed
                // file still maps to its type; an empty path, an unreadable file or an empty
                // InternalName yields an empty string.
                strFileDll = XMLUse.Current.E1432FileFromRegistry;
                if (strFileDll.Length > 0)
                {
                    strFileDllInternalName = Hardware.GetInternalFileName(strFileDll);
                    strFileDllInternalName = strFileDllInternalName.ToLower().Trim();
                    if (strFileDllInternalName.Length > 0)
                        strReturn = strFileDllInternalName;
                }
            }
            return strReturn;
        }


        public static string GetInstalledDllInfoFromXML()
        {
            string strFileDll = string.Empty;
            // Unlike the registry variant, this uses the configured file's name without extension
            // rather than its version resource.
            strFileDll = Path.GetFileNameWithoutExtension(XMLUse.Current.E1432File);
            // An empty name, or one containing "1432_32" (checked case-sensitively), makes this
            // method overwrite XMLUse.Current.E1432File with Dummy_Acq.dll under
            // RegistryItem.BinariesPath, so calling it can change that shared setting; the
            // returned name is then "dummy_acq".
            if ((strFileDll.Length <= 0) || strFileDll.Contains("1432_32"))
            {
                XMLUse.Current.E1432File = Path.Combine(RegistryItem.BinariesPath, @"Dummy_Acq\Dummy_Acq.dll");
                strFileDll = Path.GetFileNameWithoutExtension(XMLUse.Current.E1432File);
            }
            return strFileDll.ToLower().Trim();
        }

        private static string GetInternalFileName(string strFilename)
        {
            string strReturn = string.Empty;
            FileVersionInfo fvInfo = null;
            if (strFilename.Length > 0)
            {
                // GetVersionInfo throws FileNotFoundException for a missing file; that and any
                // other exception is logged and treated as having no version info, so an empty
                // string is returned.
                try
                {
                    fvInfo = FileVersionInfo.GetVersionInfo(strFilename);
                }
                catch (Exception exc)
                {
                    Logger.Error(exc);
                    fvInfo = null;
                }                
                if (fvInfo != null)
                {
                    strReturn = fvInfo.InternalName;
                }
            }
            return strReturn;
        }

        public static bool IsPostProcessingAcqSelected()
        {
            bool blnIsOpen = false;
            try
            {
                // The event is looked up by a fixed name; if no process has created it,
                // OpenExisting throws, and that or any other failure is swallowed and read as
                // false. WaitOne(0) tests the state without blocking, so the result is true only
                // while the event is signaled. If the event is auto-reset, a successful test also
                // resets it, and a repeat call returns false until it is signaled again.
                using (EventWaitHandle regKeyWritten = EventWaitHandle.OpenExisting("233b6880-6607-459a-b182-08f3b5a1e993"))
                {
                    if (regKeyWritten != null)
                        blnIsOpen = regKeyWritten.WaitOne(0);
                }
            }
            catch (Exception)
            {
            }
            return blnIsOpen;
        }
    }
}
