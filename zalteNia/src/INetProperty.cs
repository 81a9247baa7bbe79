using System.Runtime.InteropServices;
using System;

namespace zalteNia
{
    /// <summary>
    /// Interface for a <see cref="INetProperty"></see> instance
    /// </summary>
    [Guid("D84DA009-9B14-4dac-8402-6CCEFAF861FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetProperty
    {
        /// <summary>
        /// Returns the name of a given property
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Returns or sets the value of a property instance
        /// </summary>
        object Value { get; set; }
    }
}
