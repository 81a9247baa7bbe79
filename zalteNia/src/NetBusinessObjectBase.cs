/*
 * Event argument classes raised with throughput sequencing steps, acquisition button changes,
 * integer statuses and lists of float values. Most are exposed to COM under fixed Guids. Also
 * holds license helpers: a version constant and a lookup that turns a 1-based component number
 * into its display name. CNetStructure returns the default value of any type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace zalteNia
{
    #region Additional Class definition
    /// <summary>
    /// Carries two texts for a throughput sequence step: the sequence message and the pausing
    /// message.
    /// </summary>
    public class ThroughputSequencingEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields start empty, but the constructor overwrites them with whatever it is given,
        /// null included.
        /// </summary>
        private string _sequenceMessage = string.Empty;
        private string _pausingMessage = string.Empty;

        public ThroughputSequencingEventArgs(string sequenceMessage, string pausingMessage)
        {
            _sequenceMessage = sequenceMessage;
            _pausingMessage = pausingMessage;
        }

        public string SequenceMessage { get { return _sequenceMessage; } }

        public string PausingMessage {  get { return _pausingMessage; } }
    }

    /// <summary>
    /// The Guid is the COM identity of this class; changing it breaks COM clients registered
    /// against it.
    /// </summary>
    [System.Runtime.InteropServices.Guid("23839ABE-ABF0-4A77-96E1-6F3323CDBD8D")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class AcquisitionButtonsEventArgs : EventArgs, IAcquisitionButtonsEventArgs
    {
        private string button;
        private bool enabled;

        public string Button
        {
            get { return this.button; }
            set { this.button = value; }
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        /// <summary>
        /// A public parameterless constructor lets COM clients create the object. Button then stays
        /// null and Enabled false until set.
        /// </summary>
        public AcquisitionButtonsEventArgs()
        {
        }

        public AcquisitionButtonsEventArgs(string button, bool enabled)
        {
            this.button = button;
            this.enabled = enabled;
        }
    }

    public static partial class LicenseDefinitions
    {
        /// <summary>
        /// As a const, this value is copied into every assembly that reads it at compile time, so a
        /// change only reaches callers after they are rebuilt.
        /// </summary>
        public const string MM_VERSION = "2001";

        /// <summary>
        /// lComponent is 1-based: 1 gives "2d display" and 96 gives the last slot. 0 or values
        /// above 96 throw IndexOutOfRangeException.
        /// </summary>
        public static string GetComponentName(long lComponent)
        {
            // Empty entries are unassigned slots and return an empty string.
            string[] csNames = new string[96];
            
            // Index is component number minus one: GetComponentName(29) reads csNames[28] and
            // gives "Workspace".
            csNames[0] = "2d display";
            csNames[1] = "Animation display";
            csNames[2] = "Geometry wizard";
            csNames[3] = "ODS wizard";
            csNames[4] = "SDOF wizard";
            csNames[5] = "Mimo";
            csNames[6] = "Project browser";
            csNames[7] = "PostProcessing Wizard";
            csNames[8] = "SOT File";
            csNames[9] = "SmartOffice";
            csNames[10] = "Calculator";
            csNames[11] = "TDF file translator";
            csNames[12] = "ADF file translator";
            csNames[13] = "DDA file translator";
            csNames[14] = "Lutin file translator";
            csNames[15] = "Pulse file translator";
            csNames[16] = "RPC file translator";
            csNames[17] = "SDF file translator";
            csNames[18] = "VCP file translator";
            csNames[19] = "Universal file translator";
            csNames[20] = "Units";
            csNames[21] = "User programming";
            csNames[22] = "General Data Acquisition wizard";
            csNames[23] = "Polyref wizard";
            csNames[24] = "FRF Impact wizard";
            csNames[25] = "Reporting wizard";
            csNames[26] = "Throughput Wizard";
            csNames[27] = "Waterfall display";
            csNames[28] = "Workspace";
            csNames[29] = "Shock response wizard";
            csNames[30] = "OROS file translator";
            csNames[31] = "1/3th Octave Wizard";
            csNames[32] = "RPM Spline Fit Wizard";
            csNames[33] = "Order Tracking Wizard";
            csNames[34] = "Waterfall Wizard";
            csNames[35] = "Octave Wizard";
            csNames[36] = "TEAC file translator";
            csNames[37] = "";
            csNames[38] = "Spectrum Hardware";
            csNames[39] = "";
            csNames[40] = "";
            csNames[41] = "";
            csNames[42] = "";
            csNames[43] = "";
            csNames[44] = "";
            csNames[45] = "";
            csNames[46] = "Famos file translator";
            csNames[47] = "SmartOffice 2.4 release";
            csNames[48] = "Module AG35670";
            csNames[49] = "Acoustic Intensity";
            csNames[50] = "Stepped Sine Wizard";
            csNames[51] = "Random reduction Wizard";
            csNames[52] = "Pass By Noise Wizard";
            csNames[53] = "";
            csNames[54] = "";
            csNames[55] = "";
            csNames[56] = "";
            csNames[57] = "Sine reduction Wizard";
            csNames[58] = "NI Hardware";
            csNames[59] = "Audio Hardware";
            csNames[60] = "";
            csNames[61] = "Shock Capture Wizard";
            csNames[62] = "AI Tacho";
            csNames[63] = "Sound Quality";
            csNames[64] = "VibPilot Hardware";
            csNames[65] = "Sound Power";
            csNames[66] = "Sound Intensity";
            csNames[67] = "Temperature Logging";
            csNames[68] = "";
            csNames[69] = "";
            csNames[70] = "PLSCE";
            csNames[71] = "PLSCF";
            csNames[72] = "";
            csNames[73] = "Balancing";
            csNames[74] = "Mass Properties";
            csNames[75] = "Sonar";
            csNames[76] = "obnero Analyzer V5.0 until 5.3 release";
            csNames[77] = "Shaker qualification";
            csNames[78] = "";
            csNames[79] = "Non-Linear Modal Analysis";
            csNames[80] = "Impedance Tube";
            csNames[81] = "GPS";
            csNames[82] = "CAN-Bus";
            csNames[83] = "Frequency Check";
            csNames[84] = "obnero Analyzer V5.4 release";
            csNames[85] = "obnero Analyzer V5.5 release";
            csNames[86] = "BollardScan Analysis";
            csNames[87] = "obnero Analyzer V5.6 release";
            csNames[88] = "";
            csNames[89] = "";
            csNames[90] = "";
            csNames[91] = "";
            csNames[92] = "";
            csNames[93] = "";
            csNames[94] = "";
            csNames[95] = "";

            // C# allows a long array index; a result outside 0..95 throws instead of wrapping
            // around.
            return csNames[lComponent - 1];
        }
    }

    public static class CNetStructure
    {
        /// <summary>
        /// Gives the default for any type parameter: null for reference types and zero for numbers.
        /// </summary>
        public static T ToDefault<T>()
        {
            // For other value types every field is zeroed, for example false for bool.
            return default(T);
        }
    }

    [System.Runtime.InteropServices.Guid("4e74a7eb-7f52-4433-b1bd-601db210afcf")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class IntegerEventArgs : EventArgs, IIntegerEventArgs
    {
        /// <summary>
        /// Stays 0 when the parameterless constructor is used.
        /// </summary>
        private int status;
        public int Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public IntegerEventArgs()
        {
        }

        public IntegerEventArgs(int status)
        {
            this.status = status;
        }
    }

    [System.Runtime.InteropServices.Guid("a26ddd60-d8fe-410f-8df7-3891f66ab570")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class FloatEventArgs : EventArgs, IFloatEventArgs
    {
        /// <summary>
        /// The constructor keeps the list that is passed in, so later changes by the caller show up
        /// here.
        /// </summary>
        private List<float> floatValues;
        public List<float> FloatValues
        {
            get { return this.floatValues; }
            set { this.floatValues = value; }
        }

        /// <summary>
        /// Leaves FloatValues null until the setter is used, so handlers reading it see null.
        /// </summary>
        public FloatEventArgs()
        {
        }

        public FloatEventArgs(List<float> currentRpms)
        {
            this.floatValues = currentRpms;
        }
    }
    #endregion
}
