/*
 * Converts sensor readings between volts and engineering units (EU) using a sensitivity whose
 * meaning depends on the calibration type. Both conversions return the input unchanged when
 * sensitivity is zero. Both pass the result through Float2Double, and if anything throws they log
 * it and return whatever result holds; only the volt-to-EU direction rounds to three decimals.
 */
using System;
using System.Collections.Generic;

using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common.EuConvertion
{
    public static class EuConvertion
    {
        /// <summary>
        /// EUbyV means the sensitivity is EU per volt and mVbyEU means millivolts per EU, as the
        /// multiply and divide branches show.
        /// </summary>
        public enum eCalibrationType
        {
            unknown = -1,
            EUbyV = 0,
            mVbyEU = 1
        }

        public static Dictionary<eCalibrationType, string> _calibrationTypeStrings = new Dictionary<eCalibrationType, string>
        {
            { eCalibrationType.unknown, "" },
            { eCalibrationType.EUbyV, "/V" },
            { eCalibrationType.mVbyEU, "mV/" }
        };

        private const string calibrationTypeEuPerV     = "/V";
        private const string calibrationTypeMvPerEu    = "mV/";

        public static float ConvertVolt2EU(float level, eCalibrationType calibrationType, float sensitivity)
        {
            float result = level;
            try
            {
                if (sensitivity == 0)
                    return result;

                if (calibrationType == eCalibrationType.EUbyV)
                {
                    result = level * sensitivity;
                }
                else
                {
                    // Any type other than EUbyV lands here, unknown included: 0.5 V at 100 mV/EU
                    // gives 0.5 / 100 * 1000 = 5 EU.
                    result = level / sensitivity * 1000;
                }
                result = (float)Float2Double(result);
                result = (float)Math.Round(result, 3, MidpointRounding.AwayFromZero);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return result;
        }

        public static float ConvertEU2Volt(float level, eCalibrationType calibrationType, float sensitivity)
        {
            float result = level;
            try
            {
                if (sensitivity == 0)
                    return result;

                if (calibrationType == eCalibrationType.EUbyV)
                {
                    result = level / sensitivity;
                }
                else
                {
                    // Inverse of the volt-to-EU branch: 5 EU at 100 mV/EU gives 5 * 100 / 1000 =
                    // 0.5 V, with no rounding in this direction.
                    result = level * sensitivity / 1000;
                }
                result = (float)Float2Double(result);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Formats with the general format and parses back under the same current culture, so the
        /// double holds the digits the string shows.
        /// </summary>
        private static double Float2Double(float f)
        {
            return Convert.ToDouble(String.Format("{0:g}", f));
        }
    }
}
