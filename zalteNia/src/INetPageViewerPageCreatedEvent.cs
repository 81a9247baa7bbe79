using ELSAVIO.Common.Enums;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// This interface is used by an Automation container (e.g Ice-Breaker PageViewer) to pass Selection list, the
    /// componentInterface and the progId to a counterpart, mostly a Tabbed Dialog.
    /// </summary>
    /// <remarks>The Selection list can only be passed by container, except for Graph component</remarks>
    [Guid("638AE057-0D91-40d0-B03B-CFB1F86E240D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPageViewerPageCreatedEvent
    {
        /// <summary>
        /// Gets or sets a Selection list through an ArrayList of measurment.
        /// </summary>
        ArrayList List { get; set; }

        /// <summary>
        /// Specifies a <see cref="IComponentInterface"/> to transfert to an other component.
        /// </summary>
        IComponentInterface Component { get; set; }
        
        /// <summary>
        /// Specifies the ProgID of the component to pass to counterpart page
        /// </summary>
        string ComponentProgId { get; set; }
        
        /// <summary>
        /// Specifies the <see cref="eControlType"/> to transfert to an other component
        /// </summary>
        eControlType ControlType { get; set; }

        /// <summary>
        /// Specifies the handler of OnPageCreated event. 
        /// </summary>
        NetPageViewerPageCreatedEvent OnPageCreated { get; set; }

    }
}
