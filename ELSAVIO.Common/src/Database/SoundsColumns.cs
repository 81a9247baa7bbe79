/*
 * Numbers the sound settings 0 to 22 in declared order.
 */
namespace ELSAVIO.Common.Database
{
    public enum SoundsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Activated, 
        _Name, 
        _SoundIntensity, 
        _SoundPower, 
        _SoundTransmissionLoss, 
        _Density, 
        _Distance, 
        _SegmentHeight, 
        _SegmentWidth, 
        _Standard, 
        _Surface, 
        _ReflectingPlanes, 
        _Radius, 
        _Length, 
        _Width, 
        _Height, 
        /// <summary>
        /// _Mikes is 19 and _MikePos is 20, and _BackgroundNoiseCorrection ends the list at 22.
        /// </summary>
        _Mikes, 
        _MikePos, 
        _Roving, 
        _BackgroundNoiseCorrection, 
    }
}
