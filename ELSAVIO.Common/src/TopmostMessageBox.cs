/*
 * Shows Win32 message boxes through NativeMethods.MessageBoxAPI with the topmost flag always set,
 * mapping the class's own enums to MB_ icon and button bits. A static flag is raised around each
 * box, and any Show call returns at once while it is set, so calls arriving during an open box are
 * dropped. When no owner is given, the main window handle from IWin32MainframeWnd is used.
 */
using System;
using System.Windows.Forms;

namespace ELSAVIO.Common
{
	public static class TopmostMessageBox
	{
		public enum MessageboxType
		{
			Error,
			Warning,
			Question,
			Info
		}

		public enum MessageboxButtons
		{
			Ok,
			OkCancel,
			AbortRetryIgnore,
			YesNoCancel,
			YesNo,
			RetryCancel,
			CancelTryContinue
		}

		#region MessageboxType
		private const uint MB_SYSTEMMODAL = 0x00001000;
		private const uint MB_APPLMODAL = 0x00000000;
		private const uint MB_TASKMODAL = 0x00002000;
		#endregion

		#region MessageboxIcon
		private const uint MB_ICONASTERISK = 0x00000040;
		private const uint MB_ICONWARNING = 0x00000030;
		private const uint MB_ICONERROR = 0x00000010;
		private const uint MB_ICONMASK = 0x000000F0;
		private const uint MB_ICONQUESTION = 0x00000020;
		private const uint MB_ICONINFORMATION = 0x00000040;
		#endregion

		#region Misc
		private const uint MB_TOPMOST = 0x00040000;
		#endregion

		#region Buttons
		private const uint MB_OK = 0x00000000;
		private const uint MB_OKCANCEL = 0x00000001;
		private const uint MB_ABORTRETRYIGNORE = 0x00000002;
		private const uint MB_YESNOCANCEL = 0x00000003;
		private const uint MB_YESNO = 0x00000004;
		private const uint MB_RETRYCANCEL = 0x00000005;
		private const uint MB_CANCELTRYCONTINUE = 0x00000006;

		#endregion
		/// <summary>
		/// Public, so callers may also set it to suppress every box; the Show methods clear it only
		/// after the box returns.
		/// </summary>
		public static bool LockUserInteractions { get; set; }

		/// <summary>
		/// Maps each enum to its bits, defaulting to the error icon and OK for any value not
		/// listed. For example, Question with YesNo yields (0x20, 0x4), which Show ORs with
		/// MB_TOPMOST into 0x40024.
		/// </summary>
		private static (uint iconStyle, uint boxButtons) TranslateParameters(MessageboxType boxType, MessageboxButtons boxButtons = MessageboxButtons.Ok)
		{
			uint iconStyle = MB_ICONERROR, messageboxButtons = MB_OK;
			if (boxType == MessageboxType.Error)
				iconStyle = MB_ICONERROR;
			else if (boxType == MessageboxType.Warning)
				iconStyle = MB_ICONWARNING;
			else if (boxType == MessageboxType.Question)
				iconStyle = MB_ICONQUESTION;
			else if (boxType == MessageboxType.Info)
				iconStyle = MB_ICONINFORMATION;

			switch (boxButtons)
			{
				case MessageboxButtons.Ok:
					messageboxButtons = MB_OK;
					break;
				case MessageboxButtons.OkCancel:
					messageboxButtons = MB_OKCANCEL;
					break;
				case MessageboxButtons.AbortRetryIgnore:
					messageboxButtons = MB_ABORTRETRYIGNORE;
					break;
				case MessageboxButtons.YesNoCancel:
					messageboxButtons = MB_YESNOCANCEL;
					break;
				case MessageboxButtons.YesNo:
					messageboxButtons = MB_YESNO;
					break;
				case MessageboxButtons.RetryCancel:
					messageboxButtons = MB_RETRYCANCEL;
					break;
				case MessageboxButtons.CancelTryContinue:
					messageboxButtons = MB_CANCELTRYCONTINUE;
					break;
			}
			return (iconStyle, messageboxButtons);
		}

		/// <summary>
		/// Always shows a warning icon with a single OK button and discards the result.
		/// </summary>
		public static void Show(string text, string caption, int hwnd = 0)
		{
			if (LockUserInteractions)
				return;

			// Zero means no owner was given; the fallback is itself zero when the shared section
			// can't be read.
			if (hwnd == 0)
				hwnd = (int)IWin32MainframeWnd.GetMainWindowHandle();

			LockUserInteractions = true;
			NativeMethods.MessageBoxAPI(Convert.ToUInt32(hwnd), text, caption, MB_TOPMOST | MB_OK | MB_ICONWARNING);

			LockUserInteractions = false;
		}

		public static DialogResult Show(string text, string caption, MessageboxType boxType, MessageboxButtons boxButtons = MessageboxButtons.Ok, int hwnd = 0)
		{
			var result = DialogResult.None;

			// While locked, no box is shown and None is returned.
			if (LockUserInteractions)
				return result;

			var (iconStyle, parameters) = TranslateParameters(boxType, boxButtons);

			if (hwnd == 0)
				hwnd = (int)IWin32MainframeWnd.GetMainWindowHandle();

			LockUserInteractions = true;

			// The integer result is cast straight to DialogResult, so it is read by numeric value.
			result = (DialogResult)NativeMethods.MessageBoxAPI(
				Convert.ToUInt32(hwnd),
				text,
				caption,
				MB_TOPMOST | iconStyle | parameters);

			LockUserInteractions = false;

			return result;
		}
	}
}
