using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// This interface contains all parameters concerning <see cref="Resampling"/>
    /// </summary>
    [Guid("32815033-5436-47ce-9F72-D3BFE4E124B7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetResampling: INetBusinessObjectBase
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
        bool Copy(INetResampling Input);
        
        /// <summary>
        /// Creates an deaph copy of the current INetResampling instance.
        /// </summary>
        /// <returns></returns>
        INetResampling Clone();
        
        /// <summary>
        /// Returns if parameters are equals
        /// </summary>
        /// <param name="other"><see cref="INetResampling"/> to be compare with the current one</param>
        /// <returns></returns>
        bool Equals(INetResampling other);
        /// <summary>
        /// Returns or sets if the measurement is to be resampled.
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// Returns or sets the sample frequency of this instance.
        /// </summary>
        float SampleFrequency { get; set; }

        /// <summary>
        /// Returns or sets the blocksize of this instance.
        /// </summary>
        int Blocksize { get; set; }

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
