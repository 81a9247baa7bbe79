namespace LanleMex {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class _IWaterfallCtrlEvents_EventProvider {
        private WeakReference m_wkConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// The cleanup that Dispose runs: unadvises every sink still listed and releases the
        /// connection point, as the last remove_ call does.
        /// </summary>
        private new void Finalize() {
            lock (this) {
                if (m_ConnectionPoint == null) return;
                foreach (_IWaterfallCtrlEvents_SinkHelper sinkHelper in m_aEventSinkHelpers) {
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                }
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
