namespace tallaTra.DataGridView
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ELSAVIO.Common;
    using ELSAVIO.Common.Logging;

    /// <summary>
    /// extended the DataGridView to add an additional callable even for cellvaluechanged since the documented one does not
    /// provide the same look and feel as server side webgird events
    /// </summary>
    public class DataGridViewExtended : DataGridView
    {
        /// <summary>
        /// ctor
        /// </summary>
        public DataGridViewExtended()
        {
            this.DoubleBuffered = true;
            // Entering a cell starts editing at once. HandleCellClick toggles this between
            // EditProgrammatically and EditOnEnter.
            this.EditMode = DataGridViewEditMode.EditOnEnter;

            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.AllowUserToResizeColumns = true;
            this.BorderStyle = BorderStyle.None;
            // Error glyphs are hidden, so ErrorText set on cells or rows is not drawn.
            this.ShowCellErrors = false;
            this.ShowRowErrors = false;
            this.ShowEditingIcon = false;

            this.BackgroundColor = Color.LightYellow;
            // This replaces the whole default cell style; besides the selection colour it holds the
            // grid's font and the colours .NET fills into an empty default style, which Mono leaves
            // empty (cells then paint no text).
            this.DefaultCellStyle = new DataGridViewCellStyle()
            {
                SelectionBackColor = mpColors.mpCyan,
                Font = this.Font,
                ForeColor = this.ForeColor,
                BackColor = SystemColors.Window,
                SelectionForeColor = SystemColors.HighlightText
            };

            // With a DataError handler attached, the grid shows no error dialog. HandleDataError
            // only logs and ThrowException stays false, so bad values are swallowed.
            this.DataError += new DataGridViewDataErrorEventHandler(HandleDataError);
            this.CellClick += new DataGridViewCellEventHandler(HandleCellClick);

            this.CellValueChanged += new DataGridViewCellEventHandler(DataGridViewExtended_CellValueChanged);
            this.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(DataGridViewExtended_EditingControlShowing);
        }

        /// <summary>
        /// dtor -- added so the delegate is removed in the dtor since its a non-anonymous function and in cases
        /// where settings are done at runtime, important to allow this object to be destroyed as quickly as possible
        /// so it does not hold or cause an immediate out of memory exception or lock these addresses in memory longer
        /// than needed.
        /// </summary>
        ~DataGridViewExtended()
        {
            // This only clears the cell-value hook; the grid's event subscriptions are not removed
            // here.
            this._onCellValueChanged = null;
        }

        private bool _cellvalueChanged = false;

        // added a delegate on the setup in the rate manager grids to allow this class to auto trap the cellevents and allow
        // subscribers to these events verify changes, each event in this class can then override the
        // existing datagrids in the rate manager without the need to touch these core mods to just allow the grids updates but
        // allow the subscribers to be verified
        private Func<DataGridViewExtendedCellEventArgs, DataGridViewExtended, bool> _onCellValueChanged;

        private void DataGridViewExtended_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // This event was being raised more than once causing issues; the flag guards
            // against handling it again while it is already being handled.
            if (!this._cellvalueChanged)
            {
                try
                {
                    // The flag is set before the hook runs, so a hook that writes a cell value
                    // gets no nested call for that write. It is reset in finally so that a
                    // throwing hook does not leave later changes ignored.
                    this._cellvalueChanged = true;
                    this.DoCellValueChanged(sender, e);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged here and never reach the grid or the user's edit.
                    Logger.Error(ex);
                }
                finally
                {
                    this._cellvalueChanged = false;
                    Logger.Info("DataGridViewExtended_CellValueChanged - end");
                }
            }
        }

        private string _lastEditControlType = string.Empty;
        private void DataGridViewExtended_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // The type is cleared first so that a null editing control leaves it empty.
                _lastEditControlType = "";
                if (e.Control == null)
                {
                    return;
                }

                this._lastEditControlType = e.Control.GetType().Name;

                // The grid reuses editing controls, so removing before adding keeps exactly one
                // Leave handler. Removing a handler that is not attached does nothing.
                e.Control.Leave -= new EventHandler(this.Control_Leave);
                e.Control.Leave += new EventHandler(this.Control_Leave);
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex);
            }
            finally
            {
                Logger.Info("DataGridViewExtended_EditingControlShowing - end");
            }
        }

        /// <summary>
        /// getter to return the last edit object treated as if we were inside the control and acting on the enter key that would otherwise be
        /// the events generated by the grid object
        /// </summary>
        public string LastEditControlType
        {
            // This is the type name of the active editing control, e.g.
            // DataGridViewTextBoxEditingControl. It is empty when none is showing or once the
            // control loses focus.
            get
            {
                return this._lastEditControlType;
            }
        }


        /// <summary>
        /// hook added to trap the Enter key for use on all grids on datagridviewexended objects
        /// </summary>
        private Action<(Message msg, Keys keyData), DataGridViewExtended> _onProcessCmdKey;

        /// <summary>
        /// used as a property interface to the processCmdKey event so we can access from many sources
        /// and to allow other classes to hook this event.
        /// </summary>
        public Action<(Message msg, Keys keyData), DataGridViewExtended> OnProcessCmdKey
        {
            get
            {
                return this._onProcessCmdKey;
            }

            set
            {
                this._onProcessCmdKey = value;
            }
        }

        /// <summary>
        /// Passes the command key to the OnProcessCmdKey hook, if set, before the base handling.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The hook runs for every command key before the base handling. Being an Action it
            // cannot consume the key, and because Message is a struct the hook gets a copy, so
            // changes to it do not reach base.
            if (this._onProcessCmdKey != null)
            {
                this._onProcessCmdKey.Invoke((msg, keyData), this);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Control_Leave(object sender, EventArgs e)
        {
            this._lastEditControlType = string.Empty;
        }

        private void DoCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells use index -1 and never reach the hook.
                if (e.RowIndex == -1 || e.ColumnIndex == -1)
                {
                    return;
                }
                else
                {
                    if (this.Rows[e.RowIndex].Cells[e.ColumnIndex] == null)
                    {
                        return;
                    }

                    // A value cleared to null is not reported to the hook.
                    if (Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
                    {
                        return;
                    }
                }

                ELSAVIO.Common.Logging.Logger.Info("DoCellValueChanged - begin");

                DataGridViewExtendedCellEventArgs rcv = null;
                Func<DataGridViewExtendedCellEventArgs, DataGridViewExtended, bool> mc = null;

                if (this._onCellValueChanged != null)
                {
                    // Only row, column and the new value are filled; Cell, MouseEventArgs and
                    // CurrentValue stay null.
                    rcv = new DataGridViewExtendedCellEventArgs(e.RowIndex, e.ColumnIndex, this.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, null, null);
                    mc = this._onCellValueChanged;
                }

                if (mc != null && rcv != null)
                {
                    // The bool result is discarded, so returning false does not undo the change.
                    mc.Invoke(rcv, this);
                }
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex);
            }
            finally
            {
                ELSAVIO.Common.Logging.Logger.Info("DoCellValueChanged - end");
            }
        }

        public Func<DataGridViewExtendedCellEventArgs, DataGridViewExtended, bool> OnCellValueChanged
        {
            get
            {
                return this._onCellValueChanged;
            }

            set
            {
                this._onCellValueChanged = value;
            }
        }

        private void HandleCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column index -1 is the row header.
                if (e.ColumnIndex < 0)
                {
                    // Cancels edit mode if the user clicks a row header.
                    this.EditMode = DataGridViewEditMode.EditProgrammatically;
                    this.EndEdit();
                }
                else
                {
                    // This branch is also taken for column-header clicks, where RowIndex is -1;
                    // editing restarts on the current cell.
                    this.EditMode = DataGridViewEditMode.EditOnEnter;
                    if (this.CurrentCell != null)
                    {
                        this.BeginEdit(true);
                    }

                    // A combo box cell's list opens on the same click.
                    ComboBox cb = this.EditingControl as ComboBox;
                    if (cb != null)
                    {
                        cb.DroppedDown = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex);
            }
        }

        /// <summary>
        /// This hides rather than overrides Enabled, so the greying applies only when set through a
        /// DataGridViewExtended reference. Through a Control or DataGridView reference, only
        /// base.Enabled changes.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            set
            {
                try
                {
                    base.Enabled = value;

                    if (value == false)
                    {
                        this.ForeColor = System.Drawing.SystemColors.GrayText;

                        // set header text to show disabled
                        this.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.GrayText;
                        // Header visual styles must be off for the header ForeColor to be drawn.
                        this.EnableHeadersVisualStyles = false;
                    }
                    else
                    {
                        this.ForeColor = System.Drawing.SystemColors.ControlText;

                        // set header text to show enabled
                        this.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.EnableHeadersVisualStyles = true;
                    }
                }
                catch (Exception ex)
                {
                    ELSAVIO.Common.Logging.Logger.Error(ex);
                }
            }
        }

        private void HandleDataError(Object sender, DataGridViewDataErrorEventArgs args)
        {
            ELSAVIO.Common.Logging.Logger.Info(args.Exception.Message);
        }

        protected override void Dispose(bool disposing)
        {
            // Exceptions from here or from base.Dispose are logged and not rethrown;
            // ArgumentOutOfRangeException is logged at Info level only.
            try
            {
                this.DataError -= new DataGridViewDataErrorEventHandler(HandleDataError);
                base.Dispose(disposing);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                ELSAVIO.Common.Logging.Logger.Info(ex.Message);
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex);
            }
        }
    }
}
