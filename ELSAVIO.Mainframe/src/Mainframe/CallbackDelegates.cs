/*
 * Declares callback signatures: one with no arguments, a bool check on a program id plus up to
 * four argument strings, and bool handlers keyed by a ManagerEvent.
 */
using ELSAVIO.Common.Enums;
using mpNetDispatch;

namespace ELSAVIO.Mainframe
{
    public delegate void CloseSplashScreenEvent();
}

public delegate bool IsInsideComponentEvent(string strProgId, string strArguments, string strArguments2 = "", string strArguments3 = "", string strArguments4 = "");

/// <summary>
/// All ten event parameters are passed by ref, so a handler can replace any of them for the caller.
/// </summary>
public delegate bool MainWindowActionsEvent(ManagerEvent managerEvent, ref CEventParameter varEvent1, ref CEventParameter varEvent2, ref CEventParameter varEvent3, ref CEventParameter varEvent4, ref CEventParameter varEvent5, ref CEventParameter varEvent6, ref CEventParameter varEvent7, ref CEventParameter varEvent8, ref CEventParameter varEvent9, ref CEventParameter varEvent10);

public delegate bool IsMainWindowActionsEvent(ManagerEvent managerEvent);
