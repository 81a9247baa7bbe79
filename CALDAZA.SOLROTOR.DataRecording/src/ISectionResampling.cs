/*
 * Resampling section with an Active flag, sample frequency and block size.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionResampling : ISectionBasics
    {
        bool Active { get; }

        float SampleFrequency { get; }

        int Blocksize { get; }
    }
}
