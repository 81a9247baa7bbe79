using System.Runtime.InteropServices;

namespace ANIMLib
{
	internal sealed partial class _DAnimEvents_EventProvider
	{
		/// <summary>
		/// The cleanup that Dispose runs: unadvises every sink still listed and releases the
		/// connection point, as the last remove_ call does.
		/// </summary>
		private new void Finalize()
		{
			lock (this)
			{
				if (m_ConnectionPoint == null) return;
				foreach (_DAnimEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
				{
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				}
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
