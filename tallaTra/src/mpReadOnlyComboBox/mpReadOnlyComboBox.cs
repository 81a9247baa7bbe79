/*
 * A combo box that cannot be typed into, because its style is forced to DropDownList, and whose
 * items it draws itself. For each item, the draw handler first asks GetDataSourceValue for the
 * DisplayMember property of the matching DataSource element. That lookup applies only when
 * DataSource implements a generic IEnumerable and returns null on any failure. A null result falls
 * back to the item's own ToString.
 */
using ELSAVIO.Common.Logging;
using System;
using System.CodeDom;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace tallaTra.mpReadOnlyComboBox
{
	public class mpReadOnlyComboBox : ComboBox
	{
		[DllImport("user32.dll")]
		private static extern bool HideCaret(IntPtr hWnd);
		private const int WM_PAINT = 0xF;

		public mpReadOnlyComboBox()
		{
			DrawItem += MpReadOnlyComboBoxDraw;
			DrawMode = DrawMode.OwnerDrawFixed;
			ContextMenu = new ContextMenu();
			base.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public new ComboBoxStyle DropDownStyle
		{
			get { return base.DropDownStyle; }
			set
			{
				base.DropDownStyle = value;
			}
		}

		private void MpReadOnlyComboBoxDraw(object sender, DrawItemEventArgs e)
		{
			try
			{
				// Nothing is drawn for a sender that is not a ComboBox or for an empty list.
				if(sender is ComboBox cb)
				{
					if(cb.Items == null || cb.Items.Count == 0)
					{
						return;
					}

					// An index of -1 is drawn as the first item.
					int index = e.Index >= 0 ? e.Index : 0;
					// This is the text brush: highlight text when selected, control text
					// otherwise; DrawBackground paints the fill itself.
					var backgroundBrush = (e.State & DrawItemState.Selected) > 0 ? SystemBrushes.HighlightText : SystemBrushes.ControlText;

					// Needed for Windows 8 to have the correct background
					e.DrawBackground();
					
					// If there is a datasource, then we will format and set the text here.  This will set the displaymember to match source
					string text = GetDataSourceValue(index);

					//if we didn't find it we'll go to the original
					if(text == null)
					{
						text = cb.Items[index].ToString();
					}

					e.Graphics.DrawString(text, cb.Font, backgroundBrush, e.Bounds, StringFormat.GenericDefault);
					e.DrawFocusRectangle();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
		private string GetDataSourceValue(int index)
		{
			string text = null;
			try
			{
                var displayMemeberName = DisplayMember;
                if (string.IsNullOrEmpty(displayMemeberName)) return text;
                var theObj = DataSource;
                var isListType = IsListTypeName(theObj);
                if (!isListType) return text;
                // Indexing through dynamic needs the source to expose an integer indexer;
                // otherwise the exception is logged and null returned.
                var obj = ((dynamic)theObj)[index];
                if (obj == null) return text;
                // The element property named by DisplayMember is read by reflection; a missing
                // property throws, and the exception is caught and logged.
                text = Convert.ToString(obj.GetType().GetProperty(displayMemeberName).GetValue(obj, null));
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}

			return text;
		}

		static bool IsListTypeName(object comObj)
		{
			bool isList = false;

			if(comObj == null) { return isList; }
			// Matches any type that implements IEnumerable<T> for some T.
			Type listTypeName = typeof(System.Collections.Generic.IEnumerable<>);

			if(comObj.GetType().GetInterfaces().Any(i =>
					i.IsGenericType
					&& i.GetGenericTypeDefinition() == listTypeName
				 ))
			{
				isList = true;
			}

			return isList;
		}
	}
}
