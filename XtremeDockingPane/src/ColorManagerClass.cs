/*
 * Declares a COM class whose methods are extern, so each call runs in the COM object. SetColor
 * takes a color index and an OLE_COLOR value, and GetCurrentSystemTheme returns the current system
 * theme.
 */
namespace XtremeDockingPane
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("C0DE1920-F3FE-46E7-BB64-DB033F439F8B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class ColorManagerClass : IColorManager, ColorManager
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetColor([In] XTPColorManagerColor Index, [In, ComAliasName("stdole.OLE_COLOR")] uint Color);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern XTPCurrentSystemTheme GetCurrentSystemTheme();
    }
}
