/*
 * Maps an NI device string to the input ranges and sample rates offered for it, and holds a table
 * from numeric board codes to model names. Both query methods first reduce the device string to
 * its longest digit run with DeviceNumberFromDeviceString, then switch on that exact digit string,
 * and unlisted numbers fall to a default branch. Ranges come from fixed lists. Sample rates
 * combine fixed values with calls to Hardware helpers that append to the same list passed by ref,
 * plus a fallback when nothing was added. Each call builds and returns a new list, so the methods
 * keep no state between calls.
 */
using ELSAVIO.Common.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ELSAVIO.Common.Hardware
{
    /// <summary>
    /// Defines all supported hardware internally
    /// </summary>
    public class NI
    {
        #region public -constatns

        /// <summary>
        /// Public marker for an undefined NI device; the methods here never return it, because
        /// unknown device numbers get default lists instead.
        /// </summary>
        public const string NI_Unknown = "NI_Undef";

        #endregion

        #region public methods

        /// <summary>
        /// Returns the Devicenumber as string from a typical DeviceString as used in the DataAqusitionTab.
        /// e.g. NI-9221 C3 -> string 9221
        /// M2i.4931-exp -> string: 4931
        /// Simulated 4431 -> string: 4431
        /// </summary>
        /// <param name="deviceString">the deviceString </param>
        /// <returns>the numerical Devicenumber as string</returns>
        public static string DeviceNumberFromDeviceString(string deviceString)
        {
            // Keeps the longest run of digits (the first one on a tie), so shorter digit runs such as
            // a slot suffix are dropped: "NI-9221 C3" gives "9221". A string with no digits gives "",
            // which falls to the default branch of the switches below. A null string throws.
            return Regex.Matches(deviceString, @"\d+").Cast<Match>().Select(m => m.Value)
                .OrderByDescending(s => s.Length).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Returns a FieldDAQ or PXI-module IEPE range (Vp value) corresponding to the input, 
        /// if supported, otherwise 10V is returned.
        /// </summary>
        /// <param name="deviceString">This can be the full device string, will only take the number of the beginning</param>
        /// <returns></returns>
        public static List<float> GetSupportedRanges(string deviceString)
        {
            // Every case except "9401" replaces this empty list, and each branch allocates a fresh
            // one, so a caller may change the returned list without affecting later calls.
            List<float> supportedRanges = new List<float>();
            // Matches on exact digit strings, so any device number not listed below gets the
            // default range list.
            switch (NI.DeviceNumberFromDeviceString(deviceString))
            {
                // Case labels are whole digit strings, so "USB-4431" and "Simulated 4431" both
                // land here. Every non-empty list below is in ascending order, so its last element
                // is the widest range offered.
                case "4431":
                    supportedRanges = new List<float> { 10 };
                    break;
                case "4432":
                    supportedRanges = new List<float> { 40 };
                    break;
                // Stacked labels share one list; a model added beside them gets the same ranges.
                case "4461":
                case "4462":
                    supportedRanges = new List<float> { 0.316f, 1, 3.16f, 10, 31.6f, 40 };
                    break;
                // Same steps as the 4461 and 4462 group except for the top value.
                case "4464":
                    supportedRanges = new List<float> { 0.316f, 1, 3.16f, 10, 31.6f, 42.4f };
                    break;
                case "4472":
                case "4474":
                    supportedRanges = new List<float> { 10 };
                    break;
                case "4492":
                    supportedRanges = new List<float> { 1, 10 };
                    break;
                case "4495":
                    supportedRanges = new List<float> { 1, 10 };
                    break;
                case "4496":
                    supportedRanges = new List<float> { 1, 10 };
                    break;
                case "4497":
                    supportedRanges = new List<float> { 1, 10 };
                    break;
                case "4498":
                case "4499":
                    supportedRanges = new List<float> { 0.316f, 1, 3.16f, 10 };
                    break;
                case "6120":
                    supportedRanges = new List<float> { 0.2f, 0.5f, 1, 2, 5, 10, 20, 42 };
                    break;
                case "6123":
                    supportedRanges = new List<float> { 1.25f, 2.5f, 5, 10 };
                    break;
                case "6124":
                case "6211":
                case "6212":
                case "6220":
                case "6221":
                case "6224":
                case "6229":
                    supportedRanges = new List<float> { 0.2f, 1, 5, 10 };
                    break;
                case "6259":
                case "6281":
                    supportedRanges = new List<float> { 0.1f, 0.2f, 0.5f, 1, 2, 5, 10 };
                    break;
                case "6346":
                case "6356":
                case "6358":
                case "6366":
                case "6368":
                    supportedRanges = new List<float> { 1, 2, 5, 10 };
                    break;
                case "9201":
                    supportedRanges = new List<float> { 10 };
                    break;
                case "9205":
                case "9206":
                    supportedRanges = new List<float> { 0.2f, 1, 5, 10 };
                    break;
                case "9215":
                    supportedRanges = new List<float> { 10 };
                    break;
                case "9219":
                    supportedRanges = new List<float> { 1, 4, 15, 60 };
                    break;
                case "9221":
                    supportedRanges = new List<float> { 60 };
                    break;
                case "9222":
                    supportedRanges = new List<float> { 10 };
                    break;
                case "9223":
                    supportedRanges = new List<float> { 10 };
                    break;
                case "9225":
                    supportedRanges = new List<float> { 425 };
                    break;
                case "9227":
                    supportedRanges = new List<float> { 7.071f };
                    break;
                case "9229":
                    supportedRanges = new List<float> { 60 };
                    break;
                case "9230":
                    supportedRanges = new List<float> { 30 };
                    break;
                case "9231":
                    supportedRanges = new List<float> { 5 };
                    break;
                case "9232":
                    supportedRanges = new List<float> { 30 };
                    break;
                case "9233":
                case "9234":
                    supportedRanges = new List<float> { 5 };
                    break;
                case "9239":
                    supportedRanges = new List<float> { 10 };
                    break;
                case "9250":
                    supportedRanges = new List<float> { 5 };
                    break;
                // Five-digit numbers such as "11603" from "FD-11603" match because
                // DeviceNumberFromDeviceString keeps the whole longest digit run, not a fixed
                // width.
                case "11603":
                    supportedRanges = new List<float> { 10.5f };
                    break;
                case "11605":
                    supportedRanges = new List<float> { 16, 60 };
                    break;
                case "11634":
                    supportedRanges = new List<float> { 1, 10 };
                    break;
                // Breaks without assigning, so "9401" returns the empty list created at the start,
                // not the 10 V default.
                case "9401":
                    break;
                // Any unlisted number, and the empty string from input with no digits, gets a
                // single 10 V range. This includes models that do have cases in
                // GetSupportedSampleFrequencies, such as "4463", "4330" and "9235".
                default:
                    supportedRanges = new List<float> { 10 };
                    break;
            }
            return supportedRanges;
        }

        /// <summary>
        /// Returns supported Sample Frequencies in Hz for a given hardware
        /// </summary>
        /// <param name="deviceString">The actual device from the configuration string</param>
        /// <param name="resamplingAllowed">If dynamic resampling by Baseportion is allowed.</param>
        /// <returns>List of floats with Sample Frequencies</returns>
        public static List<float> GetSupportedSampleFrequencies(string deviceString, bool resamplingAllowed = true)
        {
            // Filled in place. Fixed values a case adds directly go in first, then each Hardware
            // helper gets the same list by ref, so the order of calls within a case sets the order
            // of the returned list, which is not sorted here.
            List<float> result = new List<float>();

            // Same digit extraction as GetSupportedRanges, but this switch groups models
            // differently, so the two methods must be updated separately when a model is added.
            switch (DeviceNumberFromDeviceString(deviceString))
            {
                // The 4330 starts with eighteen fixed rates from 25600 Hz down to 1 Hz. It then
                // uses two separate helper calls, each with its own argument pair, rather than
                // AddDefaultAcousticAndEvenSampleFrequencies.
                case "4330":
                    result.AddRange(new List<float>
                    {
                        25600,
                        12800,
                        6400,
                        3200,
                        1600,
                        800,
                        400,
                        200,
                        100,
                        64,
                        50,
                        32,
                        25,
                        16,
                        8,
                        4,
                        2,
                        1
                    });
                    Hardware.AddAcousticSampleFrequencies(ref result, 24000, 8000);
                    Hardware.AddEvenSampleFrequencies(ref result, 20000, 100);
                    break;
                // Most dynamic-signal models differ only in the two arguments passed to
                // AddDefaultAcousticAndEvenSampleFrequencies, and models that share a pair share a
                // case group.
                case "4431": //USB   
                case "4432": //USB  
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 102400, 1000);
                    break;
                case "4461":
                case "4462":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 204800, 1000);
                    break;
                case "4463":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 51200, 100);
                    break;
                case "4464":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 204800, 1000);
                    break;
                case "4472":
                case "4474":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 102400, 1000);
                    break;
                case "4492":
                case "4495":
                case "4496":
                case "4497":
                case "4498":
                case "4499":
                    // All six 449x models share one call here, while GetSupportedRanges splits
                    // them into three lists.
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 204800, 100);
                    break;
                // For 6120, 6124, 6211, 6212, the 622x group, 6259, 6281, 6356, 6358 and 9221, the
                // extra fixed rates are added before the helper call, so they lead the returned
                // list.
                case "6120":
                    result.AddRange(new List<float>
                    {
                        800000,
                        400000
                    });
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 500000, 1);
                    break;
                case "6123":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 500000, 1);
                    break;
                case "6124":
                    result.Add(4000000);
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 2000000, 1);
                    break;
                case "6211":
                    result.Add(250000);
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 200000, 1);
                    break;
                case "6212":
                    result.Add(400000);
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 200000, 1);
                    break;
                case "6220":
                case "6221":
                case "6224":
                case "6229":
                    result.Add(250000);
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 200000, 1);
                    break;
                case "6259":
                    result.Add(1250000);
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 1000000, 1);
                    break;
                case "6281":
                    result.AddRange(new List<float>
                    {
                        640000,
                        320000,
                        160000
                    });
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 500000, 1);
                    break;
                case "6346":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 500000, 1);
                    break;
                case "6356":
                case "6358":
                    result.Add(1250000);
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 1000000, 1);
                    break;
                case "6366":
                case "6368":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 2000000, 1);
                    break;
                case "9221":
                    result.AddRange(new List<float>
                    {
                        800000,
                        400000
                    });
                    // 9221, 9222 and 9223 pass 1000 as the second helper argument where the 61xx,
                    // 62xx and 63xx cases pass 1.
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 500000, 1000);
                    break;
                case "9222":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 500000, 1000);
                    break;
                case "9223":
                    Hardware.AddDefaultAcousticAndEvenSampleFrequencies(ref result, 1000000, 1000);
                    break;
                // These modules fill the list with AddSampleFrequenciesDivider. resamplingAllowed
                // only decides whether AddDefaultSampleFrequencies values follow, so with false
                // the list holds the divider results alone.
                case "9225":
                case "9227":
                case "9229":
                    Hardware.AddSampleFrequenciesDivider(ref result, 50000, 31);
                    if (resamplingAllowed)
                    {
                        // Each module's resampling call has its own first argument: 1600 here,
                        // 1024 for 9230, 3200 for 9232, 2000 for 9233, 1000 for 9237 and 9239, and
                        // 266 for 9250.
                        Hardware.AddDefaultSampleFrequencies(ref result, 1600, 1);
                    }
                    break;
                case "9230":
                    Hardware.AddSampleFrequenciesDivider(ref result, 12800, 1, 11);
                    if (resamplingAllowed)
                    {
                        Hardware.AddDefaultSampleFrequencies(ref result, 1024, 1);
                    }
                    break;
                case "9231":
                    List<int> decim9231 = new List<int>() { 32, 64, 128, 256, 512, 1024 };
                    List<int> div9231 = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
                    // The 9231 passes a decimation list and a divider list to one helper call.
                    // Both lists are built fresh on each call.
                    Hardware.AddSampleFrequenciesDecimationAndDivider(ref result, 3276800, decim9231, div9231, 51200, 267);
                    if (resamplingAllowed)
                    {
                        Hardware.AddDefaultSampleFrequencies(ref result, 1600, 1);
                    }
                    break;
                case "9232":
                    Hardware.AddSampleFrequenciesDivider(ref result, 102400, 1, 32);
                    if (resamplingAllowed)
                    {
                        Hardware.AddDefaultSampleFrequencies(ref result, 3200, 1);
                    }
                    break;
                case "9233":
                    Hardware.AddSampleFrequenciesDivider(ref result, 50000, 25);
                    if (resamplingAllowed)
                    {
                        Hardware.AddDefaultSampleFrequencies(ref result, 2000, 1);
                    }
                    break;
                case "9234":
                    Hardware.AddSampleFrequenciesDivider(ref result, 51200, 31);
                    if (resamplingAllowed)
                    {
                        Hardware.AddDefaultSampleFrequencies(ref result, 1600, 1);
                    }
                    break;
                // Unlike the neighbouring cases, 9235 and 9236 add the default frequencies
                // unconditionally, so resamplingAllowed has no effect for them.
                case "9235":
                case "9236":
                    Hardware.AddSampleFrequenciesDivider(ref result, 50000, 5, 63);
                    Hardware.AddDefaultSampleFrequencies(ref result, 793, 1);
                    break;
                case "9237":
                case "9239":
                    Hardware.AddSampleFrequenciesDivider(ref result, 50000, 31);
                    if (resamplingAllowed)
                    {
                        Hardware.AddDefaultSampleFrequencies(ref result, 1000, 1);
                    }
                    break;
                // The 9250 chains six divider calls on halving bases from 102400 to 3200 into the
                // same list. Only the last call ends with 12 instead of 11.
                case "9250":
                    Hardware.AddSampleFrequenciesDivider(ref result, 102400, 1, 11);
                    Hardware.AddSampleFrequenciesDivider(ref result, 51200, 1, 11);
                    Hardware.AddSampleFrequenciesDivider(ref result, 25600, 1, 11);
                    Hardware.AddSampleFrequenciesDivider(ref result, 12800, 1, 11);
                    Hardware.AddSampleFrequenciesDivider(ref result, 6400, 1, 11);
                    Hardware.AddSampleFrequenciesDivider(ref result, 3200, 1, 12);
                    if (resamplingAllowed)
                    {
                        Hardware.AddDefaultSampleFrequencies(ref result, 266, 1);
                    }
                    break;
                // 11603 appends four fixed low rates after the FieldDAQ table, while 11634 takes
                // the table alone.
                case "11603":
                    AddFieldDAQSampleFrequencies(ref result);
                    result.AddRange(new List<float>
                    {
                        640,
                        625,
                        600,
                        500
                    });
                    break;
                case "11634":
                    AddFieldDAQSampleFrequencies(ref result);
                    break;
                // These models add nothing and break, so the Count check after the switch gives
                // them the fallback list. 9401 and 11605 are among them.
                case "9201":
                case "9205":
                case "9206":
                case "9211":
                case "9213":
                case "9215":
                case "9217":
                case "9219":
                case "9401":
                case "11601":
                case "11605":
                    break;
                default: // insert default for new hardware
                    // Unlisted numbers, including the empty string from digitless input, take this
                    // path. They reach the fallback below only if this helper leaves the list
                    // empty.
                    Hardware.AddDefaultSampleFrequencies(ref result, 102400, 200);
                    break;
            }
            // Checked after the switch, so it covers both the explicit no-op cases and any case
            // whose helper calls added nothing. A case that added even one value skips it.
            if (result.Count == 0)
            {   // If nothing was added, simply add ten sample frequencies
                Hardware.AddSampleFrequenciesDiv2(ref result, 50000, 10.0f);
            }

            // A new list is returned on each call. It can hold repeated values, as the FieldDAQ
            // table shows, and nothing here sorts or removes duplicates.
            return result;
        }

        /// <summary>
        /// Adds fixed and divider sample frequencies as supported by a FieldDAQ
        /// </summary>
        /// <param name="sampleFrequencies"></param>
        private static void AddFieldDAQSampleFrequencies(ref List<float> sampleFrequencies)
        {
            // Each row is its first value divided by 1, 2, 3, 4, 5, 6, 8, 10, 12, 16, 20, 24, 32,
            // 40, 48, 64, 80, 96 and 128, rounded to whole hertz. For example, 102400 / 3 =
            // 34133.3 gives 34133, and 102400 / 128 gives 800.
            sampleFrequencies.AddRange(new List<float> { 102400, 51200, 34133, 25600, 20480, 17067, 12800, 10240, 8533, 6400, 5120, 4267, 3200, 2560, 2133, 1600, 1280, 1067, 800 });
            // Same divisors on 100000: 100000 / 64 = 1562.5 rounds up to 1563, and 100000 / 128 =
            // 781.25 gives 781.
            sampleFrequencies.AddRange(new List<float> { 100000, 50000, 33333, 25000, 20000, 16667, 12500, 10000, 8333, 6250, 5000, 4167, 3125, 2500, 2083, 1563, 1250, 1042, 781 });
            // Same divisors on 96000; 96000 / 128 is exactly 750, and 96000 / 3 gives 32000.
            sampleFrequencies.AddRange(new List<float> { 96000, 48000, 32000, 24000, 19200, 16000, 12000, 9600, 8000, 6000, 4800, 4000, 3000, 2400, 2000, 1500, 1200, 1000, 750 });
            // Same divisors on 80000. Several results, such as 20000, 16000, 10000 and 2500,
            // already appear in earlier rows, so the list holds them twice.
            sampleFrequencies.AddRange(new List<float> { 80000, 40000, 26667, 20000, 16000, 13333, 10000, 8000, 6667, 5000, 4000, 3333, 2500, 2000, 1667, 1250, 1000, 833, 625 });
        }

        #endregion

        /// <summary>
        /// Dictionary for NI Board Data
        /// </summary>
        public static Dictionary<long, string> _NIBoards = new Dictionary<long, string>()
        {
            { 232, "PCI-6602" }, // pci counter
            { 237, "PXI-6602" },
            { 261, "PCI-6711" }, // ao board
            { 263, "PCI-6713" },
            { 264, "PXI-6713" },
            { 308, "PCI-6601" },
            { 335, "PXI-4472" },
            { 342, "PCI-4472" },
            { 349, "PCI-6731" },
            { 350, "PCI-6733" },
            { 352, "PXI-6733" },
            { 353, "PCI-4474" }, // actual detected value on ni pci 4474
            { 1000, "PCI-4461" },
    { 1001, "PXI-4461" },
    { 1002, "PCI-4462" },
    { 1003, "PXI-4462" },
            { 1004, "NI-9233" },
            { 1006, "PCI-6221" },
            { 1007, "NI-9263" },
            { 1008, "NI-9215" },
            { 1009, "NI-9237" },
            { 1010, "PXI-4496" },
            { 1011, "PXI-4498" },
            { 1012, "NI-9401" },
            { 1013, "NI-9234" },
            { 1014, "USB-4431" },
            { 1015, "USB-4432" },
            { 1016, "NI-9211" },
            { 1017, "NI-9213" },
            { 1018, "NI-9229" },
            { 1019, "NI-9239" },
            { 1020, "NI-9217" },
            { 1021, "NI-9225" },
            { 1022, "NI-9219" },
            { 1023, "NI-9205" },
            { 1024, "USB-6229" },
            { 1025, "NI-9201" },
            { 1026, "NI-9206" },
            { 1027, "PXIe-6358" },
            { 1028, "PXI-6123" },
            { 1029, "PXIe-4492" },
            { 1030, "PXIe-4496" },
            { 1031, "PXIe-4497" },
            { 1032, "PXIe-4498" },
            { 1033, "PXIe-4499" },
            { 1034, "PXI-4495" },
            { 1035, "PXIe-6368" },
            { 1036, "PXIe-6366" },
            { 1037, "PXI-6711" },
            { 1038, "NI-9235" },
            { 1039, "NI-9236" },
            { 1040, "NI-9232" },
            { 1041, "PXI-6608" },
            { 1042, "USB-6281" },
            { 1043, "PXI-6120" },
            { 1044, "NI-9269" },
            { 1045, "USB-6221" },
            { 1046, "NI-9227" },
            { 1047, "PXIe-4463" },
            { 1048, "PXI-6221" },
            { 1049, "PXI-6224" },
            { 1050, "USB-6366" },
            { 1051, "PXIe-6124" },
            { 1052, "NI-9250" },
            { 1053, "USB-6211" },
            { 1054, "NI-9230" },
            { 1055, "PXI-6220" },
            { 1056, "PXI-6259" },
            { 1057, "NI-9221" },
            { 1059, "FD-11603" },
            { 1061, "FD-11613" },
            { 1063, "FD-11634" },
            { 1064, "FD-11637" },
            { 1065, "USB-6212" },
            { 1066, "PXIe-4330" },
            { 1067, "PXIe-6346" },
            { 1068, "USB-6346" },
            { 1069, "PXIe-6356" },
            { 1070, "USB-6356" },
            { 1071, "NI-9260" },
            { 1072, "NI-9223" },
            { 1073, "NI-9231" },
            { 1074, "NI-9222" },
            { 1075, "PXIe-4464" },
        };
    }
}
