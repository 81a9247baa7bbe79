using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// This interface contains all parameters concerning <see cref="PostProcessing"/>
    /// </summary>
    [Guid("24F0CDC1-B6C2-4a74-9BE6-A6A0EAB398E5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPostProcessing: INetBusinessObjectBase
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
        bool Copy(INetPostProcessing Input);
        
        /// <summary>
        /// Creates an deaph copy of the current INetPostProcessing instance.
        /// </summary>
        /// <returns></returns>
        INetPostProcessing Clone();
        
        /// <summary>
        /// Returns if parameters are equals
        /// </summary>
        /// <param name="other"><see cref="INetPostProcessing"/> to be compare with the current one</param>
        /// <returns></returns>
        bool Equals(INetPostProcessing other);

        /// <summary>
        /// Returns or sets if the measurement have been post processed.
        /// </summary>
        bool Activated { get; set; }

        /// <summary>
        /// Returns or sets the replay start time.
        /// </summary>
        float ReplayStart { get; set; }

        /// <summary>
        /// Returns or sets the replay stop time.
        /// </summary>
        float ReplayStop { get; set; }

        /// <summary>
        /// Returns or sets the filename of this instance.
        /// </summary>
        string Filename { get; set; }

        /// <summary>
        /// Returns or sets the location of this instance.
        /// </summary>
        netLocation Location { get; set; }

        /// <summary>
        /// Returns or sets the DatabaseId of this instance.
        /// </summary>
        string DatabaseId { get; set; }

        /// <summary>
        /// Returns or sets the VirtualDatabaseName of this instance.
        /// </summary>
        string VirtualDatabaseName { get; set; }
    }
}
