/*
 * Numbers the metadata fields _Index, _Name and _Value as 0, 1 and 2.
 */
namespace ELSAVIO.Common.Database 
{
    public enum MeasurementsMetaDataColumns
    {
        _Index,
        _Name,
        _Value,
    }
}
