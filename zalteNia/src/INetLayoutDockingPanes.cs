/*
 * Dispatch contract for the docking-pane part of a layout, pairing a late-bound panes manager with
 * an XML root, a Serialize that produces XML and a parameterless Deserialize.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("7C6A04D8-2B1F-4501-89B8-5A9A75E2BCE9"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetLayoutDockingPanes
	{
		Object		DockingPanesManager { get; set; }
		XElement	ElementRoot { get; set; }
		XElement	Serialize();
		bool		Deserialize();
	}
}
