/*
 * Declares the check box control's hidden dispatch interface, reached through IDispatch, with
 * AboutBox at stock DispId -552. DefaultMember names Value as the default member for reflection
 * and late binding.
 */
namespace XtremeSuiteControls
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComVisible(true), ComImport(), Guid("C0DE1920-E671-4AE7-9D30-7FCC691B24FC"),TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMemberAttribute("Value")]
    public interface _DCheckBox
    {
        [DispId(-552)]
        void AboutBox();
    }
}
