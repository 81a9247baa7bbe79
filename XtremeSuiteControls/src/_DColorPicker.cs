/*
 * Declares the color picker's hidden dispatch interface: AboutBox at stock DispId -552, SetNoColor
 * at 72, and GetSelectedAsLong at 73, which returns a 32-bit integer.
 */
namespace XtremeSuiteControls
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), ComImport(), Guid("C0DE1920-4AE7-47F4-BEA6-8F376D7947B2"),TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DColorPicker
    {
        [DispId(-552)]
        void AboutBox();
        
        [DispId(72)]
        void SetNoColor();
        
        [DispId(73)]
        int GetSelectedAsLong();
    }
}
