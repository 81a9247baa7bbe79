/*
 * Dispatch contract for the main-frame part of a layout. Command bars, docking pane and form are
 * held as plain objects for late binding, and the state is turned into XML by Serialize and
 * handled by a parameterless Deserialize.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("6B3E8640-66E9-4CCB-B9A0-F3D632155225"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetLayoutMainFrame
	{
		XElement	ElementRoot { get; set; }
		XElement	Serialize();

		Object CommandBars { get; set; }
		Object DockingPane { get; set; }
		Object MainForm    { get; set; }

		bool Deserialize();
	}
}
