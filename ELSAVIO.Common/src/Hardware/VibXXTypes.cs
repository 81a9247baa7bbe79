namespace ELSAVIO.Common.Hardware
{
    /// <summary>
    /// Module type codes of the VibXX family, numbered as VibPilot.VibXXModelCode (Hardware casts
    /// module ids and model codes to it): the modules with a second AC coupling and the 204.8 kHz
    /// rate.
    /// </summary>
    public class VibXXTypes
    {
        public enum VibrationModuleTypeCodes
        {
            CALDAZA8_100Hz = VibPilot.VibXXModelCode.AI820,
            CALDAZA8_600Hz = VibPilot.VibXXModelCode.VP8E,
            CALDAZA24_100Hz = VibPilot.VibXXModelCode.VP4E
        }
    }
}
