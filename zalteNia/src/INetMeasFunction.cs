/*
 * Dispatch contract for a single measurement function: a name and a value, both strings, plus
 * named property lookup on top of the business-object base.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("2E1D1132-CF63-4e1d-848D-42B004E94607"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetMeasFunction : INetBusinessObjectBase
	{
		string[] Properties { get; }

		INetProperty Property(object Index);
		String Name { get; set; }
		String Value { get; set; }
	}
}
