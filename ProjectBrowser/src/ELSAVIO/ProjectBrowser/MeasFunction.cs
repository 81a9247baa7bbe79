namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// Measurement functions whose measurements get the time-recording context menu.
    /// </summary>
    public enum MeasFunction
    {
        aAcceleration,
        aAccelerationQPZ,
        aAccelerationPZ,
        aAccelerationRot,
        aAccelerationRotPZ,
        aAccelerationQPolar1D,
    }
}
