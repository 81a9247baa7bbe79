/*
 * IDispatch-only COM contract for a host that manages chart windows, each addressed by an integer
 * handle. Through it callers create, enumerate, close and remove windows. They can also read or
 * set each window's border style, size, state, start position, visibility and applied DPI. The
 * host exposes its process id and the control object behind a handle.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid( "5B34BD08-0035-4d64-BA2A-13DAEF84D932" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    [ComVisible( true )]
    public interface IChartHoster
    {
        int GetWindowBorderStyle( int chartHandle );
        void SetWindowBorderStyle( int chartHandle, int style );
        int WindowWidth(int chartHandle);
        int WindowHeight(int chartHandle);
        int WindowState( int chartHandle );
        int StartUpPosition(int chartHandle);

        void ResizeForm(int chartHandle, int ancho, int alto);
        void AppliedDPI(int chartHandle, int dpi);
        bool IsFormOpen(int chartHandle);
        void CloseForm( int chartHandle );
        bool GetVisible(int chartHandle);
        void SetVisible(int chartHandle, bool visible);


        int HandleCount { get; }
        int Handle( int index );
        int ProcessId { get; }
        int CreateWindow();
        bool RemoveWindow( int chartHandle );
        bool SetDropEndReceiver(int chartHandle, int targetWindow);
        object Control ( int chartHandle);
        
    }
}
