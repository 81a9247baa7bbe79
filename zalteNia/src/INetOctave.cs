using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// This interface contains all parameters concerning <see cref="Octave"/>
    /// </summary>
    [Guid("2CED3FFA-E015-4025-95D3-3A91F7929746")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetOctave: INetBusinessObjectBase
    {
        /// <summary>
        /// Returns the properties name
        /// </summary>
        string[] Properties { get; }
        
        /// <summary>
        /// Returns a given property
        /// </summary>
        /// <param name="index">property index</param>
        /// <returns></returns>
        INetProperty Property(Object index);
        
        /// <summary>
        /// Returns if the member is render
        /// </summary>
        /// <param name="strMember"></param>
        /// <returns></returns>
        bool IsTranslate(string strMember);
        
        /// <summary>
        /// Gets the string associated with the integer meaning
        /// </summary>
        /// <param name="t">integer to transform</param>
        /// <param name="propType">typeof(type of value) i.e typeof(int)</param>
        /// <returns></returns>
        string Translate(long t, Type propType);
        
        /// <summary>
        /// Gets the int value associated with the string meaning
        /// </summary>
        /// <param name="t">string to transform</param>
        /// <param name="propType">typeof(type of value) i.e typeof(int)</param>
        /// <returns></returns>
        int Translate(string t, Type propType);
        
        /// <summary>
        /// Copies values from input into this instance and returns true on success. Clone creates a
        /// new instance instead.
        /// </summary>
        bool Copy(INetOctave input);
        
        /// <summary>
        /// Creates an deaph copy of the current INetOctave instance.
        /// </summary>
        /// <returns></returns>
        INetOctave Clone();
        
        /// <summary>
        /// Returns if parameters are equals
        /// </summary>
        /// <param name="other"><see cref="INetOctave"/> to be compare with the current one</param>
        /// <returns></returns>
        bool Equals(INetOctave other);
        /// <summary>
        /// Returns or sets the processing of this instance.
        /// </summary>
        Octave Processing { get; set; }

        /// <summary>
        /// Start Frequency
        /// </summary>
        float StartFrequency { get; set; }

        /// <summary>
        /// Stop Frequency
        /// </summary>
        float StopFrequency { get; set; }

        /// <summary>
        /// Integration Time
        /// </summary>
        float IntegrationTime { get; set; }

        /// <summary>
        /// Weighting
        /// </summary>
        InputWeighting Weighting { get; set; }

        /// <summary>
        /// Save Interval
        /// </summary>
        int SaveInterval { get; set; }

        /// <summary>
        /// Compute Interval
        /// </summary>
        float ComputeInterval { get; set; }

        /// <summary>
        /// Time Weighting
        /// </summary>
        netTimeWeighting TimeWeighting { get; set; }

        /// <summary>
        /// Peak Hold
        /// </summary>
        int PeakHold { get; set; }

        /// <summary>
        /// DatabaseId
        /// </summary>
        string DatabaseId { get; set; }

        /// <summary>
        /// VirtualDatabaseName
        /// </summary>
        string VirtualDatabaseName { get; set; }
    }
}
