/*
 * Computes the mean phase deviation of a mode in degrees. Each shape coefficient gives an
 * amplitude and a phase. SummationAndWeighting forms the amplitude-weighted mean phase, then the
 * weighted mean of the squared deviations from it. The square root of that mean is converted from
 * radians to degrees, and a mode that fails the shape check yields 0.
 */
using System;

namespace lorbeVio.ModalValidation
{
	public static class MeanPhaseDeviation
	{
		public static float CalculateForMode(CNetMode mode)
		{
			if (ModeValidation.AreShapesVaild(mode) == false)
				return 0.0f;

			return CalculateMPD(mode);
		}

		private static float CalculateMPD(CNetMode mode)
		{
			double[] amplitudes = GetShapeAmplitudes(mode);
			double[] phases = GetShapePhases(mode);

			MeanPhaseDeviation.SummationAndWeighting summationAndWeighting = new MeanPhaseDeviation.SummationAndWeighting(phases, amplitudes);
			summationAndWeighting.ComputeAmplitudeAndWeightedPhaseSums();
			double result = ComputeMeanPhaseDiviation(summationAndWeighting);
			return Convert.ToSingle(result);
		}

		private static double[] GetShapeAmplitudes(CNetMode mode)
		{
			double[] amplitudes = new double[mode.Shape.Count];

			for (int z = 0; z < mode.Shape.Count; z++)
			{
				// The amplitude is the modulus of the coefficient's real and imaginary parts.
				amplitudes[z] = Math.Sqrt(Math.Pow(mode.Shape[z].Real, 2.0) + Math.Pow(mode.Shape[z].Imag, 2.0));
			}

			return amplitudes;
		}

		private static double[] GetShapePhases(CNetMode mode)
		{
			double[] phases = new double[mode.Shape.Count];

			for (int z = 0; z < mode.Shape.Count; z++)
			{
				// The phase here is atan(Imag/Real), so it lies in (-pi/2, pi/2). A zero real
				// part is mapped to pi/2 instead of dividing. This keeps a zero coefficient from
				// giving 0/0 = NaN.
				phases[z] = mode.Shape[z].Real == 0.0 ? Math.PI / 2.0 : Math.Atan(mode.Shape[z].Imag / mode.Shape[z].Real);
			}

			return phases;
		}

		private static double ComputeMeanPhaseDiviation(MeanPhaseDeviation.SummationAndWeighting summationAndWeighting)
		{
			// For example, two coefficients of amplitude 1 with phases 0 and 0.2 give a mean phase
			// of 0.1 and deviations of ±0.1. The weighted mean square is 0.01, so the result is
			// 0.1 rad, about 5.73°.
			return Math.Sqrt(summationAndWeighting.ReturnPhaseSumWeighted() / summationAndWeighting.ReturnAmplitudeSum()) * 180.0 / Math.PI;
		}


		internal class SummationAndWeighting
		{
			private int NumberOfShapeCoefficients	{get; set;}
			private double[] Phases					{get; set;}
			private double[] Amplitudes				{get; set;}

			private double AmplitudeSum     {get; set;} = 0.0;
			private double PhaseSumWeighted {get; set;} = 0.0;
			private MeanPhaseDeviation.SummationAndWeighting.MPHS Mphs {get;} = new MeanPhaseDeviation.SummationAndWeighting.MPHS();



			internal SummationAndWeighting(double[] _phases, double[] _amplitudes)
			{
				Init(_phases, _amplitudes);
			}

			private void Init(double[] _phases, double[] _amplitudes)
			{
				Phases					=	_phases;
				Amplitudes				=	_amplitudes;
				NumberOfShapeCoefficients = Amplitudes.Length;
			}

			/// <summary>
			/// The order matters here. The first pass fills PhaseSumWeighted with Σ
			/// amplitude·phase, which InitMPHs divides by AmplitudeSum to get the mean phase. The
			/// second pass then overwrites PhaseSumWeighted with Σ amplitude·deviation², and the
			/// Return methods give the intended sums only after this call.
			/// </summary>
			internal void ComputeAmplitudeAndWeightedPhaseSums()
			{
				ComputeAmplitudeAndPhaseSums();
				InitMPHs();
				ReComputePhaseSumWeighted();
			}

			private void ComputeAmplitudeAndPhaseSums()
			{
				ComputeAmplitudeSum();
				ComputePhaseSumWeighted();
			}

			private void ComputeAmplitudeSum()
			{
				AmplitudeSum = 0.0;

				for (int z = 0; z < NumberOfShapeCoefficients; z++)
				{
					AmplitudeSum += Amplitudes[z];
				}
			}

			private void ComputePhaseSumWeighted()
			{
				PhaseSumWeighted = 0.0;

				for (int z = 0; z < NumberOfShapeCoefficients; z++)
				{
					PhaseSumWeighted += Amplitudes[z] * Phases[z];
				}
			}


			private void InitMPHs()
			{
				Mphs.Init(PhaseSumWeighted, AmplitudeSum);
			}

			private void ReComputePhaseSumWeighted()
			{
				PhaseSumWeighted = 0.0;

				for (int z=0; z<NumberOfShapeCoefficients; z++)
				{
					PhaseSumWeighted += Amplitudes[z] * Math.Pow(Mphs.GetScaledPhase(Phases[z]), 2.0);
				}
			}

			 
			internal float ReturnPhaseSumWeighted()
			{
				return Convert.ToSingle(PhaseSumWeighted);
			}

			internal float ReturnAmplitudeSum()
			{
				return Convert.ToSingle(AmplitudeSum);
			}






			/// <summary>
			/// Holds the weighted mean phase and a window of ±π/2 around it, which is used to fold
			/// the deviation of each phase.
			/// </summary>
			internal class MPHS
			{
				private double mph;
				private double MPH
				{
					get { return mph; }
					set
					{
						mph = value;
						MphPiLow  = -(Math.PI / 2.0) + value;
						MphPiHigh = (Math.PI / 2.0) + value;

					}
				}
				private double MphPiLow {get; set;}
				private double MphPiHigh {get; set;}



				internal MPHS() {}

				internal void Init(double _phaseSum, double _amplitudeSum)
				{
					MPH = _phaseSum / _amplitudeSum;
				}

				internal double GetScaledPhase(double phase)
				{
					double result = phase - MPH;

					// A phase outside the window is shifted by π. With a mean of 1.2 the window is
					// (-0.37, 2.77), so a phase of -1.5 gives -2.7 + π ≈ 0.44.
					if (phase > MphPiHigh)
					{
						result -= Math.PI;
					}
					else if (phase < MphPiLow)
					{
						result += Math.PI;
					}

					return result;
				}
			}
		}

	}
}
