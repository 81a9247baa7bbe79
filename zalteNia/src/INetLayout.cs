/*
 * Dispatch contract for the window layout. Initialize receives the main frame's docking panes,
 * command bars, viewer page manager and form, and Save, Open and Close act on layout files. The
 * three sub-objects expose the component, main-frame and docking-pane parts of a layout.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("DA31423D-0614-4387-BC21-FE8B72B5B778"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetLayout
	{
		INetLayoutComponents	Components { get; }
		INetLayoutMainFrame		MainFrame { get; }
		INetLayoutDockingPanes	DockingPanes { get; }

		bool	Initialize( Object MainframeDockingPanes, Object MainframeCommandBars, INetMainframePagesManager ViewersDockingPanes, Object MainForm );
		/// <summary>
		/// The default flags value is a constant cast to the enum. As a C# optional argument, it is
		/// compiled into every caller that omits it.
		/// </summary>
		bool	Save( string Filename, ELSAVIO.Common.Enums.eLayoutFlags Flags = (ELSAVIO.Common.Enums.eLayoutFlags)14 );
		bool	Open( string Filename );
		bool	Close();
	}
}
