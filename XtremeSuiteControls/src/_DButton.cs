/*
 * Declares the button control's hidden dispatch interface. Calls reach the control through
 * IDispatch by the stock DispIds -551 (DoClick) and -552 (AboutBox).
 */
namespace XtremeSuiteControls
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), ComImport(), Guid("C0DE1920-F036-40C6-8589-63F3E8E8880B"),TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DButton
    {
        [DispId(-551)]
        void DoClick();

        [DispId(-552)]
        void AboutBox();
    }
}
