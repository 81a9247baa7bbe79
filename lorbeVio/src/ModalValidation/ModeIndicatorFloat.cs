/*
 * Computes a mode indicator from the shape coefficients divided by the largest-magnitude one. The
 * result is one minus the magnitude-weighted share of their imaginary parts.
 */
using System;
using System.Numerics;

namespace lorbeVio.ModalValidation
{
	public static class ModeIndicatorFloat
	{
		public static float CalculateForMode(CNetMode mode)
		{
			if (ModeValidation.AreShapesVaild(mode) == false)
				return 0.0f;

			return CalculateMif(mode);
		}

		private static float CalculateMif(CNetMode mode)
		{
			Complex c1, c2 = new Complex(0,0);
			double n1, n2, n3;

			foreach (CNetModeCoeff net_mode_coeff in mode.Shape)
			{
				if (net_mode_coeff.Value.Magnitude > c2.Magnitude)
				{
					c2 = net_mode_coeff.Value;
				}
			}
            n1 = Math.Pow(c2.Magnitude, 2.0);
            n2 = 0.0;
            n3 = 0.0;

            foreach (CNetModeCoeff net_mode_coeff in mode.Shape)
			{
				// Multiplying by i moves the imaginary part of the ratio into Real, so n2 sums
				// |Im|·|ratio| and n3 sums |ratio|². Ratios with no imaginary part give 1, and
				// purely imaginary ones give 0.
				c1 = Complex.Divide(net_mode_coeff.Value, c2) * new Complex(0, 1);
                n2 += Math.Abs(c1.Real) * c1.Magnitude;
                n3 += Math.Pow(c1.Magnitude, 2.0);
			}

            return Convert.ToSingle(1.0 - (n2 / n3));
        }
    }
}
