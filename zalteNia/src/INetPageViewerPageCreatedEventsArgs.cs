using ELSAVIO.Common.Enums;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// This interface is used by an Automation container (e.g Ice-Breaker PageViewer) to pass Selection list, the
    /// componentInterface to counterpart, mostly a Tabbed Dialog.
    /// </summary>
    [Guid("1C604961-D8C9-49b9-A383-3254E6B7F928")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPageViewerPageCreatedEventsArgs 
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
    }
}
