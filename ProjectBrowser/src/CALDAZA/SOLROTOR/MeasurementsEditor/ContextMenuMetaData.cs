using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{

	/// <summary>
	/// Helper class for the metadata-Rows ContextMenu
	/// </summary>
	public static class ContextMenuMetaData
	{
		/// <summary>
		/// Entries of the metadata-Rows ContextMenu
		/// </summary>
		private enum ContextMenuItem
		{
			/// <summary>
			/// Menu order follows the declaration order of these values. Separator has no entry in
			/// Configuration, so it is built as a separator line rather than a clickable item.
			/// </summary>
			Delete,
			Separator,
			Add,
			Copy,
			Paste,
		}

		/// <summary>
		/// Configuration, holding the texts and associated ContextMenu actions
		/// </summary>
		private static readonly Dictionary<ContextMenuItem, Tuple<string, Action>> Configuration = new Dictionary<ContextMenuItem, Tuple<string, Action>>()
		{
			{ ContextMenuItem.Delete, new Tuple<string, Action>("Delete", ActionDelete) },
			{ ContextMenuItem.Add, new Tuple<string, Action>("Add", ActionAdd) },
			{ ContextMenuItem.Copy, new Tuple<string, Action>("Copy", ActionCopy) },
			{ ContextMenuItem.Paste, new Tuple<string, Action>("Paste", ActionPaste) },
		};

		/// <summary>
		/// Gets or sets the ContextMenu object.
		/// </summary>
		/// <value>
		/// The ContextMenu.
		/// </value>
		public static ContextMenuStrip ContextMenu
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the MEF.
		/// </summary>
		/// <value>
		/// The MEF.
		/// </value>
		private static MeasurementsEditorForm MEF
		{
			get;
			set;
		}

		//// ***************************************************************
		//// static constructor - will be called when using static variables
		//// ***************************************************************

		/// <summary>
		/// Initializes the <see cref="ContextMenuMetaData"/> class.
		/// </summary>
		static ContextMenuMetaData()
		{
			// ContextMenuCreate assigns a new strip again, so the one created on this line is
			// replaced straight away.
			ContextMenu = new ContextMenuStrip();
			ContextMenuCreate();
		}

		/// <summary>
		/// Create the ContextMenu.
		/// </summary>
		public static void ContextMenuCreate()
		{
			// Each call builds a fresh strip. Code still holding the previous ContextMenu
			// reference keeps showing the old items.
			ContextMenu = new ContextMenuStrip();

			// Enum.GetValues returns the values sorted by number, which matches the declaration
			// order here, so the menu shows Delete, separator, Add, Copy, Paste.
			foreach (ContextMenuItem item in Enum.GetValues(typeof(ContextMenuItem)))
			{
				if (Configuration.ContainsKey(item))
				{
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
					toolStripMenuItem.Text = Configuration[item].Item1;
					toolStripMenuItem.Name = item.ToString();
					toolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
					// The enum value is stored in Tag so ShowContextMenu and the MouseUp handler
					// can find an item without relying on its display text.
					toolStripMenuItem.Tag = item;

					// The action runs on MouseUp only, so choosing an item with the keyboard does
					// not trigger it.
					toolStripMenuItem.MouseUp += ContextMenuItemMouseUp;

					ContextMenu.Items.Add(toolStripMenuItem);
				}
				else
				{
					ToolStripSeparator toolStripMenuItem = new ToolStripSeparator();
					toolStripMenuItem.Name = item.ToString();

					ContextMenu.Items.Add(toolStripMenuItem);
				}
			}
		}

		/// <summary>
		/// Shows the context menu.
		/// </summary>
		/// <param name="measurementsEditorForm">The MEASUREMENTS editor form.</param>
		/// <param name="model">The model.</param>
		/// <param name="pointContextMenu">The point context menu.</param>
		public static void ShowContextMenu(MeasurementsEditorForm measurementsEditorForm, object model, System.Drawing.Point pointContextMenu)
		{
			// The actions call into the form stored here, so they act on whichever form opened the
			// menu last. No action can run correctly before this has been set once.
			MEF = measurementsEditorForm;

			// disable Delete-ContextMenu if no ListView0-entry is selected
			((ToolStripMenuItem)ContextMenu.
				Items.OfType<ToolStripMenuItem>().Where(x => (ContextMenuItem)x.Tag == ContextMenuItem.Delete).First()).
																Enabled = (model == null ? false : true);

			// The Delete item is enabled only when a model is passed in, meaning a row is
			// selected.
			ContextMenu.Show(pointContextMenu);
		}

		/// <summary>
		/// Deletes the selected metadata rows.
		/// </summary>
		private static void ActionDelete()
		{
			MEF.MetaDataRowDelete();
		}

		/// <summary>
		/// Adds a metadata row.
		/// </summary>
		private static void ActionAdd()
		{
			MEF.MetaDataRowAdd();
		}

		/// <summary>
		/// Pastes the copied metadata rows.
		/// </summary>
		private static void ActionPaste()
		{
			MEF.MetaDataPasteRows();
		}

		/// <summary>
		/// Copies the selected metadata rows.
		/// </summary>
		private static void ActionCopy()
		{
			MEF.MetaDataCopySelectedRows();
		}

		/// <summary>
		/// Handles the MouseUp event of the ContextMenuItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private static void ContextMenuItemMouseUp(object sender, MouseEventArgs e)
		{
			// Only ToolStripMenuItems get this handler, so the cast holds. Separators never raise
			// it.
			ContextMenuItem contextMenuItem = (ContextMenuItem)(sender as ToolStripMenuItem).Tag;

			if (Configuration.ContainsKey(contextMenuItem))
			{
				Configuration[contextMenuItem].Item2();
				return;
			}

			// In the shown code this is never reached, because every item that gets the handler
			// has a Configuration entry.
			ELSAVIO.Common.Logging.Logger.Warn($"ContextMenuItem '{contextMenuItem}' not implemented.");
		}
	}
}
