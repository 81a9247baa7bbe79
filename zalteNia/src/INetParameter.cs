using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Definition of the single parameter class. Used to contain a single USK parameter
    /// </summary>
    [Guid("48109B05-18C0-4c53-A890-50F4FB05A16A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetParameter: INetBusinessObjectBase
    {
        /// <summary>
        /// Gets or sets parameter name
        /// </summary>
        string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the parameter value
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Copy Parameter
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        bool Copy(INetParameter Input);

        /// <summary>
        /// Creates an deaph copy of the current INetParameter instance.
        /// </summary>
        /// <returns></returns>
        INetParameter Clone();

        /// <summary>
        /// Returns if parameters are equals
        /// </summary>
        /// <param name="other"><see cref="INetParameter"/> to be compare with the current one</param>
        /// <returns></returns>
        bool Equals(INetParameter other);
    }
}
