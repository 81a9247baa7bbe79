using System;
using System.Numerics;
using System.Runtime.InteropServices;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using ELSAVIO.Common;
using System.Windows.Forms;

namespace lorbeVio.DSP
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("44C395D8-7AC4-4983-AD6F-755F3891D5B6")]
	[ComVisible(true)]
	public class FFT : IFFT
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FFT"/> class.
		/// </summary>
		public FFT()
		{
			// Nothing special to do...
		}

		/// <summary>
		/// Implements the FFT algorithm using the MathNet.Numerics.
		/// </summary>
		/// <param name="Input">The time domain data</param>
		/// <param name="Output">The frequency domain result</param>
		/// <returns>true for success, otherwise false</returns>
		public bool Forward(IData Input, out IData Output)
		{
			Output = null;

			if ((Input == null) || (Input.Points <= 0))
				return false;

			int iArrayLength = Input.Points;
			// This is the one-sided spectrum length. Even N gives DC through Nyquist, N/2 + 1
			// lines; odd N gives (N + 1) / 2 lines. For example, N = 8 gives 5 and N = 7 gives 4.
			int iFreqLineLength = Euclid.IsEven(iArrayLength) ? ((iArrayLength / 2) + 1) : (((iArrayLength + 1) / 2));

			// Set the Complex array...
			Complex[] adataArr = GetDataArray4ForwardFFT(Input);

			// MathNet FFT...
			if (iArrayLength > 1000000)
				WaitingWindow.SetTitleTextDelayAndShow("Calculating FFT", string.Empty, 2000, (Form)null);

			// The transform is unscaled, so all amplitude scaling is done below.
			Fourier.Forward(adataArr, FourierOptions.NoScaling);

			if (iArrayLength > 1000000)
				WaitingWindow.Hide();

			// Now take it back...Scale it 2x and divide by number of datapoints
			float[] fYReal = new float[iFreqLineLength];
			float[] fYImag = new float[iFreqLineLength];

			// Interior bins are doubled and divided by N to fold in the mirrored negative
			// frequencies. For example, a cosine of amplitude A gives A*N/2 in its bin, and
			// 2*(A*N/2)/N = A. This folding matches the input only when its imaginary part is
			// zero.
			for (int i = 1; i < iFreqLineLength - 1; i++)
			{
				fYReal[i] = (2 * (float)(adataArr.GetValue(i) as Complex?).Value.Real) / iArrayLength;
				fYImag[i] = (2 * (float)(adataArr.GetValue(i) as Complex?).Value.Imaginary) / iArrayLength;
			}

			// See documentation in MatLab for the use of Nyquist...
			fYReal[0] = (float)(adataArr.GetValue(0) as Complex?).Value.Real / iArrayLength;
			// For even N the last line is the unpaired Nyquist bin, so it is not doubled. For odd
			// N it has a mirror and is doubled. For N = 1 the last line is DC, which the length
			// check leaves untouched.
			if (Euclid.IsEven(iArrayLength))
			{
				fYReal[iFreqLineLength - 1] = (float)(adataArr.GetValue(iFreqLineLength - 1) as Complex?).Value.Real / iArrayLength;
				fYImag[iFreqLineLength - 1] = (float)(adataArr.GetValue(iFreqLineLength - 1) as Complex?).Value.Imaginary / iArrayLength;
			}
			else if (iFreqLineLength > 1)
			{
				fYReal[iFreqLineLength - 1] = (2 * (float)(adataArr.GetValue(iFreqLineLength - 1) as Complex?).Value.Real) / iArrayLength;
				fYImag[iFreqLineLength - 1] = (2 * (float)(adataArr.GetValue(iFreqLineLength - 1) as Complex?).Value.Imaginary) / iArrayLength;
			}

			Output = new Data(fYReal, fYImag);

			return true;
		}

		/// <summary>
		/// Implements the IFFT algorithm using the MathNet.Numerics.
		/// </summary>
		/// <param name="Input">The frequency domain data.</param>
		/// <param name="Output">The time domain result.</param>
		/// <returns>true for success, otherwise false.</returns>
		public bool Inverse(IData Input, out IData Output)
		{
			Output = null;

			if ((Input == null) || (Input.Points <= 0))
				return false;

			int iArrayLength = Input.Points;
			// The original length is inferred from the last line. A near-zero imaginary part is
			// read as a Nyquist bin, giving 2(M - 1); otherwise it is 2M - 1. For example, M = 5
			// gives 8 or 9. A real last line from odd data is read as even.
			int iTime = Math.Abs(Input.YImag[iArrayLength - 1]) < 1e-12f ? ((iArrayLength - 1) * 2) : ((iArrayLength * 2) - 1);

			Complex[] cData = GetDataArray4InverseFFT(Input, iTime);

			int iMaxPoints = iArrayLength;
			if (Math.Abs(Input.YImag[iArrayLength - 1]) < 1e-12f)
			{
				iMaxPoints--;
				// The Nyquist bin is stored without halving because the forward pass did not
				// double it.
				cData.SetValue(new Complex(Input.YReal[iArrayLength - 1], Input.YImag[iArrayLength - 1]), iArrayLength - 1);
			}

			for (int i = 1; i < iMaxPoints; ++i)
			{
				// Interior lines are halved to undo the forward doubling. Their conjugates go to
				// index N - i, so the spectrum is Hermitian.
				cData.SetValue(new Complex(Input.YReal[i], Input.YImag[i]) / 2.0, i);
				cData.SetValue(new Complex(Input.YReal[i], -Input.YImag[i]) / 2.0, iTime - i);
			}

			cData.SetValue(new Complex(Input.YReal[0], Input.YImag[0]), 0);
			Fourier.Inverse(cData, FourierOptions.NoScaling);

			// The full complex result is returned, so the output has iTime points.
			float[] fYReal = new float[iTime];
			float[] fYImag = new float[iTime];

			for (int k = 0; k < iTime; k++)
			{
				fYReal[k] = (float)(cData.GetValue(k) as Complex?).Value.Real;
				fYImag[k] = (float)(cData.GetValue(k) as Complex?).Value.Imaginary;
			}

			Output = new Data(fYReal, fYImag);

			return true;
		}

		/// <summary>
		/// Gets the data array in the correct format for the FFT calculation.
		/// </summary>
		/// <param name="Input">The forward data</param>
		/// <returns>The correctly-formatted forward array</returns>
		private Complex[] GetDataArray4ForwardFFT(IData Input)
		{
			Complex[] adataArr = new Complex[Input.Points];

			// Bug in MathNet library : "This method do not modify or check the provided array"...
			// So the hack is, you have to recreate the array and fill in the elements explictly.
			// Also, convert to COMPLEX at the same time
			for (int i = 0; i < Input.Points; i++)
			{
				adataArr.SetValue(new Complex(Input.YReal[i], Input.YImag[i]), i);
			}

			return adataArr;
		}

		/// <summary>
		/// For the inverse FFT, the data has to be in a special format, determined by the Nyquist theorem.
		/// This function will rearrange it, and ensure it has the correct number of data points.
		/// </summary>
		/// <param name="Input">The forward data</param>
		/// <param name="nTimeSamples">The number of points for the inverse, determined by the Nyquist theorem</param>
		/// <returns>The correctly-formatted inverse array</returns>
		private Complex[] GetDataArray4InverseFFT(IData Input, int nTimeSamples)
		{
			// Take it back
			Complex[] cData = new Complex[nTimeSamples];

			int i = Input.Points;

			// Follows the same Nyquist and halving rules as Inverse.
			if (Math.Abs(Input.YImag[Input.Points - 1]) < 1e-12f)
			{
				i--;
				cData.SetValue(new Complex(Input.YReal[Input.Points - 1], Input.YImag[Input.Points - 1]), Input.Points - 1);
			}

			for (int j = 1; j < i; ++j)
			{
				cData.SetValue(new Complex(Input.YReal[j], Input.YImag[j]) / 2.0, j);
				cData.SetValue(new Complex(Input.YReal[j], -Input.YImag[j]) / 2.0, nTimeSamples - j);
			}

			cData.SetValue(new Complex(Input.YReal[0], Input.YImag[0]), 0);

			return cData;
		}
	}
}
