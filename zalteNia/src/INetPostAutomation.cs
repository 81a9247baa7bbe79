using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// This interface contains all parameters concerning <see cref="PostAutomation"/>
    /// </summary>
    [Guid("14d6a4c2-65d9-4b76-9088-726bdea0a0d1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPostAutomation: INetBusinessObjectBase
    {
        /// <summary>
        /// Names of the properties exposed through Property(Index), in the same style as the other
        /// settings interfaces.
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
        bool Copy(INetPostAutomation Input);

        /// <summary>
        /// Creates an deaph copy of the current INetPostAutomation instance.
        /// </summary>
        /// <returns></returns>
        INetPostAutomation Clone();
        
        /// <summary>
        /// Returns if parameters are equals
        /// </summary>
        /// <param name="other"><see cref="INetPostAutomation"/> to be compare with the current one</param>
        /// <returns></returns>
        bool Equals(INetPostAutomation other);

        /// <summary>
        /// Returns or sets the mode of this instance.
        /// </summary>
        netPostAutomationMode Mode { get; set; }

        /// <summary>
        /// Returns or sets the cdondition of this instance.
        /// </summary>
        netPostAutomationCondition Condition { get; set; }

        /// <summary>
        /// Returns or sets the filename of this instance.
        /// </summary>
        string Filename { get; set; }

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
