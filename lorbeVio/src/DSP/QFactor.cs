/*
 * Computes a peak's quality factor by the half-power method. It finds where the curve first falls
 * below the peak value divided by the square root of two on each side, interpolates linearly
 * between the two samples that bracket that level, and divides the peak's x value by the width
 * between the two crossings. The measurement overload first builds a y array, using real values or
 * the modulus of complex pairs. It also builds an x array, from start plus index times increment
 * on equidistant axes or from the stored axis otherwise. Both public overloads then call the same
 * private routine, and each logs any exception and returns NaN.
 */
using zalteNia;
using ELSAVIO.Common.Logging;
using System;

namespace lorbeVio.DSP
{
    internal class QFactor
    {
        public static float CalculateQFactor(INetMeasurement measurement, int peakIndex)
        {
            try
            {
                var yArray = new float[measurement.Size];
                var xArray = new float[measurement.Size];
                if (!measurement.Complex)
                    yArray = measurement.YRealArray;
                else
                {
                    for (var i = 0; i < measurement.Size; i++)
                        yArray[i] = Convert.ToSingle(Math.Sqrt(Math.Pow(measurement.YRealArray[i], 2) + Math.Pow(measurement.YImagArray[i], 2)));
                }

                if (measurement.XAxisType == ELSAVIO.Common.Enums.AxisType.AXIS_EQUIDISTANT)
                {
                    for (var i = 0; i < measurement.Size; i++)
                        xArray[i] = measurement.XStart + measurement.XIncrement * i;
                }
                else
                {
                    xArray = measurement.XArray;
                }
                return CalculateQFactor3dbMethod(xArray, yArray, peakIndex);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return float.NaN;
            }
        }


        public static float CalculateQFactor(float[] xData, float[] yData, int peakIndex)
        {
            try
            {
                return CalculateQFactor3dbMethod(xData, yData, peakIndex);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return float.NaN;
            }
        }


        /// <summary>
        /// The 3db methode to calaculate the Q Factor.
        /// </summary>
        private static float CalculateQFactor3dbMethod(float[] xData, float[] yData, int peakIndex)
        {
            try
            {
                var peakValue = yData[peakIndex];
                var peakF = xData[peakIndex];

                var fright = yData[yData.Length - 1];
                var fleft = yData[0];

                // The right walk returns NaN if a sample reaches the peak value again before the
                // curve drops, or if the last sample is still above the half-power level, so a
                // peak must fall off inside the data on this side.
                for (var i = peakIndex + 1; i < yData.Length; i++)
                {
                    if (yData[i] < peakValue / Math.Sqrt(2))
                    {
                        var m = (yData[i] - yData[i - 1]) / (xData[i] - xData[i - 1]);
                        // With a peak of 10 at x 100, and samples 8 at x 101 and 6 at x 102, the
                        // level is 7.071 and m is -2, so fright is 101 + (7.071 - 8) / -2 =
                        // 101.46.
                        fright = (float)(xData[i - 1] + ((peakValue / (float)Math.Sqrt(2) - yData[i - 1]) / m));
                        break;
                    }

                    if (yData[i] >= peakValue || i == yData.Length - 1)
                        return float.NaN;
                }

                // The left walk follows the same rules in the other direction and stops at index
                // 0.
                for (var i = peakIndex - 1; i >= 0; i--)
                {
                    if (yData[i] < peakValue / Math.Sqrt(2))
                    {
                        var m = (yData[i + 1] - yData[i]) / (xData[i + 1] - xData[i]);
                        fleft = (float)(xData[i] + ((peakValue / (float)Math.Sqrt(2) - yData[i]) / m));
                        break;
                    }

                    if (yData[i] >= peakValue || i == 0)
                        return float.NaN;
                }

                // With the crossings 98.54 and 101.46, q is 100 / 2.92, about 34.2.
                float q = peakF / (fright - fleft);
                return q;

            }
            catch (Exception e)
            {
                Logger.Error(e);
                return float.NaN;
            }
        }
    }
}
