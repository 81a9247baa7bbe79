/*
 * Numbers the resampling settings 0 to 5, ending with _Blocksize at 5.
 */
namespace ELSAVIO.Common.Database
{
    public enum ResamplingsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Activated, 
        _SampleFrequency, 
        _Blocksize, 
    }
}
