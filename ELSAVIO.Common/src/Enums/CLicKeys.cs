namespace ELSAVIO.Common.Enums
{
    /// <summary>
    /// Control keys of the licence server's checkpoint calls (not licence features).
    /// </summary>
    public enum CLicKeys
    {
        GetHeartbeat = 1
    }
}
