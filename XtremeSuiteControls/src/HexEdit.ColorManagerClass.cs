/*
 * Declares a COM class wrapper whose methods the runtime forwards to the COM object. SetColor
 * assigns an OLE_COLOR to an indexed color slot, and GetCurrentSystemTheme reports the theme as an
 * XTPCurrentSystemTheme.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C0DE1920-DE43-4B56-BCEB-E14B825CF245")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public class ColorManagerClass : IColorManager, ColorManager
    {
        /// <summary>
        /// These DispId values must match the dispatch IDs in the type library.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetColor([In] XTPColorManagerColor Index, [ComAliasName("stdole.OLE_COLOR")][In] uint Color);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern XTPCurrentSystemTheme GetCurrentSystemTheme();
    }
}
