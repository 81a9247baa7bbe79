/*
 * Builds the analytic signal of a time series with an FFT, then derives instantaneous frequency
 * and amplitude from it. The output of Transform is the input that HilbertFrequency and
 * HilbertAmplitude read back into complex samples.
 */
using System;
using System.Linq;
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace lorbeVio.DSP
{
	public class HilbertTransformation
	{
		public HilbertTransformation() { }

		public bool Transform(IData TimeData, out IData HilbertSpectrum)
		{
			HilbertSpectrum = null;
			if (TimeData == null || TimeData.Points <= 0) return false;

			Complex[] TimeSeries = IDataToComplexArray(TimeData);

			Fourier.Forward(TimeSeries, FourierOptions.NoScaling);
			// These are the spectral weights: 1 at DC and, for even lengths, 1 at the Nyquist bin,
			// 2 for positive frequencies and 0 for negative ones. For N = 4 this gives [1, 2, 1,
			// 0], and for N = 5 it gives [1, 2, 2, 0, 0].
			double[] z = new double[TimeSeries.Length];
			z[0] = 1;
			if (TimeSeries.Length % 2 == 0)
			{
				z[TimeSeries.Length/2] = 1;
			}

			for (int i = 1; i < (TimeSeries.Length + 1) / 2; i++) z[i] = 2d;
			for (int i = 0; i < TimeSeries.Length; i++) TimeSeries[i] *= z[i];
			// The Matlab options scale the inverse by 1/N, which undoes the unscaled forward
			// transform.
			Fourier.Inverse(TimeSeries, FourierOptions.Matlab);
			
			float[] r = TimeSeries.Select(sample => (float)sample.Real).ToArray();
			float[] i2 = TimeSeries.Select(sample => (float)sample.Imaginary).ToArray();
			HilbertSpectrum = new Data(r, i2);

			return true;
		}

		public bool HilbertFrequency(IData HilbertSpectrum, float SampleRate, out IData Output)
		{
			Output = null;
			if (HilbertSpectrum == null || HilbertSpectrum.Points <= 0) return false;

			Complex[] x_hilb_spec = IDataToComplexArray(HilbertSpectrum);
			double[] hphase = x_hilb_spec.Select(sample => sample.Phase).ToArray();
			hphase = UnwrapPhase.Radians(hphase);

			float[] hfreq = new float[hphase.Length];
			// Frequency is the phase step per sample times SampleRate / 2π, so a step of π/4 at
			// 1000 Hz gives 125 Hz. The first sample has no predecessor and is set to 0, which
			// keeps the output the same length as the input.
			hfreq[0] = 0;
			for (int i = 1; i < hfreq.Length; i++)
			{
				hfreq[i] = (float)((hphase[i] - hphase[i - 1])*SampleRate / (2.0 * Math.PI));
			}

			Output = new Data(hfreq);
			return true;
		}

		public bool HilbertAmplitude(IData HilbertSpectrum, out IData Output)
		{
			Output = null;
			if (HilbertSpectrum == null || HilbertSpectrum.Points <= 0) return false;

			Complex[] complex= IDataToComplexArray(HilbertSpectrum);
			float[] hmag = complex.Select(sample => (float)sample.Magnitude).ToArray();

			Output = new Data(hmag);
			return true;
		}

		private Complex[] IDataToComplexArray(IData Input)
		{
			Complex[] adataArr = new Complex[Input.Points];
			for (int m = 0; m < Input.Points; m++)
			{
				adataArr.SetValue(new Complex(Input.YReal[m], Input.YImag[m]), m);
			}
			return adataArr;
		}
	}
}
