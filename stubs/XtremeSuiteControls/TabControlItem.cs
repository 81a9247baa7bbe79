// Stand-in for a tab item of the suite controls' tab control (TabControlItem): the members the
// program calls on the items of AxTabControl.
namespace XtremeSuiteControls
{
    public interface TabControlItem
    {
        object Tag { get; set; }
        bool Selected { get; set; }
    }
}
