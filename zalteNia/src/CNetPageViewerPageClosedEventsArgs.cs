/*
 * Event data carrying the name of a page viewer component that was closed, exposed to COM through
 * an automatically generated dual class interface.
 */
using System.Runtime.InteropServices;

namespace zalteNia
{
	[Guid("74334682-3902-4091-A3DB-55A6EAB3C35D")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class CNetPageViewerPageClosedEventsArgs : System.EventArgs, INetPageViewerPageClosedEventsArgs
	{
		private string _strComponentName = string.Empty;

		public CNetPageViewerPageClosedEventsArgs(string strComponentName)
		{
			this._strComponentName = strComponentName;
		}

		public string ComponentName
		{
			get { return _strComponentName;}
			set { _strComponentName = value;}
		}
	}
}
