/*
 * Implements element-wise arithmetic on the sampled Y data of a measurement: inversion,
 * multiplication and subtraction by other measurements or by real and complex scalars, and the
 * operator overloads that route into them. It also derives new measurements from existing ones:
 * cross or auto power spectral densities, acoustic weighting curves built from the X axis, a
 * white-noise time signal made through an inverse FFT, and a windowed copy. Most operations create
 * a result through CreateResultCNetMeasurement or CreateComplexResultCNetMeasurement and then loop
 * over FileSamples. Invert, SQR and WeightingFunction overwrite this instance's arrays and return
 * this. Several routes finish by fixing header fields and calling AdaptDimension so the unit
 * follows the computation.
 */
using MathNet.Numerics;
using CALDAZA.Common.Services.UnitTableSvc;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Exceptions;
using ELSAVIO.Common.Logging;
using zalteNia;
using lorbeVio.DSP;
using lorbeVio.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;

namespace lorbeVio
{
    public partial class CNetMeasurement : CNetBusinessObjectBase, INetMeasurement
    {
        #region Sqr

        /// <summary>
        /// Scales each sample by GetFactor of the matching frequency sample and then multiplies it
        /// by (-i) raised to anExponent mod 4. Case 1 maps a+bi to b-ai, case 2 negates both parts,
        /// and case 3 maps a+bi to -b+ai. For example, exponent 1 with sample 3+4i and factor 1
        /// gives 4-3i. A real measurement contributes a zero imaginary part, so for a real sample
        /// the rotation still fills YImagArray.
        /// </summary>
        private void CalcIntegrationFreqDomain(INetMeasurement aFrequencyINetMeasurement, int anExponent)
        {
            // Only the remainder matters because the rotation by -i repeats every four powers.
            int ModEx = anExponent % 4;
            float factor; float YTmp; float YITmp;

            for (int i = 0; i < FileSamples; i++)
            {
                factor = (float)GetFactor(aFrequencyINetMeasurement.YRealArray[i], -anExponent);
                YTmp = YRealArray[i] * factor;
                YITmp = Complex ? YImagArray[i] * factor : 0.0f;

                switch (ModEx)
                {
                    case 0:
                        YRealArray[i] = YTmp;
                        YImagArray[i] = YITmp;
                        break;
                    case 1:
                        YRealArray[i] = YITmp;
                        YImagArray[i] = -YTmp;
                        break;
                    case 2:
                        YRealArray[i] = -YTmp;
                        YImagArray[i] = -YITmp;
                        break;
                    case 3:
                        YRealArray[i] = -YITmp;
                        YImagArray[i] = YTmp;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns 1 unless the X dimension resolves and its exponent at index 7 is 1. In that case
        /// it returns 1/(2π), multiplied by Order when Order lies strictly between 0 and 1000. For
        /// example, Order 2 gives 2/(2π), about 0.318.
        /// </summary>
        private float GetFactor2Hz()
        {
            var CodeExp = UnitTableService.Dimensions().GetDimensionByFormula(XDimension);
            List<int> listExponent;
            float retFactor = 1f;

            if (CodeExp != null)
            {
                // Only the first ten exponents are copied; index 7 is the same entry that
                // HasFrequencyXAxis returns.
                listExponent = CodeExp.CodeExponents.ToList().GetRange(0, 10);

                if (listExponent[7] == 1)
                {
                    // 8·atan(1) is 2π, so this is its reciprocal.
                    retFactor = (float)(1 / (8 * Math.Atan(1))); // 2 * PI
                    if (Order > 0 && Order < 1000)
                    {
                        retFactor *= Order;
                    }
                }
            }

            return retFactor;
        }

        #endregion Sqr

        #region INetMeasurement Members
        /// <summary>
        /// Static form that forwards to the instance Invert, so it changes and returns the same
        /// object it was given.
        /// </summary>
        public static INetMeasurement Invert(INetMeasurement inmN)
        {
            return inmN.Invert();
        }
        /// <summary>
        /// Inverts every sample in place and returns this instance, not a copy.
        /// </summary>
        public INetMeasurement Invert()
        {
            if (!Complex)
            {
                for (var i = 0; i < FileSamples; ++i)
                {
                    // A real zero stays zero instead of turning into infinity; for example, 4
                    // becomes 0.25.
                    YRealArray[i] = ((YRealArray[i] == 0.0f) ? 0.0f : 1 / YRealArray[i]);
                }
            }
            else
            {
                var cpx = new System.Numerics.Complex(1.0, 0.0);
                for (var i = 0; i < FileSamples; ++i)
                {
                    // Complex reciprocal 1/(a+bi); for example, 0+2i becomes 0-0.5i.
                    var r = System.Numerics.Complex.Divide(cpx, new System.Numerics.Complex(YRealArray[i], YImagArray[i]));
                    YRealArray[i] = (float)r.Real;
                    YImagArray[i] = (float)r.Imaginary;
                }
            }

            // The unit has to be adapted after the data change, so the dimension reflects the
            // reciprocal.
            AdaptDimension(Computation.Invert, null);

            return this;
        }

        /// <summary>
        /// Null input is logged and yields null rather than throwing. Otherwise it multiplies
        /// element-wise into a new result, copies the acoustic settings, adapts the unit and
        /// recomputes the overall level, in that order.
        /// </summary>
        public INetMeasurement Multiply(INetMeasurement inmN)
        {
            if (inmN == null)
            {
                Logger.Error("1st Parameter (INetMeasurement) must not be null.");
                return null;
            }

            // The two-measurement overload builds a new object, so this instance is left
            // unchanged.
            var result = (CNetMeasurement)Multiply(this, inmN);

            result.MultiplySpecificsForAcoustic(inmN);

            result.AdaptDimension(Computation.Multiply, inmN);

            result.ComputeOASPL();

            return result;
        }

        /// <summary>
        /// Merges header data from the other factor into the result. A weighting factor appends its
        /// weighting name, and a spectrum factor supplies its window settings.
        /// </summary>
        private void MultiplySpecificsForAcoustic(INetMeasurement inmN)
        {
            if (inmN.FunctionType == FunctionType.FTYPE_WEIGHTING)
            {
                // Any case of "off" is cleared first, so the appended name does not follow the
                // text "off".
                if (AcousticWeighting.ToLower().Equals("off"))
                    AcousticWeighting = string.Empty;

                // Names are appended only when not already present. For example, "A" times a "C"
                // weighting gives "AC", and multiplying by "A" again leaves "AC".
                if (AcousticWeighting.Contains(inmN.AcousticWeighting).Equals(false))
                    AcousticWeighting += inmN.AcousticWeighting;
            }
            else if (inmN.FunctionType == FunctionType.FTYPE_SPECTRUM)
            {
                WindowType = inmN.WindowType;
                WindowParameter = inmN.WindowParameter;
                BandwidthCorrectionFactor = inmN.BandwidthCorrectionFactor;
            }
        }

        /// <summary>
        /// Multiply this with given real scalar.
        /// </summary>
        /// <param name="aScalar"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Multiply(float aScalar, INetMeasurement inmN)
        {
            // The result is created from inmN, so this instance's samples play no part in the
            // product.
            var result = ((CNetMeasurement)inmN).CreateResultCNetMeasurement(inmN);

            for (var i = 0; i < result.FileSamples; ++i)
            {
                result.YRealArray[i] *= aScalar;
            }

            // The imaginary part is scaled only when the result is complex, because a real result
            // has no imaginary samples to use.
            if (result.Complex)
            {
                for (var i = 0; i < result.FileSamples; ++i)
                {
                    result.YImagArray[i] *= aScalar;
                }
            }

            return result;
        }

        /// <summary>
        /// Multiply this with given complex scalar.
        /// </summary>
        /// <param name="aRealScalar"></param>
        /// <param name="anImagScalar"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Multiply(float aRealScalar, float anImagScalar, INetMeasurement inmN)
        {
            // The result is forced complex so the rotation from the imaginary scalar has an
            // imaginary array to write into.
            var result = ((CNetMeasurement)inmN).CreateComplexResultCNetMeasurement();

            for (var i = 0; i < result.FileSamples; ++i)
            {
                // The old real part is kept because the imaginary formula needs it after the real
                // slot is overwritten. For example, (1+2i)·(0+1i) gives real 1·0-2·1 = -2 and
                // imaginary 1·1+2·0 = 1.
                var real = result.YRealArray[i];
                result.YRealArray[i] = real * aRealScalar - result.YImagArray[i] * anImagScalar;
                result.YImagArray[i] = real * anImagScalar + result.YImagArray[i] * aRealScalar;
            }

            return result;
        }

        /// <summary>
        /// Multiply two Measurements.
        /// </summary>
        /// <param name="inmA"></param>
        /// <param name="inmB"></param>
        /// <returns></returns>
        public INetMeasurement Multiply(INetMeasurement inmA, INetMeasurement inmB)
        {
            // The loops run to result.FileSamples and index both inputs with the same i, so each
            // input needs at least that many samples.
            var result = ((CNetMeasurement)inmA).CreateResultCNetMeasurement((CNetMeasurement)inmB);

            // If either side is real, only the real parts are multiplied. This is the complex
            // product with the missing imaginary part taken as zero.
            if (inmA.Complex.Equals(false) || inmB.Complex.Equals(false))
            {
                for (var i = 0; i < result.FileSamples; ++i)
                {
                    result.YRealArray[i] = inmA.YRealArray[i] * inmB.YRealArray[i];
                }
            }
            else
            {
                for (var i = 0; i < result.FileSamples; ++i)
                {
                    // Complex case: real part ac-bd, so (1+2i)(3+4i) gives 3-8 = -5.
                    result.YRealArray[i] = (inmA.YRealArray[i] * inmB.YRealArray[i]) - (inmA.YImagArray[i] * inmB.YImagArray[i]);
                }
            }
            if (result.Complex)
            {
                for (var i = 0; i < result.FileSamples; ++i)
                {
                    // Cross terms ad+bc, with a term dropped when its imaginary source is real.
                    // For example, (1+2i)(3+4i) gives 4+6 = 10.
                    result.YImagArray[i] = (inmB.Complex ? inmA.YRealArray[i] * inmB.YImagArray[i] : 0) + (inmA.Complex ? inmA.YImagArray[i] * inmB.YRealArray[i] : 0);
                }
            }

            return result;
        }

        /// <summary>
        /// Multiply this with given scalar.
        /// </summary>
        /// <param name="aComplex"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Multiply(System.Numerics.Complex aComplex, INetMeasurement inmN)
        {
            // The double parts are narrowed to float before the complex-scalar product.
            return Multiply((float)aComplex.Real, (float)aComplex.Imaginary, inmN);
        }

        public INetMeasurement Multiply(Complex32 aComplex, INetMeasurement inmN)
        {
            return Multiply((float)aComplex.Real, (float)aComplex.Imaginary, inmN);
        }

        /// <summary>
        /// Multiplies a new copy built from this instance rather than changing this instance.
        /// </summary>
        public INetMeasurement Multiply(float aScalar)
        {
            return Multiply(aScalar, this);
        }

        /// <summary>
        /// Wraps the raw arrays in a complex measurement shaped like this one. FileSamples follows
        /// aRealArray's length, so anImagArray should be at least that long. The wrapped
        /// measurement then serves as the second factor of an element-wise product.
        /// </summary>
        public INetMeasurement Multiply(float[] aRealArray, float[] anImagArray)
        {
            var cnmN = CreateComplexResultCNetMeasurement();

            cnmN.YRealArray = aRealArray;
            cnmN.YImagArray = anImagArray;
            cnmN.FileSamples = aRealArray.Length;

            return Multiply(this, cnmN);

        }

        public INetMeasurement Multiply(float aRealScalar, float anImagScalar)
        {
            return Multiply(aRealScalar, anImagScalar, this);
        }

        public INetMeasurement Multiply(System.Numerics.Complex aComplex)
        {
            return Multiply((float)aComplex.Real, (float)aComplex.Imaginary, this);
        }

        public INetMeasurement Multiply(Complex32 aComplex)
        {
            return Multiply((float)aComplex.Real, (float)aComplex.Imaginary, this);
        }

        /// <summary>
        /// Operator override for multiplying two CNetMeasurements
        /// </summary>
        /// <param name="cnmA"></param>
        /// <param name="cnmB"></param>
        /// <returns>CNetMeasurement</returns>
        public static INetMeasurement operator *(CNetMeasurement cnmA, CNetMeasurement cnmB)
        {
            // Both operands are passed explicitly, and cnmA only serves as the instance the call
            // is made on.
            return cnmA.Multiply(cnmA, cnmB);
        }

        /// <summary>
        /// Operator override for multiplying a CNetMeasurement with a scalar.
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aScalar"></param>
        /// <returns>CNetMeasurement</returns>
        public static INetMeasurement operator *(float aScalar, CNetMeasurement cnmN)
        {
            // Scalar multiplication commutes, so both operand orders go to the same overload.
            return cnmN.Multiply(aScalar, cnmN);
        }

        /// <summary>
        /// Operator override for multiplying a CNetMeasurement with a scalar.
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aScalar"></param>
        /// <returns>CNetMeasurement</returns>
        public static INetMeasurement operator *(CNetMeasurement cnmN, float aScalar)
        {
            return cnmN.Multiply(aScalar, cnmN);
        }
        /// <summary>
        /// The double scalar is narrowed to float before multiplying, so precision beyond float is
        /// lost.
        /// </summary>
        public static INetMeasurement operator *(CNetMeasurement cnmN, double aScalar)
        {
            return cnmN.Multiply((float)aScalar, cnmN);
        }
        public static INetMeasurement operator *(double aScalar, CNetMeasurement cnmN)
        {
            return cnmN.Multiply((float)aScalar, cnmN);
        }

        /// <summary>
        /// Operator override for multiplying a CNetMeasurement with a complex scalar.
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aComplexScalar"></param>
        /// <returns></returns>
        public static INetMeasurement operator *(CNetMeasurement cnmN, System.Numerics.Complex aComplexScalar)
        {
            // Both complex operand orders reach the same product, which is valid because complex
            // multiplication commutes.
            return cnmN.Multiply(aComplexScalar, cnmN);
        }

        public static INetMeasurement operator *(System.Numerics.Complex aComplexScalar, CNetMeasurement cnmN)
        {
            return cnmN.Multiply(aComplexScalar, cnmN);
        }

        /// <summary>
        /// Operator override for multiplying a CNetMeasurement with a complex scalar.
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aComplexScalar"></param>
        /// <returns></returns>
        public static INetMeasurement operator *(CNetMeasurement cnmN, Complex32 aComplexScalar)
        {
            return cnmN.Multiply(aComplexScalar, cnmN);
        }

        public static INetMeasurement operator *(Complex32 aComplexScalar, CNetMeasurement cnmN)
        {
            return cnmN.Multiply(aComplexScalar, cnmN);
        }

        /// <summary>
        /// Without an argument the measurement is paired with itself, giving an auto spectrum; with
        /// an argument it gives a cross spectrum. The result is always a clone. When validation
        /// fails, the clone comes back unchanged apart from a logged warning.
        /// </summary>
        public INetMeasurement PSD(INetMeasurement inmN = null)
        {
            if (inmN == null)
                inmN = this;

            var result = (CNetMeasurement)Clone();
            if (CheckIfMeasurementsAreValid(inmN))
            {
                // The sample count is set before the calculation, because CalcPowerSpectrumDensity
                // loops up to FileSamples.
                result.FileSamples = MinimumFileSamples(this, inmN);

                result.CalcPowerSpectrumDensity(inmN);

                // The header is rewritten before the unit adaptation, so the result is marked as a
                // PSD with both channels filled.
                result.AdaptHeader4PSD(inmN);
                result.AdaptDimension(Computation.PowerSpectrumDensity, inmN);
            }
            else
            {
                Logger.Warn($"Different function types: '{FunctionType} != {inmN.FunctionType}'");
            }

            return result;
        }

        /// <summary>
        /// Both measurements must have an accepted function type, start at X = 0, use the "1/s" X
        /// dimension, and match in Size and XIncrement. XIncrement is compared with exact float
        /// equality.
        /// </summary>
        private bool CheckIfMeasurementsAreValid(INetMeasurement inmN)
        {
            // valid input measurements: Level, Power, Voltage, Acceleration
            if (((this.FunctionType == FunctionType.FTYPE_SOUND_PWR_LVL) ||
                 (this.FunctionType == FunctionType.FTYPE_AUTOPOWER) ||
                 (this.FunctionType == FunctionType.FTYPE_SPECTRUM) ||
                 (this.FunctionType == FunctionType.FTYPE_SPECTRUM)) &&
                 ((inmN.FunctionType == FunctionType.FTYPE_SOUND_PWR_LVL) ||
                 (inmN.FunctionType == FunctionType.FTYPE_AUTOPOWER) ||
                 (inmN.FunctionType == FunctionType.FTYPE_SPECTRUM) ||
                 (inmN.FunctionType == FunctionType.FTYPE_SPECTRUM)))
            {
                if ((this.XStart != 0) || (inmN.XStart != 0))
                    return false;
                if ((this.XDimension != "1/s") || (inmN.XDimension != "1/s"))
                    return false;
                if (this.Size != inmN.Size)
                    return false;
                if (this.XIncrement != inmN.XIncrement)
                    return false;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Computes conj(this)·other per sample, scaled by 1/XIncrement and
        /// 1/(2·BandwidthCorrectionFactor). With a+bi and c+di, the real part is ac+bd and the
        /// imaginary part is ad-bc. For example, XIncrement 0.5 and a correction factor of 1.5
        /// multiply each product by 2·(1/3) = 2/3.
        /// </summary>
        private void CalcPowerSpectrumDensity(INetMeasurement inmN)
        {
            float factor = 1 / (2 * this.BandwidthCorrectionFactor);

            float helpFactor = 1 / this.XIncrement;

            // A real input (an autopower, say) has no imaginary part; it is taken as zero.
            float[] YIReal = this.YRealArray;
            float[] YIImag = this.YImagArray ?? new float[YIReal.Length];
            float[] YIIReal = inmN.YRealArray;
            float[] YIIImag = inmN.YImagArray ?? new float[YIIReal.Length];

            // New arrays are allocated so that the inputs, which may be the same arrays when
            // paired with itself, are not overwritten mid-loop. Entries past FileSamples stay
            // zero.
            float[] YReal = new float[YIReal.Length];
            float[] YImag = new float[YIReal.Length];

            for (int i = 0; i < this.FileSamples; i++)
            {
                YReal[i] = ((YIReal[i] * YIIReal[i] + YIImag[i] * YIIImag[i]) * helpFactor) * factor;

                YImag[i] = ((YIReal[i] * YIIImag[i] - YIImag[i] * YIIReal[i]) * helpFactor) * factor;
            }

            this.YRealArray = YReal;
            this.YImagArray = YImag;
        }
        #endregion INetMeasurement Members

        #region AXAWE
        /// <summary>
        /// Reference must take the old Response before Response is replaced by the other
        /// measurement's, otherwise both fields would end up with the second channel.
        /// </summary>
        private void AdaptHeader4PSD(INetMeasurement inmN)
        {
            this.FunctionType = FunctionType.FTYPE_PSD;
            this.Reference = this.Response;
            this.ReferenceChannel = this.ResponseChannel;
            this.Response = inmN.Response;
            this.ResponseChannel = inmN.ResponseChannel;
        }

        /// <summary>
        /// Squareroot of each y value.
        /// </summary>
        /// <returns></returns>
        public INetMeasurement SQR()
        {
            float factorAmp;
            float factorPhase;

            for (var i = 0; i < FileSamples; i++)
            {
                factorAmp = Amplitude(i);
                factorPhase = Phase(i);

                if (this.Complex)
                {
                    YRealArray[i] = factorAmp * (float)Math.Cos(factorPhase);
                    YImagArray[i] = factorAmp * (float)Math.Sin(factorPhase);
                }
                else
                {
                    YReal[i] = YRealArray[i] > 0 ? factorAmp * (float)Math.Cos(factorPhase) : 0;
                }
            }

            AdaptHeader4SQR();
            AdaptDimensions4SQR();

            return this;
        }

        /// <summary>
        /// Only the name changes; the samples are already set.
        /// </summary>
        private void AdaptHeader4SQR()
        {
            this.Name = "Sqr()";
        }

        private void AdaptDimensions4SQR()
        {
        }

        #region Operators

        /// <summary>
        /// Subtract one Measurement from this.
        /// </summary>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Subtract(INetMeasurement inmN)
        {
            if (inmN == null)
            {
                Logger.Error("Parameter (INetMeasurement) must not be null.");
                return null;
            }

            var result = (CNetMeasurement)Subtract(this, inmN);

            return result;
        }

        /// <summary>
        /// Subtract a real scalar from this.
        /// </summary>
        /// <param name="aScalar"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Subtract(float aScalar, INetMeasurement inmN)
        {
            var result = ((CNetMeasurement)inmN).CreateResultCNetMeasurement(inmN);

            for (var i = 0; i < result.FileSamples; ++i)
            {
                result.YRealArray[i] -= aScalar;
            }

            return result;
        }

        /// <summary>
        /// Subtract a complex scalar from this.
        /// </summary>
        /// <param name="aRealScalar"></param>
        /// <param name="anImagScalar"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Subtract(float aRealScalar, float anImagScalar, INetMeasurement inmN)
        {
            // The result is forced complex so the imaginary scalar has an array to subtract from.
            var result = ((CNetMeasurement)inmN).CreateComplexResultCNetMeasurement();

            for (var i = 0; i < result.FileSamples; ++i)
            {
                result.YRealArray[i] -= aRealScalar;
                result.YImagArray[i] -= anImagScalar;
            }

            return result;
        }

        /// <summary>
        /// Subtract two measurements.
        /// </summary>
        /// <param name="inmA"></param>
        /// <param name="inmB"></param>
        /// <returns></returns>
        public INetMeasurement Subtract(INetMeasurement inmA, INetMeasurement inmB)
        {
            var result = ((CNetMeasurement)inmA).CreateResultCNetMeasurement(inmB);

            for (var i = 0; i < result.FileSamples; ++i)
            {
                result.YRealArray[i] -= inmB.YRealArray[i];
            }

            if (result.Complex && inmB.Complex)
            {
                for (var i = 0; i < result.FileSamples; ++i)
                {
                    result.YImagArray[i] -= inmB.YImagArray[i];
                }
            }

            return result;
        }

        /// <summary>
        /// Subtract a complex scalar from this.
        /// </summary>
        /// <param name="aComplex"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Subtract(System.Numerics.Complex aComplex, INetMeasurement inmN)
        {
            // The double parts are narrowed to float, while the Complex32 overload below passes
            // its float parts directly.
            return Subtract((float)aComplex.Real, (float)aComplex.Imaginary, inmN);
        }

        public INetMeasurement Subtract(Complex32 aComplex, INetMeasurement inmN)
        {
            return Subtract(aComplex.Real, aComplex.Imaginary, inmN);
        }

        public INetMeasurement Subtract(float aScalar)
        {
            return Subtract(aScalar, this);
        }

        /// <summary>
        /// Wraps the raw arrays as a complex measurement shaped like this one, with FileSamples
        /// taken from aRealArray, and subtracts it element-wise.
        /// </summary>
        public INetMeasurement Subtract(float[] aRealArray, float[] anImagArray)
        {
            var cnmN = CreateComplexResultCNetMeasurement();

            cnmN.YRealArray = aRealArray;
            cnmN.YImagArray = anImagArray;
            cnmN.FileSamples = aRealArray.Length;


            return Subtract(this, cnmN);
        }

        public INetMeasurement Subtract(float aRealScalar, float anImagScalar)
        {
            return Subtract(aRealScalar, anImagScalar, this);
        }

        public INetMeasurement Subtract(System.Numerics.Complex aComplex)
        {
            return Subtract((float)aComplex.Real, (float)aComplex.Imaginary, this);
        }

        public INetMeasurement Subtract(Complex32 aComplex)
        {
            return Subtract(aComplex.Real, aComplex.Imaginary, this);
        }

        /// <summary>
        /// Operator override for subtracting two measurements.
        /// </summary>
        /// <param name="cnmA"></param>
        /// <param name="cnmB"></param>
        /// <returns></returns>
        public static INetMeasurement operator -(CNetMeasurement cnmA, CNetMeasurement cnmB)
        {
            // Returns a new object; neither operand is changed.
            return cnmA.Subtract(cnmA, cnmB);
        }

        /// <summary>
        /// Operator override for subtracting a measurement from a scalar.
        /// </summary>
        /// <param name="aScalar"></param>
        /// <param name="cnmN"></param>
        /// <returns></returns>
        public static INetMeasurement operator -(float aScalar, CNetMeasurement cnmN)
        {
            // scalar - m is formed as scalar + (-1·m). For example, 5 - 2 becomes 5 + (-2) = 3,
            // and the negation goes through the scalar multiply operator, which builds a copy.
            return cnmN.Add(aScalar, -1f * cnmN);
        }

        /// <summary>
        /// Operator override for subtracting a scalar from a measurement.
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aScalar"></param>
        /// <returns></returns>
        public static INetMeasurement operator -(CNetMeasurement cnmN, float aScalar)
        {
            // Goes through Subtract(float, inmN), so only the real part is shifted.
            return cnmN.Subtract(aScalar, cnmN);
        }
        public static INetMeasurement operator -(CNetMeasurement cnmN, double aScalar)
        {
            return cnmN.Subtract((float)aScalar, cnmN);
        }
        public static INetMeasurement operator -(double aScalar, CNetMeasurement cnmN)
        {
            // The double scalar is narrowed to float and the same negate-then-add route is taken.
            return cnmN.Add((float)aScalar, -1f * cnmN);
        }

        /// <summary>
        /// Operator override for subtracting a complex scalar from a measurement.
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aComplexScalar"></param>
        /// <returns></returns>
        public static INetMeasurement operator -(CNetMeasurement cnmN, System.Numerics.Complex aComplexScalar)
        {
            return cnmN.Subtract(aComplexScalar, cnmN);
        }

        public static INetMeasurement operator -(System.Numerics.Complex aComplexScalar, CNetMeasurement cnmN)
        {
            // Complex scalar minus measurement also negates the measurement first and then adds
            // the scalar.
            return cnmN.Add(aComplexScalar, -1f * cnmN);
        }

        /// <summary>
        /// Operator override for subtracting a complex scalar from a measurement.
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aComplexScalar"></param>
        /// <returns></returns>
        public static INetMeasurement operator -(CNetMeasurement cnmN, Complex32 aComplexScalar)
        {
            return cnmN.Subtract(aComplexScalar, cnmN);
        }

        public static INetMeasurement operator -(Complex32 aComplexScalar, CNetMeasurement cnmN)
        {
            return cnmN.Add(aComplexScalar, -1f * cnmN);
        }

        #endregion Operators

        /// <summary>
        /// Multiply this with a weighting function.
        /// </summary>
        /// <param name="aWeightingType"></param>
        /// <returns></returns>
        public INetMeasurement WeightingFunction(WeightingType aWeightingType)
        {
            //check if value in range of enum
            var isFrequencyAxis = HasFrequencyXAxis();
            // Rejects an undefined enum value, or an X dimension that HasFrequencyXAxis marks as
            // not a frequency axis, and returns null. Only the second case logs the extra axis
            // message.
            if ((Enum.IsDefined(typeof(WeightingType), aWeightingType) == false) ||
                (!isFrequencyAxis.HasValue))
            {
                Logger.Error($"Weighting type {aWeightingType} is invalid; valid types '{string.Join("|", Enum.GetNames(typeof(WeightingType)))}'");
                if (!isFrequencyAxis.HasValue)
                    Logger.Error($"INetMeasurement object has no frequency XAxis'");

                return null;
            }

            // The function type is set before CalcAcousticWeight, because that method reads
            // FunctionType to choose the power factor.
            FunctionType = FunctionType.FTYPE_WEIGHTING;
            AcousticWeighting = aWeightingType.ToString();

            // The value from HasFrequencyXAxis decides whether the frequencies are divided by 2π.
            GetFrequencies(isFrequencyAxis.Value);                      // klaert y-Array Frequencys als Frequency (hz)
            CalcAcousticWeight(aWeightingType);                         // tauscht y-Array Frequenzen gegen Gewichtungswerte aus
            AdaptHeader4WeightingFunction();
            AdaptDimensions4WeightingFunction();

            return this;
        }

        /// <summary>
        /// Fill y-Array with Frequenzy-Values 
        /// </summary>
        private void GetFrequencies(int rad)
        {
            float factor = 1;
            // This uses the same scaling as GetFactor2Hz: 1/(2π), times Order when Order is
            // between 0 and 1000.
            if (rad == 1)
            {
                factor = (float)(1 / (8 * Math.Atan(1))); // 2 * PI
                if (Order > 0 && Order < 1000)
                {
                    factor *= Order;
                }
            }

            if (XAxisType == AxisType.AXIS_EQUIDISTANT)
            {
                for (var i = 0; i < FileSamples; i++)
                {
                    YRealArray[i] = factor * (XStart + i * XIncrement);
                }
            }
            else if (XAxisType == AxisType.AXIS_LOGARITHMIC)
            {
                for (var i = 0; i < FileSamples; i++)
                {
                    YRealArray[i] = factor * (XStart * (float)Math.Pow(XIncrement, i));
                }
            }
            else if (XArray != null)
            {
                for (var i = 0; i < FileSamples; i++)
                {
                    YRealArray[i] = factor * XArray[i];
                }
            }
            else
            {
                for (var i = 0; i < FileSamples; i++)
                {
                    YRealArray[i] = factor * i;
                }
            }
        }

        /// <summary>
        /// Calculates the dB values for each frequency of acoustic weighting functions.
        /// </summary>
        /// <param name="aWeightingType"></param>
        private void CalcAcousticWeight(WeightingType aWeightingType)
        {
            var PowerFactorT = PowerFactor(FunctionType);

            List<double> weightValues = CollectionWeightValueLists[aWeightingType];

            double percentage = 5.0 / 4;
            double freq;
            int indexA;
            double xi, xa, xo, valuea, interpolation;

            for (var i = 0; i < FileSamples; i++)
            {
                freq = YRealArray[i];

                // Check Frequenz-Area of Weighting-Array
                if (freq < 10 / percentage || freq > 100000 * percentage)
                {
                    YRealArray[i] = 0;
                }
                else
                {// get Position in Weight-Tables 
                    // The index is floor(10·(log10 f - 1)), which places 10 at 0 and advances ten
                    // per decade. For example, f = 1000 gives floor(10·2) = 20.
                    indexA = (int)Math.Floor(10 * (Math.Log10(freq) - 1));                  // overwrite position in WeightVal
                    // Clamping to 0 … Count-2 keeps indexA+1 valid. Frequencies between 8 and 10
                    // give -1, which becomes 0, so the line is extended below the first table
                    // point.
                    indexA = indexA < 0 ? 0 : indexA >= WeightFrequency.Count() - 1 ? WeightFrequency.Count() - 2 : indexA;     // for negativ or underrun values                                                      // limit of weight tables

                    xi = Math.Log10(freq);                  // interpolation value
                    xa = Math.Log10(WeightFrequency[indexA]);
                    xo = Math.Log10(WeightFrequency[indexA + 1]);
                    valuea = weightValues[indexA];
                    var value = weightValues[indexA + 1];

                    // interpolation
                    interpolation = valuea + (xi - xa) * (value - valuea) / (xo - xa);

                    // register value for new frequency
                    YRealArray[i] = (float)Math.Pow(10, PowerFactorT * interpolation);
                }
            }
        }

        /// <summary>
        /// Returns null when the X dimension is known but its exponent pattern differs: index 1
        /// must be -1, and indices 0, 2–6 and 9 must be zero. Otherwise it returns the exponent at
        /// index 7. An unresolved or unknown dimension yields 0.
        /// </summary>
        private int? HasFrequencyXAxis()
        {
            int? ret = 0;
            var CodeExp = UnitTableService.Dimensions().GetDimensionByFormula(XDimension);
            if (CodeExp != null)
            {
                if (CodeExp.IsUnknown == false) // is frequency... needed to be saved for other calculations like Window()
                {
                    var codes = CodeExp.CodeExponents;
                    if (codes[0] != 0 || codes[1] != -1 || codes[2] != 0 || codes[3] != 0 || codes[4] != 0 || codes[5] != 0 || codes[6] != 0 || codes[9] != 0)
                        ret = null;
                    else // is hertz
                        ret = codes[7];
                }
            }

            return ret;
        }

        /// <summary>
        /// After weighting the curve is real-only, so the complex flag is cleared and the imaginary
        /// array is dropped.
        /// </summary>
        private void AdaptHeader4WeightingFunction()
        {
            this.Complex = false;
            this.YImagArray = null;
        }

        /// <summary>
        /// Registers a new, default-constructed Dimension with the unit table service.
        /// </summary>
        private void AdaptDimensions4WeightingFunction()
        {
            var dim = new CALDAZA.Common.UnitTableLibrary.Dimension();
            UnitTableService.Dimensions().Add(dim);
        }

        #endregion AXAWE

        #region AXPSE

        /// <summary>
        /// Create a valid measurement array of white noise.
        /// </summary>
        /// <returns></returns>
        public INetMeasurement WhiteNoise()
        {
            float aSamplingFrequency = 2.0f;
            float aStartFrequencyFactor = 0.0f;
            float aEndFrequencyFactor = 0.5f;
            float aDesiredVrms = 1.0f;
            float aBurstFraction = 1.0f;

            var helpMeasurement = (CNetMeasurement)this.Clone();
            float maxValue = helpMeasurement.CalcWhiteNoise(aSamplingFrequency,
                                  aStartFrequencyFactor,
                                   aEndFrequencyFactor,
                                    aDesiredVrms,
                                    aBurstFraction);

            helpMeasurement.AdaptHeaderCommon(FunctionType.FTYPE_TIME);

            return helpMeasurement;
        }

        /// <summary>
        /// Builds a half spectrum with equal magnitude and random phase between the start and end
        /// bins, rewrites it in place, and inverse-transforms it into YRealArray. For Size 8,
        /// complexDataSize is 5 and the end bin is ceil(1·8/2) = 4. The amplitude is sqrt(1/5) per
        /// bin.
        /// </summary>
        private float CalcWhiteNoise(float aSamplingFrequency,
                               float aStartFrequencyFactor,
                               float aEndFrequencyFactor,
                               float aDesiredVrms,
                               float aBurstFraction)
        {
            float startFrequency = aStartFrequencyFactor * aSamplingFrequency;
            float endFrequency = aEndFrequencyFactor * aSamplingFrequency;
            long complexDataSize = Size / 2 + 1;
            float[] data = new float[2 * complexDataSize];

            double dRangeStartFrequencyIndex = startFrequency * Size / aSamplingFrequency;
            long rangeStartFrequencyIndex = (long)Math.Floor(dRangeStartFrequencyIndex);
            // The start bin is clamped to the range 0 … complexDataSize-1.
            rangeStartFrequencyIndex = rangeStartFrequencyIndex < 0 ? 0 : rangeStartFrequencyIndex > complexDataSize - 1 ? complexDataSize - 1 : rangeStartFrequencyIndex;
            double dRangeEndFrequencyIndex = endFrequency * Size / aSamplingFrequency;
            long rangeEndFrequencyIndex = (long)Math.Ceiling(dRangeEndFrequencyIndex);
            // The end bin is clamped to lie between the start bin and the last half-spectrum bin.
            rangeEndFrequencyIndex = rangeEndFrequencyIndex < rangeStartFrequencyIndex ? rangeStartFrequencyIndex : rangeEndFrequencyIndex > complexDataSize - 1 ? complexDataSize - 1 : rangeEndFrequencyIndex;

            // Each of the (end-start+1) bins gets the same magnitude, so their squared sum equals
            // aDesiredVrms.
            double amplitude = Math.Sqrt(aDesiredVrms / (double)(rangeEndFrequencyIndex - rangeStartFrequencyIndex + 1));

            System.Random rand = new System.Random();

            // The first and last bins get zero phase, so their values stay purely real.
            data[0] = (float)(amplitude * Math.Cos(0));            // Real part
            data[1] = (float)(amplitude * Math.Sin(0));            // Imaginary part
            for (long ff = rangeStartFrequencyIndex + 1; ff < rangeEndFrequencyIndex; ff++)
            {
                double randomPhaseAngle = 2 * Math.PI * rand.NextDouble();
                data[2 * ff] = (float)(amplitude * Math.Cos(randomPhaseAngle));
                data[2 * ff + 1] = (float)(amplitude * Math.Sin(randomPhaseAngle));
            }
            data[2 * rangeEndFrequencyIndex] = (float)(amplitude * Math.Cos(0));           // Real part
            data[2 * rangeEndFrequencyIndex + 1] = (float)(amplitude * Math.Sin(0));   // Imaginary part

            // Moves each interleaved pair one slot left and halves it. The loop reads indices 2ii
            // and 2ii+1, which are still unchanged at that point. For Size 8: data[1] = data[2]/2,
            // data[2] = data[3]/2, and so on up to data[6].
            for (long ii = 1; ii < complexDataSize - 1; ii++)
            {
                data[2 * ii - 1] = 0.5f * data[2 * ii];
                data[2 * ii] = 0.5f * data[2 * ii + 1];
            }

            // The real value of the last bin is copied to index 2·(complexDataSize-1)-1, which is
            // 7 for Size 8.
            data[2 * (complexDataSize - 1) - 1] = data[2 * (complexDataSize - 1)];
            FFT ifft = new FFT();

            IData fftData = new Data(data);
            IData dataOut;

            // If the inverse transform reports failure, YRealArray is left untouched.
            if (ifft.Inverse(fftData, out dataOut) == false)
                return 0;

            // Rounds Size·aBurstFraction to the nearest whole number and caps it at Size. Samples
            // after that count are zeroed, so a fraction of 0.5 with Size 8 keeps 4 samples.
            long helpVar = (long)(Size * aBurstFraction + 0.5f);
            long maxSize = Math.Min(helpVar, Size);

            float maxValue = 0;

            for (int nn = 0; nn < maxSize; nn++)
            {
                YRealArray[nn] = dataOut.YReal[nn];

                maxValue = Math.Max(maxValue, Math.Abs(dataOut.YReal[nn]));
            }

            for (long nn = maxSize; nn < Size; nn++)
            {
                YRealArray[nn] = 0;
            }

            return 0;
        }
        #endregion AXPSE

        #region WINDOWIN+G

        /// <summary>
        /// Apply the window of this measurement's window type to a copy of it.
        /// </summary>
        /// <returns></returns>
        public INetMeasurement Window()
        {
            var result = (CNetMeasurement)Clone();
            // An undefined window type, or one missing from WindowParameters, falls back to
            // Hanning on the clone.
            result.WindowType = Enum.IsDefined(typeof(WindowType), result.WindowType) && WindowParameters.ContainsKey(result.WindowType) ? result.WindowType : WindowType.WIN_HANNING;

            // The height is computed with the clone's previous bandwidth correction factor, so it
            // must come before that factor is replaced on the next line.
            float windowHeight = TheWindowHeight(result.WindowType, result.BandwidthCorrectionFactor);
            result.BandwidthCorrectionFactor = TheBandWidthCorrectionFactor(result.WindowType);

            float windowParameter = WindowParameter;
            float overlap = 0f;
            bool considerForcedExpWindow = false;
            float forcedExpWindowHeight = 0f;

            // This checks this instance's window type, not the possibly replaced one on the clone.
            // Only a uniform window picks up the overlap and the forced exponential settings.
            if (WindowType == WindowType.WIN_UNIFORM)
            {
                overlap = Overlap;
                // The forced exponential window is used when the config value is "1"; a missing
                // setting also defaults to "1".
                considerForcedExpWindow = string.Equals(XMLUse.Current.ReadValueFromConfigSettings("Computation-New-Exponential-Force-Window-Flag", "1"), "1");
                forcedExpWindowHeight = ForceExponentialParameter;
            }

            // The header and unit are adapted after the samples are windowed, marking the clone as
            // a window function.
            result.CalcWindow(windowHeight, windowParameter, overlap, considerForcedExpWindow, forcedExpWindowHeight);
            result.AdaptHeaderCommon(FunctionType.FTYPE_WINDOW);
            result.AdaptDimension(Computation.Window, null);

            return result;
        }

        #endregion WINDOWIN+G
    }
}
