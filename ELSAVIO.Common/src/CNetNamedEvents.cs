using System.Threading;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
	/// <summary>
	/// This class creates the synchronization events for a named pipe communication
	/// </summary>
    public static class CNetNamedEvents
	{
		/// <summary>
		/// Open or create a system event
		/// </summary>
        /// <param name="name">The name of the event</param>
        /// <param name="initialState">The initial state of the event</param>
        /// <param name="mode">The reset mode of the event</param>
		/// <returns>The event</returns>
        public static EventWaitHandle OpenOrCreate(string name, bool initialState, EventResetMode mode)
		{
			// Returns the existing event when one with this name is already there, so initialState
			// and mode only take effect when this call creates it.
			EventWaitHandle eventObject = null;
			try
			{
				eventObject = EventWaitHandle.OpenExisting(name);
			}
			catch (WaitHandleCannotBeOpenedException)
			{
                // Between the failed open and this constructor another process can create the
                // event; the constructor then opens that one instead of failing.
                Logger.Debug("Handle '" + name + "' does not exist, create it.");
                eventObject = new EventWaitHandle(initialState, mode, name);
            }
            return eventObject;
		}

        /// <summary>
        /// Open or wait until a system event is created
        /// </summary>
        /// <param name="name">The name of the event</param>
        /// <returns>The event</returns>
        public static EventWaitHandle OpenOrWait(string name)
        {
            EventWaitHandle eventObject = null;
            // Blocks with no timeout until another process creates the event, polling every 50 ms
            // and logging a warning on each miss.
            while (eventObject == null)
            {
                try
                {
                    eventObject = EventWaitHandle.OpenExisting(name);
                }
                catch (WaitHandleCannotBeOpenedException ex)
                {
                    Logger.Warn(ex);
                    Thread.Sleep(50);
                }
            }
            return eventObject;
        }

		/// <summary>
		/// Open the system event
		/// </summary>
		/// <param name="name">The name of the event</param>
		/// <returns>The event</returns>
		public static EventWaitHandle Open(string name)
		{
			// Returns null when the event does not exist, so callers must check the result before
			// waiting on or signalling it.
			EventWaitHandle eventObject = null;
			try
			{
				eventObject = EventWaitHandle.OpenExisting(name);
            }
			catch (WaitHandleCannotBeOpenedException ex)
			{
                Logger.Trace("EventName: " + name);
                Logger.Warn(ex);
            }
			return eventObject;
		}
    }
}
