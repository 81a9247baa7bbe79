/*
 * Numbers the header fields _Index, _Property, _Value and _MeasurementsID as 0 to 3.
 */
namespace ELSAVIO.Common.Database 
{
    public enum MeasurementsHeaderColumns
    {
        _Index,
        _Property,
        _Value,
        _MeasurementsID,
    }
}
