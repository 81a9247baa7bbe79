/*
 * Read-only view of an input channel section built on ISectionBasics. It covers front-end settings
 * such as usage, mode, coupling, range and gain, sensor identity and calibration, tacho settings,
 * and response and reference channels with their labels. Most members mirror a field of
 * SectionInputChannelStruct, whose fixed-width byte text arrays appear here as strings.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionInputChannel : ISectionBasics
    {
        InputUsage Usage { get; }

        InputMode InputMode { get; }

        string Name { get; }

        Coupling Coupling { get; }

        Differential Differential { get; }

        float Range { get; }

        float PreGain { get; }

        InputWeighting Weighting { get; }

        /// <summary>
        /// A float offset, kept apart from the long Offset inherited through ISectionBasics.
        /// </summary>
        float OffsetInputChannel { get; }

        string SerialNumber { get; }

        string Model { get; }

        float Sensitivity { get; }

        string Unit { get; }

        string CalibrationType { get; }

        double CalibrationDate { get; }

        double CalibrationDue { get; }

        string Comment { get; }

        int Tacho { get; }

        /// <summary>
        /// This is bool here, while the struct stores tachoMaster as an int.
        /// </summary>
        bool TachoMaster { get; }

        float TachoPulses { get; }

        float TachoLevel { get; }

        int TachoMode { get; }

        string TachoUnit { get; }

        double DateTime { get; }

        float CalibrationValue { get; }

        float CalibrationBlocksize { get; }

        float CalibrationSampleFrequency { get; }

        double MasterCalDate { get; }

        double MasterCalDue { get; }

        float MasterCalSensitivity { get; }

        string MasterCalComment { get; }

        string CalibrationComment { get; }

        string OriginWorkspace { get; }

        short RespChannel { get; }

        string RespLabel { get; }

        short RefChannel { get; }

        string RefLabel { get; }
    }
}
