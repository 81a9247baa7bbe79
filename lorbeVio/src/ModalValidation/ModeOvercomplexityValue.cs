/*
 * Computes a mode overcomplexity value. This is the magnitude-weighted fraction of shape
 * coefficients v for which Lambda²·ScaleFactor·v² has a nonnegative imaginary part.
 */
using System;
using System.Numerics;

namespace lorbeVio.ModalValidation
{
	public static class ModeOvercomplexityValue
	{
		public static float CalculateForMode(CNetMode mode)
		{
			if (ModeValidation.AreShapesVaild(mode) == false)
				return 0.0f;

			return CalculateMOV(mode);
		}

		private static float CalculateMOV(CNetMode mode)
		{
			double dMOV = 0.0;
	        
			Complex cOCV1 = Complex.Zero;
	        Complex cLambda2 = Complex.Pow(mode.Lambda, 2.0);
			Complex c3 = Complex.Multiply(cLambda2, mode.ScaleFactor);
			Complex c4 = Complex.Zero;
	        double dSigma = 0.0;
	        double dSigmaSign = 0.0;
	        	
			foreach (CNetModeCoeff net_mode_coeff in mode.Shape)
			 {
				 c4 = Complex.Pow(net_mode_coeff.Value, 2.0);
				 cOCV1 = Complex.Multiply(c3, c4);
				 dSigma += net_mode_coeff.Value.Magnitude;
	             dSigmaSign += cOCV1.Imaginary >= 0.0 ? net_mode_coeff.Value.Magnitude : 0.0;
	         }

	         // The value ranges from 0 to 1. All-zero coefficients leave dSigma at 0 and give 0,
	         // and magnitudes of 2 and 1 with only the first counted give 2/3.
	         if (dSigma != 0.0)
	            dMOV = (dSigmaSign / dSigma );

	         return Convert.ToSingle(dMOV);
        }
    }
}
