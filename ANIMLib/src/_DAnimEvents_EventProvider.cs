/*
 * Bridges a COM object's connection point for the _DAnimEvents event interface to .NET delegates.
 * Each add_ method subscribes one handler: it creates a fresh _DAnimEvents_SinkHelper, advises it
 * on the connection point and keeps it with its cookie. Each remove_ method finds the first helper
 * holding an equal delegate, unadvises it and drops it. The connection point is looked up lazily
 * on the first add via Init, through a weakly held IConnectionPointContainer given to the
 * constructor. When a removal empties the list, the connection point is released and both fields
 * return to null, so the next add starts over with Init.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace ANIMLib
{
	internal sealed partial class _DAnimEvents_EventProvider : _DAnimEvents_Event , IDisposable
	{
		 /// <summary>
		 /// Held weakly so the provider does not keep the COM container alive. Init reads Target,
		 /// so if the container has been collected before the first add, the cast yields null and
		 /// the FindConnectionPoint call throws NullReferenceException.
		 /// </summary>
		 private WeakReference m_wkConnectionPointContainer;
		/// <summary>
		/// One helper per subscribed handler, across all events, in subscription order; null until
		/// Init runs and set back to null when the last helper is removed.
		/// </summary>
		ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Set by Init just before the list is created and cleared together with it on the last
		/// removal; the add methods test this field while the remove methods test the list.
		/// </summary>
		IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Called only under the lock and only while m_ConnectionPoint is null, so the lookup
		/// happens on the first add and again after every full unsubscribe.
		/// </summary>
		private void Init()
		{
			IConnectionPoint tmpConnectionPoint=null;
			// Interface ID passed to FindConnectionPoint to pick the event interface that the sink
			// helpers implement.
			Guid tmp=new Guid(new Byte[]{116,15,174,22,234,54,48,76,
			145,217,255,0,144,147,4,61});
			((IConnectionPointContainer)m_wkConnectionPointContainer.Target).
				FindConnectionPoint(ref tmp, out tmpConnectionPoint);
			m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Every subscription gets its own COM connection, so adding the same handler twice advises
		/// two helpers and takes two removals to undo.
		/// </summary>
		public void add_Pick(_DAnimEvents_PickEventHandler handler)
		{
			// Locking this instance keeps lazy Init, Advise and the list append from interleaving
			// with another add or remove.
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				// Only the Pick delegate is set on this helper, so its other event methods find
				// null and return, and this connection reacts to Pick alone.
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				// Advise comes before the list append, so if it throws the helper is never listed
				// and nothing needs undoing; a callback arriving before the delegate is stored
				// finds null and is ignored.
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				// The cookie is the only handle Unadvise accepts later, so it travels with the
				// helper that remove_Pick will find.
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_PickDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Removes at most one subscription: the first helper in list order whose Pick delegate
		/// equals the handler. Delegate equality compares target and method, so a newly built
		/// delegate for the same method and object matches. If nothing matches, the call changes
		/// nothing.
		/// </summary>
		public void remove_Pick(_DAnimEvents_PickEventHandler handler)
		{
			lock(this)
			{
				// Null both before the first add and after the last removal; in either case there
				// is nothing to unadvise.
				if (m_aEventSinkHelpers != null)
				{
					// Read once, before any removal; the loop leaves right after its single
					// RemoveAt, so this stale bound never indexes past the end.
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							// All events share one list, so helpers created for other events hold
							// null here and are skipped.
							if ((sinkHelper.m_PickDelegate!=null) && (sinkHelper.m_PickDelegate.Equals(handler)))
							{
								// The helper leaves the list before Unadvise runs, so if Unadvise
								// throws, the helper is already gone from the list.
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// helperCount is the size before this removal: above 1 means other
								// subscriptions, possibly for other events, still need the
								// connection point; exactly 1 means the list is now empty.
								// Example: with Pick and Drop subscribed, removing Pick sees 2 and
								// keeps the connection point.
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									// Releases the wrapper's reference to the connection point;
									// the nulls that follow make the next add run Init again for a
									// fresh lookup.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							// Advances only on a mismatch, since a match always leaves the loop.
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// Same subscription scheme as add_Pick, but the helper answers only Drop callbacks, whose
		/// string, string and int arguments reach the handler unchanged.
		/// </summary>
		public void add_Drop(_DAnimEvents_DropEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_DropDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Matches only m_DropDelegate, so helpers subscribed for any other event are never removed
		/// here.
		/// </summary>
		public void remove_Drop(_DAnimEvents_DropEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_DropDelegate!=null) && (sinkHelper.m_DropDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									// Reached only when the Drop helper just removed was the last
									// subscription of any event.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// Print handlers take no arguments; the helper's Print method just invokes the stored
		/// delegate.
		/// </summary>
		public void add_Print(_DAnimEvents_PrintEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_PrintDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_Print(_DAnimEvents_PrintEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							// Comparing only the Print field means a handler removed here must be
							// the exact method and target that was added for Print.
							if ((sinkHelper.m_PrintDelegate!=null) && (sinkHelper.m_PrintDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// If Init throws here, nothing was added and both fields stay null, so a later add retries
		/// the lookup.
		/// </summary>
		public void add_FormatApplyToAll(_DAnimEvents_FormatApplyToAllEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_FormatApplyToAllDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Removals need not follow add order; the first equal delegate wins even when it sits
		/// after helpers for other events.
		/// </summary>
		public void remove_FormatApplyToAll(_DAnimEvents_FormatApplyToAllEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_FormatApplyToAllDelegate!=null) && (sinkHelper.m_FormatApplyToAllDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// Each call opens a connection, so n FormatLoad handlers mean n callbacks from the source
		/// per FormatLoad, each invoking one handler.
		/// </summary>
		public void add_FormatLoad(_DAnimEvents_FormatLoadEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_FormatLoadDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_FormatLoad(_DAnimEvents_FormatLoadEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Example: with helpers FormatLoad, FormatSave, FormatLoad listed and one
					// FormatLoad handler used for both, removal deletes index 0 and leaves the
					// later FormatLoad connection in place.
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_FormatLoadDelegate!=null) && (sinkHelper.m_FormatLoadDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		public void add_FormatSave(_DAnimEvents_FormatSaveEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				// Only this field is set, so the helper stays inert for the other eleven events.
				sinkHelper.m_FormatSaveDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_FormatSave(_DAnimEvents_FormatSaveEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_FormatSaveDelegate!=null) && (sinkHelper.m_FormatSaveDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									// Releasing at this point means the provider stops holding the
									// connection point as soon as its last subscription goes,
									// without waiting for Dispose.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// Subscribes FormatSaveAsDefault through its own helper and cookie, like the other add
		/// methods.
		/// </summary>
		public void add_FormatSaveAsDefault(_DAnimEvents_FormatSaveAsDefaultEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_FormatSaveAsDefaultDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_FormatSaveAsDefault(_DAnimEvents_FormatSaveAsDefaultEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							// Helpers whose FormatSaveAsDefault field is null, which covers every
							// helper made for another event, never match.
							if ((sinkHelper.m_FormatSaveAsDefaultDelegate!=null) && (sinkHelper.m_FormatSaveAsDefaultDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		public void add_FormatResetDefault(_DAnimEvents_FormatResetDefaultEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				// The assignment happens after Advise succeeded, so a listed helper always carries
				// a real cookie.
				sinkHelper.m_FormatResetDefaultDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_FormatResetDefault(_DAnimEvents_FormatResetDefaultEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_FormatResetDefaultDelegate!=null) && (sinkHelper.m_FormatResetDefaultDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		public void add_FormatLoadDefault(_DAnimEvents_FormatLoadDefaultEventHandler handler)
		{
			lock(this)
			{
				// The null test sits inside the lock, so two threads adding at once cannot both
				// run Init.
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_FormatLoadDefaultDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_FormatLoadDefault(_DAnimEvents_FormatLoadDefaultEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							// Searching stops at the first equal FormatLoadDefault delegate; any
							// duplicates further on stay advised.
							if ((sinkHelper.m_FormatLoadDefaultDelegate!=null) && (sinkHelper.m_FormatLoadDefaultDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// StartDrop and EndDrop are separate subscriptions with separate helpers, so a handler
		/// added for one receives nothing from the other.
		/// </summary>
		public void add_StartDrop(_DAnimEvents_StartDropEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_StartDropDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_StartDrop(_DAnimEvents_StartDropEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_StartDropDelegate!=null) && (sinkHelper.m_StartDropDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									// Once released, the connection point is not touched again
									// until Init replaces it on a later add.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// EndDrop handlers take no arguments, matching the parameterless EndDrop callback on the
		/// helper.
		/// </summary>
		public void add_EndDrop(_DAnimEvents_EndDropEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_EndDropDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_EndDrop(_DAnimEvents_EndDropEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_EndDropDelegate!=null) && (sinkHelper.m_EndDropDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// The int given to the helper's TimeIndexChanged callback is passed unchanged to this
		/// handler.
		/// </summary>
		public void add_TimeIndexChanged(_DAnimEvents_TimeIndexChangedEventHandler handler)
		{
			lock(this)
			{
				if (m_ConnectionPoint==null)
				{
					Init();
				}
				_DAnimEvents_SinkHelper sinkHelper = new _DAnimEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie=cookie;
				sinkHelper.m_TimeIndexChangedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_TimeIndexChanged(_DAnimEvents_TimeIndexChangedEventHandler handler)
		{
			lock(this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// With no TimeIndexChanged helper listed, the loop walks all helperCount
					// entries and exits without changes.
					int helperCount=m_aEventSinkHelpers.Count;
					int index=0;
					if (0 < helperCount) 
					{
						do 
						{
							_DAnimEvents_SinkHelper sinkHelper=(_DAnimEvents_SinkHelper)m_aEventSinkHelpers[index];
							if ((sinkHelper.m_TimeIndexChangedDelegate!=null) && (sinkHelper.m_TimeIndexChangedDelegate.Equals(handler)))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount > 1)
								{
									break;
								}
								else 
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint=null;
									m_aEventSinkHelpers=null;
									break;
								}
							}
							index++;

						} while (index < helperCount);
					}
				}
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException right away if container does not implement
		/// IConnectionPointContainer; the connection point lookup waits for the first add.
		/// </summary>
		public _DAnimEvents_EventProvider(object container)
		{
			m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)container, false);
		}

		/// <summary>
		/// Calls Finalize directly, then suppresses finalization so the runtime does not run the
		/// finalizer again for this instance.
		/// </summary>
		public void Dispose()
		{
			Finalize() ;
			GC.SuppressFinalize(this);
		}
	}
}
