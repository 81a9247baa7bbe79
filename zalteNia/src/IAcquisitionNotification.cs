/*
 * COM-visible callback contract through which a receiver learns when an acquisition button's
 * enabled state changes and when acquisition starts or stops.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid( "73798E8A-0F95-4D52-813E-F9AD80844C3A" )]
    [ComVisible( true )]
    public interface IAcquisitionNotification
    {
        void HandleAcquisitionButtonEnabledChanged( object sender, IAcquisitionButtonsEventArgs args );
        void HandleAcquisitionStarted( object sender, EventArgs args );
        void HandleAcquisitionStopped( object sender, EventArgs args );
    }
}
