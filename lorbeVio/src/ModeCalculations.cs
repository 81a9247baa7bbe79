using System.Numerics;
using MathNet.Numerics.LinearAlgebra.Complex;
using MathNet.Numerics.Statistics;
using lorbeVio.ModalValidation;


namespace lorbeVio
{
    /// <summary>static class ModeCalculations - definition of mode calculations</summary>
    public static class ModeCalculations
    {
        /// <summary>
        /// Calculates the Mean Phase Deviation of a mode, given the mode shape
        /// </summary>        
        /// <param name="mode">the Mode instance</param>
        /// <returns>The Mean Phase Deviation value</returns>
        public static float CalculateMeanPhaseDeviationOfMode(CNetMode mode)
        {
            return MeanPhaseDeviation.CalculateForMode(mode);
        }

        /// <summary>
        /// Calculates the Modal Phase Collinearity of a mode, given the mode shape
        /// </summary>        
        /// <param name="mode">the Mode instance</param>
        /// <returns>The Modal Phase Collinearity value</returns>
        public static float CalculateModalPhaseCollinearityOfMode(CNetMode mode)
        {
            return ModalPhaseCollinearity.CalculateForMode(mode);
        }

        /// <summary>
        /// Calculates the MOC of a mode, given the mode shape
        /// </summary>        
        /// <param name="mode">the Mode instance</param>
        /// <returns>The MOC value</returns>
        public static float CalculateModeOvercomplexityValueOfMode(CNetMode mode)
        {
            return ModeOvercomplexityValue.CalculateForMode(mode);
        }

        /// <summary>
        /// Returns the mode indicator value for the mode.
        /// </summary>
        public static float CalculateMifOfMode(CNetMode mode)
        {
            return ModeIndicatorFloat.CalculateForMode(mode);
        }
        /// <summary>
        /// These members take no input and always return 0.0.
        /// </summary>
        public static double ModalScaleFactor()
        {
            return 0.0;
        }

        public static double ModeParticipation()
        {
            return 0.0;
        }

        public static double ModalAssuranceCriterion()
        {
            return 0.0;
        }

        public static double CoordinatedModalAssuranceCriterion()
        {
            return 0.0;
        }

        public static double ECoordinatedModalAssuranceCriterion()
        {
            return 0.0;
        }

        public static double FrequencyResponseAssuranceCriterion()
        {
            return 0.0;
        }

        public static double ResponseVectorAssuranceCriterion()
        {
            return 0.0;
        }

    }
}
