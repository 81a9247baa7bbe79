using System;
using System.Runtime.InteropServices;

namespace velleNo
{
	/// <summary>
	/// Exposed to COM with a fixed Guid. AutoDual publishes the member layout, so reordering
	/// members affects COM clients.
	/// </summary>
	[Guid("A737C1A4-64B1-45ea-92F3-F580D92234C3")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class SaveStatus
	{
		public SaveStatus()
		{
		}

		public void CloseStatus()
		{
			// A second close, or a close after the window was hidden, does nothing.
			if (!IsValidWindow)
				return;

			_StatusWnd.Close();
			_StatusWnd.Dispose();
			_StatusWnd = null;
		}

		public void CreateStatus()
		{
			if (IsValidWindow)
				return;

			//Create window and call ShowWindow to make it visible
			_StatusWnd = new FrmStatus();
			_StatusWnd.Visible = true;
			// Paints the window at once so it appears before the caller starts its work.
			_StatusWnd.Update();
		}

		public string Caption
		{
			get
			{
				if (!IsValidWindow)
					return "";

				return _StatusWnd.Text;
			}
			set
			{
				if (!IsValidWindow)
					return;

				_StatusWnd.Text = value;
				_StatusWnd.Update();
			}
		}

		public int Handle
		{
			get
			{
				if (!IsValidWindow)
					return 0;

				return _StatusWnd.Handle.ToInt32();
			}
		}

		private bool IsValidWindow
		{
			get
			{
				bool blnValid = false;
				//If someone hit the X for close on window
				//_StatusWnd is still valid, check for 
				//that also
				if ((_StatusWnd != null) && (_StatusWnd.Visible))
					blnValid = true;

				return blnValid;
			}

		}

		private FrmStatus _StatusWnd;
	}
}
