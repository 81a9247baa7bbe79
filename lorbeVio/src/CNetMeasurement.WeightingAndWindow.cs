using System;
using System.Collections.Generic;
using System.Linq;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    public partial class CNetMeasurement
    {
        /// <summary>
        /// The acoustic weighting tables: the gain in dB of the A, B, C, D and Z (zero) curves of
        /// IEC 61672 and IEC 537, at the frequencies 10^(1 + k/10) Hz from 10 Hz to 100 kHz, the
        /// points that CalcAcousticWeight indexes and interpolates between.
        /// </summary>
        static CNetMeasurement()
        {
            WeightFrequency = Enumerable.Range(0, 41).Select(k => Math.Pow(10, 1 + k / 10.0)).ToList();
            WeightTypeA = WeightFrequency.Select(WeightA).ToList();
            WeightTypeB = WeightFrequency.Select(WeightB).ToList();
            WeightTypeC = WeightFrequency.Select(WeightC).ToList();
            WeightTypeD = WeightFrequency.Select(WeightD).ToList();
            WeightTypeZ = WeightFrequency.Select(f => 0.0).ToList();
        }

        private static double WeightA(double f)
        {
            double f2 = f * f;
            double r = 12194.0 * 12194.0 * f2 * f2 /
                       ((f2 + 20.6 * 20.6) * Math.Sqrt((f2 + 107.7 * 107.7) * (f2 + 737.9 * 737.9)) * (f2 + 12194.0 * 12194.0));
            return 20 * Math.Log10(r) + 2.00;
        }

        private static double WeightB(double f)
        {
            double f2 = f * f;
            double r = 12194.0 * 12194.0 * f2 * f /
                       ((f2 + 20.6 * 20.6) * Math.Sqrt(f2 + 158.5 * 158.5) * (f2 + 12194.0 * 12194.0));
            return 20 * Math.Log10(r) + 0.17;
        }

        private static double WeightC(double f)
        {
            double f2 = f * f;
            double r = 12194.0 * 12194.0 * f2 / ((f2 + 20.6 * 20.6) * (f2 + 12194.0 * 12194.0));
            return 20 * Math.Log10(r) + 0.06;
        }

        private static double WeightD(double f)
        {
            double f2 = f * f;
            double h = (Math.Pow(1037918.48 - f2, 2) + 1080768.16 * f2) / (Math.Pow(9837328 - f2, 2) + 11723776 * f2);
            double r = f / 6.8966888496476e-5 * Math.Sqrt(h / ((f2 + 79919.29) * (f2 + 1345600)));
            return 20 * Math.Log10(r);
        }

        /// <summary>
        /// The factor that turns a level in dB into a value of this function type: 1/10 for
        /// power quantities, 1/20 for amplitudes.
        /// </summary>
        private static double PowerFactor(FunctionType functionType)
        {
            return IsPowerFuntionType(functionType) ? 0.1 : 0.05;
        }

        /// <summary>
        /// Multiplies the data by the window of WindowType: the cosine window a0 - a1 cos(2 pi i/N)
        /// of WindowParameters scaled to windowHeight / a0. With considerForcedExpWindow (impact
        /// testing with a uniform window) the data also decays exponentially with the time
        /// constant windowParameter.
        /// </summary>
        private void CalcWindow(float windowHeight, float windowParameter, float overlap, bool considerForcedExpWindow, float forcedExpWindowHeight)
        {
            var coefficients = WindowParameters[WindowType];
            int n = Size;
            float[] real = YRealArray;
            float[] imag = Complex ? YImagArray : null;
            for (int i = 0; i < n; i++)
            {
                double w = windowHeight / coefficients.Item1 * (coefficients.Item1 - coefficients.Item2 * Math.Cos(2 * Math.PI * i / n));
                if (considerForcedExpWindow && windowParameter > 0)
                {
                    w *= Math.Exp(-i * XIncrement / windowParameter);
                }
                real[i] = (float)(real[i] * w);
                if (imag != null) imag[i] = (float)(imag[i] * w);
            }
        }
    }
}
