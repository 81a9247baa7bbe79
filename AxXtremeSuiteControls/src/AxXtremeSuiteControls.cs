namespace AxXtremeSuiteControls {
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DMonthCalendarEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DMonthCalendarEvents_MouseUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's SelChange event.
    /// </summary>
    public delegate void _DMonthCalendarEvents_SelChangeEventHandler(object sender, AxXtremeSuiteControls._DMonthCalendarEvents_SelChangeEvent e);

    /// <summary>
    ///  A delegate to handle OCX's ItemClick event.
    /// </summary>
    public delegate void _DPopupControlEvents_ItemClickEventHandler(object sender, AxXtremeSuiteControls._DPopupControlEvents_ItemClickEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DProgressBarEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DProgressBarEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseMove event.
    /// </summary>
    public delegate void _DProgressBarEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DProgressBarEvents_MouseMoveEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DProgressBarEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DProgressBarEvents_MouseUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyDown event.
    /// </summary>
    public delegate void _DPushButtonEvents_KeyDownEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_KeyDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyPress event.
    /// </summary>
    public delegate void _DPushButtonEvents_KeyPressEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_KeyPressEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyUp event.
    /// </summary>
    public delegate void _DPushButtonEvents_KeyUpEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_KeyUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DPushButtonEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseMove event.
    /// </summary>
    public delegate void _DPushButtonEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_MouseMoveEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DPushButtonEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_MouseUpEvent e);
    /// <summary>
    /// A delegate to handle OCX's OLEDragDrop event on the push button. A method attached here must
    /// take exactly an object sender and a _DPushButtonEvents_OLEDragDropEvent argument. C#
    /// delegate types are never interchangeable, even when their signatures match, so this type
    /// cannot be passed where one of the other OLEDragDrop handler types is expected without
    /// wrapping it in a new delegate.
    /// </summary>
    public delegate void _DPushButtonEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_OLEDragDropEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLEDragOver event.
    /// </summary>
    public delegate void _DPushButtonEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_OLEDragOverEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyDown event.
    /// </summary>
    public delegate void _DRadioButtonEvents_KeyDownEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_KeyDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyPress event.
    /// </summary>
    public delegate void _DRadioButtonEvents_KeyPressEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_KeyPressEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyUp event.
    /// </summary>
    public delegate void _DRadioButtonEvents_KeyUpEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_KeyUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DRadioButtonEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseMove event.
    /// </summary>
    public delegate void _DRadioButtonEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_MouseMoveEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DRadioButtonEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_MouseUpEvent e);
    /// <summary>
    /// A delegate to handle OCX's OLEDragDrop event on the radio button. Its argument type,
    /// _DRadioButtonEvents_OLEDragDropEvent, is distinct from the push button's. A single handler
    /// method can serve both controls only if it is bound once to each delegate type. Assigning one
    /// delegate instance to the other type does not compile.
    /// </summary>
    public delegate void _DRadioButtonEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_OLEDragDropEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLEDragOver event.
    /// </summary>
    public delegate void _DRadioButtonEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_OLEDragOverEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DResizerEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseMove event.
    /// </summary>
    public delegate void _DResizerEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseMoveEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DResizerEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseWheel event.
    /// </summary>
    public delegate void _DResizerEvents_MouseWheelEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseWheelEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DSliderEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DSliderEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseMove event.
    /// </summary>
    public delegate void _DSliderEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DSliderEvents_MouseMoveEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DSliderEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DSliderEvents_MouseUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's BeforeItemClick event.
    /// </summary>
    public delegate void _DTabControlEvents_BeforeItemClickEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_BeforeItemClickEvent e);

    /// <summary>
    ///  A delegate to handle OCX's ItemDblClick event.
    /// </summary>
    public delegate void _DTabControlEvents_ItemDblClickEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_ItemDblClickEvent e);

    /// <summary>
    ///  A delegate to handle OCX's ItemOrderChanged event.
    /// </summary>
    public delegate void _DTabControlEvents_ItemOrderChangedEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_ItemOrderChangedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseMove event.
    /// </summary>
    public delegate void _DTabControlEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_MouseMoveEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DTabControlEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_MouseUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's NavigateButtonClick event.
    /// </summary>
    public delegate void _DTabControlEvents_NavigateButtonClickEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_NavigateButtonClickEvent e);
    /// <summary>
    /// A delegate to handle OCX's OLEDragDrop event on the tab control. It sits beside the
    /// OLEDragOver handler below. Renaming either type or changing its parameters breaks every
    /// subscription that names it, because the compiler resolves handler types by name and
    /// signature, not by the event they serve.
    /// </summary>
    public delegate void _DTabControlEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_OLEDragDropEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLEDragOver event.
    /// </summary>
    public delegate void _DTabControlEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_OLEDragOverEvent e);

    /// <summary>
    ///  A delegate to handle OCX's SelectedChanged event.
    /// </summary>
    public delegate void _DTabControlEvents_SelectedChangedEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_SelectedChangedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DTabControlPageEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DTabControlPageEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_MouseUpEvent e);
    /// <summary>
    /// A delegate to handle OCX's OLEDragDrop event on a tab control page. Page events get their
    /// own handler types, separate from the tab control's. A drop on a page therefore needs a
    /// subscription of this type, even when the same method already handles drops on the tab
    /// control.
    /// </summary>
    public delegate void _DTabControlPageEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_OLEDragDropEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLEDragOver event.
    /// </summary>
    public delegate void _DTabControlPageEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_OLEDragOverEvent e);

    /// <summary>
    ///  A delegate to handle OCX's DoubleClick event.
    /// </summary>
    public delegate void _DTagCloudEvents_DoubleClickEventHandler(object sender, AxXtremeSuiteControls._DTagCloudEvents_DoubleClickEvent e);

    /// <summary>
    ///  A delegate to handle OCX's RClick event.
    /// </summary>
    public delegate void _DTagCloudEvents_RClickEventHandler(object sender, AxXtremeSuiteControls._DTagCloudEvents_RClickEvent e);

    /// <summary>
    ///  A delegate to handle OCX's SelectionChanged event.
    /// </summary>
    public delegate void _DTagCloudEvents_SelectionChangedEventHandler(object sender, AxXtremeSuiteControls._DTagCloudEvents_SelectionChangedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's ButtonClicked event.
    /// </summary>
    public delegate void _DTaskDialogEvents_ButtonClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_ButtonClickedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's ExpandButtonClicked event.
    /// </summary>
    public delegate void _DTaskDialogEvents_ExpandButtonClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_ExpandButtonClickedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's HyperlinkClicked event.
    /// </summary>
    public delegate void _DTaskDialogEvents_HyperlinkClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_HyperlinkClickedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's RadioButtonClicked event.
    /// </summary>
    public delegate void _DTaskDialogEvents_RadioButtonClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_RadioButtonClickedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's Timer event.
    /// </summary>
    public delegate void _DTaskDialogEvents_TimerEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_TimerEvent e);

    /// <summary>
    ///  A delegate to handle OCX's VerificationClicked event.
    /// </summary>
    public delegate void _DTaskDialogEvents_VerificationClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_VerificationClickedEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DTrayIconEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DTrayIconEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DTrayIconEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTrayIconEvents_MouseUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's AfterLabelEdit event.
    /// </summary>
    public delegate void _DTreeViewEvents_AfterLabelEditEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_AfterLabelEditEvent e);

    /// <summary>
    ///  A delegate to handle OCX's BeforeLabelEdit event.
    /// </summary>
    public delegate void _DTreeViewEvents_BeforeLabelEditEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_BeforeLabelEditEvent e);

    /// <summary>
    ///  A delegate to handle OCX's Collapse event.
    /// </summary>
    public delegate void _DTreeViewEvents_CollapseEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_CollapseEvent e);

    /// <summary>
    ///  A delegate to handle OCX's Expand event.
    /// </summary>
    public delegate void _DTreeViewEvents_ExpandEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_ExpandEvent e);

    /// <summary>
    ///  A delegate to handle OCX's Expanding event.
    /// </summary>
    public delegate void _DTreeViewEvents_ExpandingEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_ExpandingEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyDown event.
    /// </summary>
    public delegate void _DTreeViewEvents_KeyDownEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_KeyDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyPress event.
    /// </summary>
    public delegate void _DTreeViewEvents_KeyPressEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_KeyPressEvent e);

    /// <summary>
    ///  A delegate to handle OCX's KeyUp event.
    /// </summary>
    public delegate void _DTreeViewEvents_KeyUpEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_KeyUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseDown event.
    /// </summary>
    public delegate void _DTreeViewEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_MouseDownEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseMove event.
    /// </summary>
    public delegate void _DTreeViewEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_MouseMoveEvent e);

    /// <summary>
    ///  A delegate to handle OCX's MouseUp event.
    /// </summary>
    public delegate void _DTreeViewEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_MouseUpEvent e);

    /// <summary>
    ///  A delegate to handle OCX's NodeCheck event.
    /// </summary>
    public delegate void _DTreeViewEvents_NodeCheckEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_NodeCheckEvent e);

    /// <summary>
    ///  A delegate to handle OCX's NodeClick event.
    /// </summary>
    public delegate void _DTreeViewEvents_NodeClickEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_NodeClickEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLECompleteDrag event.
    /// </summary>
    public delegate void _DTreeViewEvents_OLECompleteDragEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLECompleteDragEvent e);
    /// <summary>
    /// A delegate to handle OCX's OLEDragDrop event on the tree view. Like the other tree view OLE
    /// handlers around it, its sender is typed only as object. A handler that needs the tree view
    /// must cast sender and should expect the cast to fail if the method is also attached to other
    /// controls.
    /// </summary>
    public delegate void _DTreeViewEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLEDragDropEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLEDragOver event.
    /// </summary>
    public delegate void _DTreeViewEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLEDragOverEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLEGiveFeedback event.
    /// </summary>
    public delegate void _DTreeViewEvents_OLEGiveFeedbackEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLEGiveFeedbackEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLESetData event.
    /// </summary>
    public delegate void _DTreeViewEvents_OLESetDataEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLESetDataEvent e);

    /// <summary>
    ///  A delegate to handle OCX's OLEStartDrag event.
    /// </summary>
    public delegate void _DTreeViewEvents_OLEStartDragEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLEStartDragEvent e);

    /// <summary>
    ///  A delegate to handle OCX's BeforeNavigate2 event.
    /// </summary>
    public delegate void _DWebBrowserEvents_BeforeNavigate2EventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_BeforeNavigate2Event e);

    /// <summary>
    ///  A delegate to handle OCX's CommandStateChange event.
    /// </summary>
    public delegate void _DWebBrowserEvents_CommandStateChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_CommandStateChangeEvent e);

    /// <summary>
    ///  A delegate to handle OCX's DocumentComplete event.
    /// </summary>
    public delegate void _DWebBrowserEvents_DocumentCompleteEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_DocumentCompleteEvent e);

    /// <summary>
    ///  A delegate to handle OCX's NavigateComplete2 event.
    /// </summary>
    public delegate void _DWebBrowserEvents_NavigateComplete2EventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_NavigateComplete2Event e);

    /// <summary>
    ///  A delegate to handle OCX's NavigateError event.
    /// </summary>
    public delegate void _DWebBrowserEvents_NavigateErrorEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_NavigateErrorEvent e);

    /// <summary>
    ///  A delegate to handle OCX's NewWindow2 event.
    /// </summary>
    public delegate void _DWebBrowserEvents_NewWindow2EventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_NewWindow2Event e);

    /// <summary>
    ///  A delegate to handle OCX's ProgressChange event.
    /// </summary>
    public delegate void _DWebBrowserEvents_ProgressChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_ProgressChangeEvent e);

    /// <summary>
    ///  A delegate to handle OCX's PropertyChange event.
    /// </summary>
    public delegate void _DWebBrowserEvents_PropertyChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_PropertyChangeEvent e);

    /// <summary>
    ///  A delegate to handle OCX's SetSecureLockIcon event.
    /// </summary>
    public delegate void _DWebBrowserEvents_SetSecureLockIconEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_SetSecureLockIconEvent e);

    /// <summary>
    ///  A delegate to handle OCX's StatusTextChange event.
    /// </summary>
    public delegate void _DWebBrowserEvents_StatusTextChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_StatusTextChangeEvent e);

    /// <summary>
    ///  A delegate to handle OCX's TitleChange event.
    /// </summary>
    public delegate void _DWebBrowserEvents_TitleChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_TitleChangeEvent e);

    /// <summary>
    ///  A delegate to handle OCX's WindowClosing event.
    /// </summary>
    public delegate void _DWebBrowserEvents_WindowClosingEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowClosingEvent e);

    /// <summary>
    ///  A delegate to handle OCX's WindowSetHeight event.
    /// </summary>
    public delegate void _DWebBrowserEvents_WindowSetHeightEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetHeightEvent e);

    /// <summary>
    ///  A delegate to handle OCX's WindowSetLeft event.
    /// </summary>
    public delegate void _DWebBrowserEvents_WindowSetLeftEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetLeftEvent e);

    /// <summary>
    ///  A delegate to handle OCX's WindowSetResizable event.
    /// </summary>
    public delegate void _DWebBrowserEvents_WindowSetResizableEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetResizableEvent e);

    /// <summary>
    ///  A delegate to handle OCX's WindowSetTop event.
    /// </summary>
    public delegate void _DWebBrowserEvents_WindowSetTopEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetTopEvent e);

    /// <summary>
    ///  A delegate to handle OCX's WindowSetWidth event.
    /// </summary>
    public delegate void _DWebBrowserEvents_WindowSetWidthEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetWidthEvent e);
}
