/*
 * Contract for a business object that is configured with integer-keyed actions, use cases and
 * message texts, and that receives user actions as integers. It also takes a warning callback and
 * a waiting-window close callback, and exposes cancelling an update and whether one was cancelled.
 */
using System;
using System.Collections.Generic;

namespace zalteNia
{
    public interface IAsyncFunctionFlowHandler : INetBusinessObjectBase
    {
        bool UpdateCanceled { get; }

        void SetFunctions(Dictionary<int, Action> actions);

        void SetUseCaseMessagesDictionary(Dictionary<int, string> dictionary);

        void SetUseCases(Dictionary<int, Func<IUpdateControlItem>> useCases);

        void SetUseCases(Dictionary<int, IUpdateControlItem> useCases);

        void SetWarningFunction(Action<IWarningEventArgs> action);

        void SetWaitingWindowCloseAction(Action onWaitingWindowCloseAction);

        void PushUserAction(int userAction);

        void SetFunctionsMessagesDictionary(Dictionary<int, string> dictionary);

        void CancelUpdate(bool cancelUpdate = true);
    }
}
