using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// This interface contains all parameters concerning <see cref="Processing"/>
    /// </summary>
    [Guid("CBB50953-FF82-4f26-82A3-376280D7953B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetProcessing: INetBusinessObjectBase
    {
        /// <summary>
        /// Returns the properties name
        /// </summary>
        string[] Properties { get; }
        
        /// <summary>
        /// Returns a given property
        /// </summary>
        /// <param name="Index">property index</param>
        /// <returns></returns>
        INetProperty Property(Object Index);
        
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
        /// <param name="PropType">typeof(type of value) i.e typeof(int)</param>
        /// <returns></returns>
        string Translate(long t, Type PropType);
        
        /// <summary>
        /// Gets the int value associated with the string meaning
        /// </summary>
        /// <param name="t">string to transform</param>
        /// <param name="PropType">typeof(type of value) i.e typeof(int)</param>
        /// <returns></returns>
        int Translate(string t, Type PropType);

        /// <summary>
        /// Copies values from Input into this instance and returns true on success. Clone is used
        /// to get a new instance.
        /// </summary>
        bool Copy(INetProcessing Input);
        
        /// <summary>
        /// Creates an deaph copy of the current INetProcessing instance.
        /// </summary>
        /// <returns></returns>
        INetProcessing Clone();
        
        /// <summary>
        /// Returns if parameters are equals
        /// </summary>
        /// <param name="other"><see cref="INetProcessing"/> to be compare with the current one</param>
        /// <returns></returns>
        bool Equals(INetProcessing other);
        
        /// <summary>
        /// Function Type definition
        /// </summary>
        FunctionType MeasurementFunction { get; set; }

        /// <summary>
        /// Average Type definition
        /// </summary>
        AverageType AverageType { get; set; }

        /// <summary>
        /// Average Number
        /// </summary>
        int AverageNumber { get; set; }

        /// <summary>
        /// Average Parameter definition
        /// </summary>
        int AverageParameter { get; set; }

        /// <summary>
        /// Overlap Percentage definition
        /// </summary>
        float OverlapPercent { get; set; }

        /// <summary>
        /// Offset plus class-count and extremal-class settings. They are grouped together and sit
        /// apart from the averaging and window settings above.
        /// </summary>
        float Offset { get; set; }
        int NbClasses { get; set; }
        ExtremalClass ExtremalClass { get; set; }

        /// <summary>
        /// The window type and its parameter are set separately for the response and excitation
        /// sides. Each WindowType must be paired with its own parameter.
        /// </summary>
        WindowType ResponseWindowType { get; set; }
        float ResponseWindowParameter { get; set; }

        /// <summary>
        /// Excitation counterpart of ResponseWindowType and ResponseWindowParameter.
        /// </summary>
        WindowType ExcitationWindowType { get; set; }
        float ExcitationWindowParameter { get; set; }

        /// <summary>
        /// Reaction to an overload, how many retries to allow, and how often the display refreshes.
        /// </summary>
        OverloadAction OverloadAction { get; set; }
        int OverloadRetryCount { get; set; }
        int DisplayRefreshCount { get; set; }

        /// <summary>
        /// Roving mode, typed by the RovingMode enum.
        /// </summary>
        RovingMode RovingMode { get; set; }

        /// <summary>
        /// List mode kept as a raw int, not an enum.
        /// </summary>
        int ListMode { get; set; }

        /// <summary>
        /// Double-hit detection switch, its auto-correct option and its tolerance factor. The
        /// interface ties them together only by naming.
        /// </summary>
        bool DoubleHitDetectionEnabled { get; set; }
        bool DoubleHitAutoCorrect { get; set; }
        float DoubleHitToleranceFactor { get; set; }
        /// <summary>
        /// DC correction flag and two int settings for the average computation. They are kept apart
        /// from AverageNumber and AverageParameter.
        /// </summary>
        bool CorrectDC { get; set; }
        int ComputeAverageNumber { get; set; }
        int AverageCalculation { get; set; }

        /// <summary>
        /// Real-time processing flag and the number of results to produce.
        /// </summary>
        bool RealTime { get; set; }
        int NbOfResults { get; set; }

        /// <summary>
        /// Returns or sets the Database id of this instance.
        /// </summary>
        string DatabaseId { get; set; }

        /// <summary>
        /// Returns or sets the VirtualDatabaseName of this instance.
        /// </summary>
        string VirtualDatabaseName { get; set; }
    }
}
