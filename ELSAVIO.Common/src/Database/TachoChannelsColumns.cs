namespace ELSAVIO.Common.Database
{
    /// <summary>
    /// Tacho channel settings; the _Id is computed from the setup Id and the purpose id, like input
    /// channels.
    /// </summary>
    public enum TachoChannelsColumns
    {
        _VersionNumber, 
        _Id, // Channel ID is computed from Setup Id and Purpose id
        _SetupId, 
        _Name, 
        _Usage, 
        _Mode, 
        _Channel, 
        _ChannelType, 
        _Pulses, // Number of pulses for revolution (for tacho channels)
        _Level, // Trigger level
        _Unit, 
        _Master, 
        _TriggerMode, 
        _Hysteresis, 
    }
}
