/*
 * Computes the modal phase collinearity of a mode, a value from 0 to 1 that is 1 when the complex
 * shape coefficients lie on one straight line in the complex plane. It centres the coefficients on
 * their mean, builds the 2×2 covariance of their real and imaginary parts, and compares the two
 * eigenvalues. The SummationAndWeighting steps share state and must run in the order that
 * CalculateMPC calls them.
 */
using System;
using System.Linq;
using System.Numerics;

namespace lorbeVio.ModalValidation
{
	public static class ModalPhaseCollinearity
	{
		public static float CalculateForMode(CNetMode mode)
		{
			if (ModeValidation.AreShapesVaild(mode) == false)
				return 0.0f;

			return CalculateMPC(mode);
		}

		private static float CalculateMPC(CNetMode mode)
		{
			ModalPhaseCollinearity.SummationAndWeighting summationAndWeighting = new ModalPhaseCollinearity.SummationAndWeighting(mode);
			summationAndWeighting.ComputeShapeValueSumAverage();
			summationAndWeighting.ComputeWeightedSumFactors();
			summationAndWeighting.ComputeRadiAndLambdas();
			summationAndWeighting.ComputeMPC();
			summationAndWeighting.ComputeModalCollinearity();
			return Convert.ToSingle(summationAndWeighting.ReturnModalPhaseCollinearity());
		}

		private static Complex GetAverageShapeValue(CNetMode mode)
		{
			Complex cSum = GetShapeVauleSum(mode);
			Complex cResult = cSum / new Complex(mode.Shape.Count, 0);
			return cResult;
		}

		private static Complex GetShapeVauleSum(CNetMode mode)
		{
			Complex cSum = new Complex(0, 0);

			foreach (CNetModeCoeff net_mode_coeff in mode.Shape)
			{
				cSum += net_mode_coeff.Value;
			}

			return cSum;
		}

		internal class SummationAndWeighting
		{
			private CNetMode Mode					 {get; set;}
			private Complex ShapeValueSum			 {get; set;}
			private Complex ShapeValueAverage		 {get; set;}
			private double  Sxx						 {get; set;}
			private double  Sxy						 {get; set;}
			private double  Syy						 {get; set;}
			private double  Radi					 {get; set;}
			private double  LambdaOne				 {get; set;}
			private double  LambdaTwo				 {get; set;}
			private double  Mpc						 {get; set;}
			private double  ModalPhaseCollinearity {get; set;}


			internal void ComputeShapeValueSumAverage()
			{
				ComputeShapeValueSum();
				ComputeShapeValueAverage();
			}

			private void ComputeShapeValueSum()
			{
				ShapeValueSum = Complex.Zero;

				foreach (CNetModeCoeff item in Mode.Shape)
				{
					ShapeValueSum += item.Value;
				}
			}

			private void ComputeShapeValueAverage()
			{
				// This is the complex mean of the shape values, the centre from which each delta
				// is measured.
				ShapeValueAverage = ShapeValueSum / new Complex(Mode.Shape.Count, 0);
			}

			internal void ComputeWeightedSumFactors()
			{
				ResetSumFactors();
				ComputeWeightingFactors();
			}

			private void ResetSumFactors()
			{
				Sxx = 0.0;
				Sxy = 0.0;
				Syy = 0.0;
			}

			private void ComputeWeightingFactors()
			{
				Complex delta;

				foreach (CNetModeCoeff item in Mode.Shape)
				{
					delta = GetDeltaValue(item.Value);
					Sxx += delta.Real * delta.Real;
					Syy += delta.Imaginary * delta.Imaginary;
					Sxy += delta.Real * delta.Imaginary;
				}
			}

			private Complex GetDeltaValue(Complex value)
			{
				return value - ShapeValueAverage; 
			}

			internal void ComputeRadiAndLambdas()
			{
                // The eigenvalues of [[Sxx, Sxy], [Sxy, Syy]] are (Sxx+Syy)/2 ± √Radi. For
                // example, Sxx = 4 with Syy = Sxy = 0 gives Radi = 4, LambdaOne = 4 and LambdaTwo
                // = 0.
                Radi = 0.25 * (Sxx - Syy) * (Sxx - Syy) + Sxy * Sxy;
                LambdaOne = Math.Abs(0.5 * (Sxx + Syy) + Math.Sqrt(Radi));
				LambdaTwo = Math.Abs(0.5 * (Sxx + Syy) - Math.Sqrt(Radi));
			}

			internal void ComputeMPC()
			{
				// Identical coefficients leave no spread, and they count as fully collinear.
				// Otherwise the share of the larger eigenvalue lies between 0.5 and 1.
				if (LambdaOne == 0.0 && LambdaTwo == 0.0)
					Mpc = 1.0;
				else
					Mpc = Math.Max(LambdaOne, LambdaTwo) / (LambdaOne + LambdaTwo);
			}

			internal void ComputeModalCollinearity()
			{
				// Maps the share from [0.5, 1] to [0, 1]. Equal eigenvalues (for example Sxx = Syy
				// = 2 with Sxy = 0) give 0, and one zero eigenvalue gives 1.
				ModalPhaseCollinearity = 4.0 * Math.Pow((Mpc - 0.5), 2.0);
			}

			internal double ReturnModalPhaseCollinearity()
			{
				return ModalPhaseCollinearity;
			}

			internal SummationAndWeighting(CNetMode mode)
			{
				Mode = mode;
			}
		}
	}
}
