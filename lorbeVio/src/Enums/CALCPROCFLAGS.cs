using System;

namespace lorbeVio.Enums
{
    /// <summary> 
    /// Flags used to control calculation process.
    /// </summary>	
    [Flags]
    enum Computation
    {
        None                        = 0,
        Add                         = 1,
        Subtract                    = 2,
        Multiply                    = 4,
        Divide                      = 8,
        PowerSpectrumDensity        = 16,
        FrequencyResponseFunction   = 32,
        Coherence                   = 64,
        Window                      = 128,
        SumIntegrateDifferentiate   = 256,
        IntegrateJWN                = 512,
        Invert                      = 1024,
        FFT                         = 2048,

        /// <summary>
        /// Uses its own bit, 131072, so it does not overlap other flags in bit tests.
        /// </summary>
        AdaptYDimension             = 131072,
        /// <summary>
        /// Shares the value 2048 with FFT, so the two cannot be told apart.
        /// </summary>
        AdaptXDimension             = FFT,
        Concatenation               = 4096,
        ComplexConjugate            = 8192,
        ComplexLinearCombination    = 16384,
        MinMax                      = 32768,
        Sqrt                        = 65536
    }

    /// <summary> 
    /// Flags used to control calculation process.
    /// </summary>	
    [Flags]
    enum SumOrDifference
    {
        None       = 0,
        Sum        = 1,
        Difference = 2,
        /// <summary>
        /// Equals Sum | Difference.
        /// </summary>
        SumOrDifference = 3
    }
}
