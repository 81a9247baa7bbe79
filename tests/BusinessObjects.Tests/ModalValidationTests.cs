using System;
using System.Numerics;
using lorbeVio;
using Xunit;

namespace BusinessObjects.Tests
{
    /// <summary>A mode's automatic validation (CNetMode.CalculateAutoValidation) on shapes the test makes.</summary>
    public class ModalValidationTests
    {
        private static CNetMode Mode(params Complex[] shape)
        {
            var mode = new CNetMode();
            foreach (Complex value in shape)
                mode.Shape.Add(new CNetModeCoeff { Value = value });
            return mode;
        }

        [Fact]
        public void RealShape_IsFullyCollinear_AndShapeWithSpreadPhases_IsNot()
        {
            // A normal (real) mode: every coefficient in or against phase with the others.
            CNetMode real = Mode(new Complex(1, 0), new Complex(-2, 0), new Complex(0.5, 0));
            real.CalculateAutoValidation();
            Assert.Equal(1f, real.ModalPhaseCollinearity, 4);
            Assert.Equal(1f, real.Mif, 4);

            // Coefficients a quarter turn apart scatter equally in both directions.
            CNetMode spread = Mode(new Complex(1, 0), new Complex(0, 1), new Complex(-1, 0), new Complex(0, -1));
            spread.CalculateAutoValidation();
            Assert.Equal(0f, spread.ModalPhaseCollinearity, 4);
            Assert.True(spread.Mif < 1f);
        }

        [Fact]
        public void MeanPhaseDeviation_OfNearlyRealShape_IsSmall()
        {
            // +5°, 175° (that is -5° against the others), +5°: deviations of 3.3°, 6.7°, 3.3°.
            CNetMode mode = Mode(Complex.FromPolarCoordinates(1, 5 * Math.PI / 180),
                Complex.FromPolarCoordinates(1, 175 * Math.PI / 180), Complex.FromPolarCoordinates(1, 5 * Math.PI / 180));
            mode.CalculateMPD();
            Assert.Equal(4.714f, mode.MeanPhaseDeviation, 2);
        }
    }
}
