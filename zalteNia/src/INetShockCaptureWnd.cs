/*
 * Declares a COM dispatch contract for a window: creation and closing, an int handle, visibility
 * and enablement, initialization with an INetManager, updates and a stop notification.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("C7EA287C-8B10-4b79-81C2-0214960D4592")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetShockCaptureWnd
    {

        bool Create();
        bool IsHandleCreated { get; }
        bool Close();
        int Handle { get; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        bool Initialization(INetManager Manager);
        bool Update();
        bool OnStop();
    }
}
