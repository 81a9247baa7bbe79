using System.Numerics;


namespace lorbeVio
{
    /// <summary>static class ModeValidation - definition of mode validation</summary>
    internal static class ModeValidation
    {
        /// <summary>
        /// Determines if the mode has any shape values
        /// </summary>        
        /// <param name="mode">the Mode instance</param>
        /// <returns>false if the mode has no shape values</returns>
        internal static bool AreShapesVaild(CNetMode mode)
        {
            // A null shape and an empty shape are treated alike: neither has shape values.
            return !(mode.Shape == null || mode.Shape.Count == 0);
        }
    }
}
