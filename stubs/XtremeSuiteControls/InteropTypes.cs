// Stand-in for interface types of the suite controls' type library (XtremeSuiteControls) that the
// part's interop files name but do not hold: the coclass, dispatch and event interfaces of
// its coclasses and the types its sink helper takes. Nothing calls them; they only let those files
// compile.
namespace XtremeSuiteControls
{
    /// <summary>
    /// Each interface here is empty and has no [ComImport] or GUID, so nothing can be called
    /// through it. Those of the type library carry the controls' properties, methods and events
    /// under fixed IIDs.
    /// </summary>
    public interface Button { }
    public interface CheckBox { }
    public interface ColorPicker { }
    public interface ComboBox { }
    public interface CommonDialog { }
    public interface DateTimePicker { }
    public interface FlatEdit { }
    public interface FormExtender { }
    public interface FrameBase { }
    public interface GroupBox { }
    public interface HexEdit { }
    public interface Label { }
    public interface ListBox { }
    public interface ListView { }
    public interface MonthCalendar { }
    public interface PopupControl { }
    public interface ProgressBar { }
    public interface PushButton { }
    public interface RadioButton { }
    public interface RenderBase { }
    public interface Resizer { }
    public interface ScrollBar { }
    public interface Slider { }
    public interface SpinButton { }
    public interface TabControl { }
    public interface TabControlPage { }
    public interface TagCloud { }
    public interface TaskDialog { }
    public interface TaskbarManager { }
    public interface TrayIcon { }
    public interface ColorManager : IColorManager { }
    public interface FrameShadow : IFrameShadow { }
    public interface FrameShadowManager : IFrameShadowManager { }
    public interface FrameShadows : IFrameShadows { }
    public interface ImageManagerIcons : IImageManagerIcons { }
    public interface PopupControlItem : IPopupControlItem { }
    public interface SuiteControlsGlobalSettings : ISuiteControlsGlobalSettings { }
    public interface TabManagerMargin : ITabManagerMargin { }
    public interface TabPaintManager : ITabPaintManager { }
    public interface TagCloudsStyles : ITagCloudsStyles { }
    public interface ToolTipContext : IToolTipContext { }
    public interface _DCommonDialog { }
    public interface _DDateTimePicker { }
    public interface _DFlatEdit { }
    public interface _DFormExtender { }
    public interface _DFrameBase { }
    public interface _DGroupBox { }
    public interface _DHexEdit { }
    public interface _DLabel { }
    public interface _DListBox { }
    public interface _DListView { }
    public interface _DMonthCalendar { }
    public interface _DPopupControl { }
    public interface _DProgressBar { }
    public interface _DPushButton { }
    public interface _DRenderBase { }
    public interface _DSpinButton { }
    public interface _DTabControl { }
    public interface _DTabControlPage { }
    public interface _DTagCloud { }
    public interface _DTaskDialog { }
    public interface _DTaskbarManager { }
    public interface _DTrayIcon { }
    public interface _DCheckBoxEvents_Event { }
    public interface _DColorPickerEvents_Event { }
    public interface _DComboBoxEvents_Event { }
    public interface _DCommonDialogEvents_Event { }
    public interface _DDateTimePickerEvents_Event { }
    public interface _DFlatEditEvents_Event { }
    public interface _DFormExtenderEvents_Event { }
    public interface _DFrameBaseEvents_Event { }
    public interface _DGroupBoxEvents_Event { }
    public interface _DHexEditEvents_Event { }
    public interface _DLabelEvents_Event { }
    public interface _DListBoxEvents_Event { }
    public interface _DListViewEvents_Event { }
    public interface _DMonthCalendarEvents_Event { }
    public interface _DPopupControlEvents_Event { }
    public interface _DProgressBarEvents_Event { }
    public interface _DPushButtonEvents_Event { }
    public interface _DRadioButtonEvents_Event { }
    public interface _DRenderBaseEvents_Event { }
    public interface _DResizerEvents_Event { }
    public interface _DScrollBarEvents_Event { }
    public interface _DSliderEvents_Event { }
    public interface _DSpinButtonEvents_Event { }
    public interface _DTabControlEvents_Event { }
    public interface _DTabControlPageEvents_Event { }
    public interface _DTagCloudEvents_Event { }
    public interface _DTaskDialogEvents_Event { }
    public interface _DTaskbarManagerEvents_Event { }
    public interface _DTrayIconEvents_Event { }
    public interface _DComboBoxEvents { }
    public interface _DTagCloudEvents { }
    public interface TagCloudTag { }
    public interface TagCloudStyle { }
    public delegate void _DTagCloudEvents_RClickEventHandler(TagCloudTag Sender);
    public delegate void _DTagCloudEvents_DoubleClickEventHandler(TagCloudTag Sender);
    public delegate void _DTagCloudEvents_SelectionChangedEventHandler(TagCloudTag Sender);
}
