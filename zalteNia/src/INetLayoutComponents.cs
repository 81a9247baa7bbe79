/*
 * Dispatch contract for the component part of a layout: a list of storage entries built with Add,
 * read back by index or enumeration, turned into XML by Serialize and restored by Deserialize.
 * Deserialize has no parameters, so its input must already be held by the object; ElementRoot is
 * the settable XML member.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Collections;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("26A7DA13-7E68-4AE4-B9A3-4F4828B63A7E"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetLayoutComponents
	{
		XElement	ElementRoot { get; set; }
		XElement	Serialize();
		bool		Deserialize();

		INetStorage	Add();
		void		Clear();
		int			Count();
		INetStorage	Item(int Index);
		IEnumerator	GetEnumerator();
	}
}
