/*
 * IDispatch-only COM contract for a hosted component: identity (name, ProgId, version),
 * visibility, window handle, and the manager received through Initialize. The host drives it
 * through Initialize, Execute with one required and nine optional parameters, OnEvent for manager
 * events, ReadProperties and WriteProperties against storage, and Close.
 */
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid( "22C63114-8E9F-4B3D-90D2-82E13518695B" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    [ComVisible( true )]
    public interface IComponentInterface
    {
        string Name { get; set; }
        string ProgId { get; }
        string Version { get; }
        bool Visible { get; set; }

        INetManager Manager { get; }

        int hWnd { get; }

        object Object { get; }

        bool CanMultiInstance { get; }

        bool Initialize( INetManager manager, string progId );

        void Execute( object varParameter1, object pvarParameter2 = null, object pvarParameter3 = null,
            object pvarParameter4 = null, object pvarParameter5 = null, object pvarParameter6 = null,
            object pvarParameter7 = null, object pvarParameter8 = null, object pvarParameter9 = null,
            object pvarParameter10 = null );

        bool Close();

        /// <summary>
        /// The ten event arguments are passed by reference, so a component can replace values that
        /// the caller sees after the call returns.
        /// </summary>
        void OnEvent( ELSAVIO.Common.Enums.ManagerEvent managerEvent,
            ref object pvarEvent1 , ref object pvarEvent2, ref object pvarEvent3,
            ref object pvarEvent4 , ref object pvarEvent5, ref object pvarEvent6,
            ref object pvarEvent7 , ref object pvarEvent8, ref object pvarEvent9,
            ref object pvarEvent10);

        void ReadProperties( INetStorage NetStorage, ELSAVIO.Common.Enums.eLayoutOptions ReadOptions );

        void WriteProperties( INetStorage NetStorage, ELSAVIO.Common.Enums.eLayoutOptions WriteOptions );
    }
}
