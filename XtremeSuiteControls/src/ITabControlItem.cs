/*
 * Declares tab item dispatch calls. GetRect hands back four edges through out parameters, which
 * the interop layer fills by reference when the server returns.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[Guid("C0DE1920-9479-48D5-A14D-077A9FD5D276")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ITabControlItem
	{
		[DispId(11)]
		void Move(int Index);

		[DispId(13)]
		void GetRect([Out] out int Left, [Out] out int Top, [Out] out int Right, [Out] out int Bottom);

		[DispId(14)]
		void EnsureVisible();
	}
}
