/*
 * Declares dispatch calls for a popup item. Two icon setters take a 32-bit OLE_HANDLE and an
 * XTPPopupItemIcon selector, and SetIcons also takes an OLE_COLOR packed into a uint. The other
 * three calls are parameterless.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("C0DE1920-E2D7-4AE7-ACCF-EC2209058C15")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPopupControlItem
	{
		[DispId(9)]
		void SetIcon([ComAliasName("stdole.OLE_HANDLE")] int Handle, XTPPopupItemIcon itemIcon);

		[DispId(10)]
		void SetIcons([ComAliasName("stdole.OLE_HANDLE")] int Handle, [ComAliasName("stdole.OLE_COLOR")] uint TransparentColor, XTPPopupItemIcon itemIcon);

		[DispId(11)]
		void CenterIcon();

		[DispId(12)]
		void CalculateHeight();
		[DispId(13)]
		void CalculateWidth();
	}
}
