/*
 * Unit tests for CNetMeasurement: point-by-point arithmetic with scalars, real and complex
 * operands; histograms; unit dimensions; axes; concatenation; spectral functions; FFT; phase
 * unwrapping; weighting; and integration. Every measurement comes from the Signal helper, and most
 * tests also assert that the operands' arrays are unchanged afterwards. The expected values are
 * small enough to be worked out by hand, as the comments below show.
 */
using System;
using System.Linq;
using System.Numerics;
using CALDAZA.Common.UnitTableLibrary;
using ELSAVIO.Common.Enums;
using lorbeVio;
using lorbeVio.DSP;
using zalteNia;
using Xunit;

namespace BusinessObjects.Tests
{
    public class MeasurementTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test fails at once if
        /// Install.CommonUserPath is null.
        /// </summary>
        public MeasurementTests()
        {
            Assert.NotNull(Install.CommonUserPath);
        }

        /// <summary>
        /// Builds an equidistant time function of y.Length points, with point i at i * xIncrement
        /// because XStart is 0.
        /// </summary>
        private static CNetMeasurement Signal(float[] y, float xIncrement, string xDimension = "s")
        {
            var m = new CNetMeasurement();
            m.Size = y.Length;
            m.FunctionType = FunctionType.FTYPE_TIME;
            m.XAxisType = AxisType.AXIS_EQUIDISTANT;
            m.XStart = 0;
            m.XIncrement = xIncrement;
            m.XDimension = xDimension;
            m.YRealArray = y;
            return m;
        }

        [Fact]
        public void Measurements_add_and_subtract_point_by_point()
        {
            var a = Signal(new float[] { 1, 2, 3, 4 }, 0.5f);
            var b = Signal(new float[] { 10, 20, 30, 40 }, 0.5f);

            Assert.Equal(new float[] { 11, 22, 33, 44 }, (a + b).YRealArray);
            Assert.Equal(new float[] { 9, 18, 27, 36 }, (b - a).YRealArray);
            Assert.Equal(new float[] { 9, 18, 27, 36 }, b.Subtract(a).YRealArray);
            // Only the first three points are compared because, as the overall-level test shows,
            // Multiply's last point holds a level rather than a product.
            Assert.Equal(new float[] { 10, 40, 90 }, b.Multiply(a).YRealArray.Take(3));
        }

        [Fact]
        public void Product_and_histogram_are_built_on_a_deep_copy()
        {
            var a = Signal(new float[] { 1, 2, 2, 3 }, 1);

            Assert.Equal(new float[] { 1, 4, 4, 9 }, (a * a).YRealArray);
            Assert.Equal(new float[] { 1, 3, 0 }, a.Histogram(3, 0.5f, 3.5f).YRealArray);
            // The source array is still { 1, 2, 2, 3 } after both the product and the histogram,
            // so neither wrote into it.
            Assert.Equal(new float[] { 1, 2, 2, 3 }, a.YRealArray);
        }

        [Fact]
        public void Histogram_counts_from_zero_finds_its_own_range_and_adds_new_values()
        {
            var a = Signal(new float[] { 1, 2, 3 }, 1);

            var histogram = (CNetMeasurement)a.Histogram(3, 0.5f, 3.5f);
            Assert.Equal(new float[] { 1, 2, 0 }, histogram.YRealArray);
            // HistogramAdd counts a's values again on top of the existing bins: { 1, 2, 0 } + { 1,
            // 2, 0 } = { 2, 4, 0 }.
            Assert.Equal(new float[] { 2, 4, 0 }, histogram.HistogramAdd(a).YRealArray);
            // With min and max both 0, the range is taken from the data, here -2 to 3.
            Assert.Equal(new float[] { 0, 1, 1, 1, 0 }, Signal(new float[] { 1, -2, 3 }, 1).Histogram(5, 0, 0).YRealArray);
        }

        [Fact]
        public void Scalar_plus_or_minus_a_measurement_gives_a_new_one()
        {
            var a = Signal(new float[] { 1, 2, 3 }, 1);

            Assert.Equal(new float[] { 3, 4, 5 }, (2f + a).YRealArray);
            Assert.Equal(new float[] { 1, 0, -1 }, (2f - a).YRealArray);
            Assert.Equal(new float[] { -1, 0, 1 }, (a - 2f).YRealArray);
            // Checks that a is untouched after the three scalar operations: 2 + a, 2 - a and a -
            // 2.
            Assert.Equal(new float[] { 1, 2, 3 }, a.YRealArray);
        }

        [Fact]
        public void An_unknown_new_dimension_clears_the_storage_unit_of_the_old_one()
        {
            var a = Signal(new float[] { 1, 2 }, 1);
            Assert.Equal("s", a.StorageUnitX);

            a.XDimension = "no such dimension";
            // Y is first given a known dimension, so the next line proves the storage unit is
            // cleared rather than never set.
            a.YDimension = "1/s";
            a.YDimension = "no such dimension";

            Assert.Equal("", a.StorageUnitX);
            Assert.Equal("", a.StorageUnitY);
        }

        [Fact]
        public void A_non_uniform_x_axis_follows_a_new_type_start_and_increment()
        {
            var a = Signal(new float[] { 1, 2, 3 }, 0.5f);
            a.XAxisType = AxisType.AXIS_ARBITRARY;
            // With an arbitrary axis, X[1] is computed from start and increment: 0 + 0.5, then 1 +
            // 0.5 = 1.5, then 1 + 2 = 3.
            Assert.Equal(0.5f, a.X[1]);

            a.XStart = 1;
            Assert.Equal(1.5f, a.X[1]);
            a.XIncrement = 2;
            Assert.Equal(3f, a.X[1]);
        }

        [Fact]
        public void The_magnitude_array_follows_a_new_size()
        {
            var a = Signal(new float[] { 3, 0 }, 1);
            a.Complex = true;
            a.YImagArray = new float[] { 4, 0 };
            // The magnitude of 3 + 4i is 5.
            Assert.Equal(new float[] { 5, 0 }, a.YArray);

            a.Size = 3;

            // Growing Size pads the magnitude array with zeros.
            Assert.Equal(new float[] { 5, 0, 0 }, a.YArray);
        }

        [Fact]
        public void Concatenating_takes_a_measurement_without_x_values_or_imaginary_part()
        {
            var a = Signal(new float[] { 1, 2 }, 1);
            var readBack = Signal(new float[] { 3, 4 }, 1);
            // Simulates a measurement whose X values were never filled in.
            readBack.XArray = null;
            var complex = Signal(new float[] { 5, 6 }, 1);
            complex.Complex = true;
            complex.YImagArray = new float[] { 1, 1 };

            Assert.Equal(new float[] { 1, 2, 3, 4 }, a.Concatenate(readBack).YRealArray);
            // The real operand contributes zero imaginary parts to the concatenation.
            Assert.Equal(new float[] { 1, 1, 0, 0 }, complex.Concatenate(a).YImagArray);
        }

        [Fact]
        public void Psd_of_a_velocity_autopower_is_in_m2_per_s_and_keeps_an_unknown_dimension()
        {
            var velocity = Signal(new float[] { 1, 2 }, 1, "1/s");
            velocity.FunctionType = FunctionType.FTYPE_AUTOPOWER;
            velocity.YDimension = "m/s";
            var unknown = Signal(new float[] { 1, 2 }, 1, "1/s");
            unknown.FunctionType = FunctionType.FTYPE_AUTOPOWER;

            // (m/s)² divided by the 1/s frequency unit gives m2/s; the unknown case never sets a Y
            // dimension and comes back empty.
            Assert.Equal("m2/s", velocity.PSD().YDimension);
            Assert.Equal("", unknown.PSD().YDimension);
        }

        [Fact]
        public void Coherence_keeps_only_the_points_all_three_spectra_share()
        {
            var cross = Signal(new float[] { 3, 3, 3, 3 }, 1, "1/s");
            cross.FunctionType = FunctionType.FTYPE_CROSSPSD;
            cross.Complex = true;
            cross.YImagArray = new float[] { 4, 4, 4, 4 };
            var autoA = Signal(new float[] { 5, 5 }, 1, "1/s");
            autoA.FunctionType = FunctionType.FTYPE_PSD;
            var autoB = Signal(new float[] { 5, 5, 5, 5, 5, 5 }, 1, "1/s");
            autoB.FunctionType = FunctionType.FTYPE_PSD;

            // |3 + 4i|² = 25 = 5 × 5, so coherence is 1; the length follows the shortest of the
            // three spectra: 2 with autoA, 4 with autoB.
            Assert.Equal(new float[] { 1, 1 }, cross.Coherence(autoA, autoB).YRealArray);
            Assert.Equal(new float[] { 1, 1, 1, 1 }, cross.Coherence(autoB, autoB).YRealArray);
        }

        [Fact]
        public void The_overall_level_of_a_product_is_its_rms()
        {
            var a = Signal(new float[] { 3, 4, 0 }, 1);
            var one = Signal(new float[] { 1, 1, 1 }, 1);

            INetMeasurement product = a.Multiply(one);

            // 12.5 = (3² + 4²) / 2, the mean square of the two products before the last point.
            Assert.Equal((float)Math.Sqrt(12.5), product.YRealArray[2], 4);
        }

        [Fact]
        public void A_loudness_divided_by_a_number_stays_a_loudness()
        {
            var loudness = Signal(new float[] { 1, 2 }, 1);
            var codes = new int[10];
            codes[9] = 25;
            // Adds a Loudness dimension to the unit table and uses its formula as the Y dimension.
            loudness.YDimension = loudness.UnitTableService.Dimensions().Add(new Dimension(loudness.UnitTableService.UnitTable(), codes) { Name = "Loudness" }).Formula;
            var number = Signal(new float[] { 3, 4 }, 1);
            number.YDimension = "1";

            // Dividing by the dimensionless "1" keeps the loudness unit.
            Assert.Equal("Sones", loudness.Divide(number).YDimension);
        }

        [Fact]
        public void White_noise_is_a_time_signal_of_the_same_size()
        {
            var a = Signal(new float[8], 0.125f);

            INetMeasurement noise = a.WhiteNoise();

            Assert.Equal(FunctionType.FTYPE_TIME, noise.FunctionType);
            Assert.Equal(8, noise.YRealArray.Length);
            // The input is all zeros, so any non-zero point shows the noise was generated, not
            // copied.
            Assert.Contains(noise.YRealArray, y => y != 0);
            Assert.Equal(new float[8], a.YRealArray);
        }

        [Fact]
        public void A_real_and_a_complex_measurement_combine_in_either_order()
        {
            var a = Signal(new float[] { 1, 2 }, 1);
            var b = Signal(new float[] { 3, 4 }, 1);
            b.Complex = true;
            b.YImagArray = new float[] { 1, 1 };

            // The real operand adds no imaginary part, so b's { 1, 1 } survives.
            Assert.Equal(new float[] { 1, 1 }, (b + a).YImagArray);
            Assert.Equal(new float[] { 2, 2 }, (b - a).YRealArray);
            Assert.Equal(new float[] { 1, 1 }, (b - a).YImagArray);
            // The imaginary part is a's real values times b's imaginary { 1, 1 }, giving { 1, 2 }
            // in both orders.
            Assert.Equal(new float[] { 1, 2 }, (a * b).YImagArray);
            Assert.Equal(new float[] { 1, 2 }, (b * a).YImagArray);
        }

        [Fact]
        public void Multiplying_by_a_complex_scalar_is_the_complex_product()
        {
            var a = Signal(new float[] { 1, 2 }, 1);
            a.Complex = true;
            a.YImagArray = new float[] { 1, 0 };

            // (1 + i)·i = -1 + i and 2·i = 2i, giving real { -1, 0 } and imaginary { 1, 2 }.
            INetMeasurement product = a * new Complex(0, 1);

            Assert.Equal(new float[] { -1, 0 }, product.YRealArray);
            Assert.Equal(new float[] { 1, 2 }, product.YImagArray);
        }

        [Fact]
        public void Fft_of_a_sine_and_back_gives_the_sine()
        {
            const int n = 64;
            // 64 samples at 1/64 s cover one second holding four full cycles.
            var sine = Enumerable.Range(0, n).Select(i => (float)Math.Sin(2 * Math.PI * 4 * i / n)).ToArray();
            var time = Signal(sine, 1f / n);

            INetMeasurement spectrum = time.FFT();
            Assert.NotNull(spectrum);
            // The frequency step is 1 / (n · dt) = 1 / (64 · 1/64) = 1 Hz.
            Assert.Equal(1f, spectrum.XIncrement, 4);
            Assert.Equal("Hz", spectrum.UnitX);
            // Transforming the spectrum again returns to the time domain with the original step
            // and dimension.
            INetMeasurement back = ((CNetMeasurement)spectrum).FFT();

            Assert.NotNull(back);
            Assert.Equal(FunctionType.FTYPE_TIME, back.FunctionType);
            Assert.Equal(1f / n, back.XIncrement, 6);
            Assert.Equal("s", back.XDimension);
            for (int i = 0; i < n; i++)
                Assert.Equal(sine[i], back.YRealArray[i], 3);
        }

        [Fact]
        public void Fft_keeps_an_x_dimension_missing_from_the_unit_table()
        {
            var time = Signal(new float[] { 1, 0, -1, 0 }, 0.25f, "no such dimension");

            INetMeasurement spectrum = time.FFT();

            Assert.NotNull(spectrum);
            Assert.Equal("no such dimension", spectrum.XDimension);
        }

        [Fact]
        public void Phase_is_unwrapped_in_the_direction_of_the_jump()
        {
            // -170 after 170 is a jump of -340, so 360 is added, giving 190 and then 210; 175
            // after -150 jumps by +325, so the offset drops back and 175 stays.
            Assert.Equal(new double[] { 170, 190, 210, 175 }, UnwrapPhase.Degrees(new double[] { 170, -170, -150, 175 }));
            // -3 and -2.6 each get 2π added; the jump from -2.6 to 3.05 then removes that offset,
            // leaving 3.05.
            Assert.Equal(3.05, UnwrapPhase.Radians(new double[] { 3, -3, -2.6, 3.05 })[3], 6);
        }

        [Fact]
        public void A_weighting_is_0_dB_at_1_kHz_and_minus_19_dB_at_100_Hz()
        {
            // 11 points every 100 Hz from 0 put index 1 at 100 Hz and index 10 at 1 kHz.
            var spectrum = Signal(new float[11], 100f, "1/s");
            spectrum.FunctionType = FunctionType.FTYPE_SPECTRUM;

            INetMeasurement weighting = spectrum.WeightingFunction(WeightingType.WEIGHTING_A);

            Assert.NotNull(weighting);
            // 20·log10 turns the amplitude factor into decibels.
            Assert.Equal(0.0, 20 * Math.Log10(weighting.YRealArray[10]), 1);
            Assert.Equal(-19.1, 20 * Math.Log10(weighting.YRealArray[1]), 1);
        }

        [Fact]
        public void Integrating_a_constant_gives_a_ramp()
        {
            var constant = Signal(new float[] { 2, 2, 2, 2 }, 0.25f);

            INetMeasurement ramp = CNetMeasurement.Integrate(constant);

            // Each point adds 2 × 0.25 = 0.5 to the running sum, starting from the first sample.
            Assert.Equal(new float[] { 0.5f, 1f, 1.5f, 2f }, ramp.YRealArray);
            Assert.Equal(new float[] { 2, 2, 2, 2 }, constant.YRealArray);
        }
    }
}
