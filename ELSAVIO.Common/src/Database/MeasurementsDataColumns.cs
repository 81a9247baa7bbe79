/*
 * Numbers the measurement data fields from _Index = 0 to _dB = 6, in declared order.
 */
namespace ELSAVIO.Common.Database 
{
    public enum MeasurementsDataColumns
    {
        _Index,
        _XArray,
        _YRealArray,
        _YImagArray, 
        _Amplitude,
        _Phase,
        _dB, 
    }
}
