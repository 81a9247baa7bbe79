/*
 * Combo box that shows a checked list in its own popup form and displays the checked items' texts
 * joined by ValueSeparator. Left clicks, double clicks, key-downs and the drop-down notification
 * all reach DoDropDown, which places the Dropdown form under the combo and shows or reactivates
 * it. On activation the form takes a snapshot of the text and every check state. Enter or a loss
 * of activation writes the joined text back, while Escape restores the snapshot. In each case the
 * form is shrunk to zero height and made transparent, then OnDropDownClosed is raised with the
 * internal args.
 */
#region Using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using static ELSAVIO.Common.NativeMethods;
#endregion

namespace tallaTra
{
    public class mpMultiCheckedComboBox : ComboBox
    {
        #region Windows DLL imports
        [DllImport("user32")]
        internal static extern Boolean HideCaret(IntPtr hWnd);
        [DllImport("user32")]
        internal static extern Boolean ShowCaret(IntPtr hWnd);
        /// <summary>
        /// Used to find the combo box's child window of class Edit so it can be disabled.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string lclassName, string windowTitle);
        #endregion

        #region Data Structure
        /// <summary>
        /// Popup form owned by the combo; after the first Show it stays open and is only shrunk and
        /// made transparent between uses.
        /// </summary>
        internal class Dropdown : Form
        {

            #region InternalEventData: MultiCheckedComboBoxEventArgs
            /// <summary>
            /// AssignValues true commits the checked texts and false restores the snapshot; the
            /// type itself marks closes that come from CloseDropdown.
            /// </summary>
            internal class MultiCheckedComboBoxEventArgs : EventArgs
            {
                private Boolean assignValues;
                private EventArgs e;

                public Boolean AssignValues
                {
                    get { return assignValues; }
                    set { assignValues = value; }
                }

                public EventArgs EventArgs
                {
                    get { return e; }
                    set { e = value; }
                }

                public MultiCheckedComboBoxEventArgs(EventArgs e, Boolean assignValues)
                {
                    this.e = e; this.assignValues = assignValues;
                }
            }
            #endregion

            #region InternalClass: MultiCheckedListBox
            internal class MultiCheckedListBox : CheckedListBox
            {
                private Int32 curSelIndex = -1;

                #region Public Constructors
                public MultiCheckedListBox()
                {
                    SelectionMode = SelectionMode.One;
                    HorizontalScrollbar = true;
                }
                #endregion

                #region Public Methods
                protected override void OnKeyDown(KeyEventArgs e)
                {
                    // Parent must be the Dropdown. Enter and Escape call its OnDeactivate directly
                    // to commit or revert without waiting for real deactivation.
                    if (e.KeyCode == Keys.Enter)
                    {
                        ((Dropdown)Parent).OnDeactivate(new MultiCheckedComboBoxEventArgs(null, true)); //call our Dropdown method
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.Escape)
                    {
                        ((Dropdown)Parent).OnDeactivate(new MultiCheckedComboBoxEventArgs(null, false));
                        //no need to set Handled flag since the operation is canceled
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.Delete)
                    {
                        // Each SetItemChecked that changes a state raises ItemCheck, which the
                        // Dropdown forwards to the combo's ItemCheck.
                        for (var i = 0; i < Items.Count; i++)
                            SetItemChecked(i, e.Shift); //ie if shift is held down then it will check, else will update to unchecked
                        e.Handled = true;
                    }

                    base.OnKeyDown(e);
                }

                protected override void OnMouseMove(MouseEventArgs e)
                {
                    base.OnMouseMove(e);

                    var curIndex = IndexFromPoint(e.Location);
                    // IndexFromPoint gives -1 outside the items. The selection follows the pointer
                    // and is set only when the pointer moves to a different item.
                    if (curIndex >= 0 && curIndex != curSelIndex)
                    {
                        curSelIndex = curIndex;
                        SetSelected(curIndex, true);
                    }
                }
                #endregion
            }
            #endregion

            #region Private fields
            private mpMultiCheckedComboBox comboBoxOwner;
            /// <summary>
            /// Check states captured in OnActivated, one per item, and read back by the Escape
            /// path.
            /// </summary>
            private Boolean[] checkedStateArr;
            #endregion

            #region Public Properties
            public MultiCheckedListBox MultiCheckedLB { get; set; }
            /// <summary>
            /// Compares the combo text with the text captured at activation. Example: an empty
            /// captured text and a current "A, B" give lengths 0 and 4, so the result is true;
            /// equal non-empty strings give false.
            /// </summary>
            public Boolean ValueChanged
            {
                get
                {
                    var curValue = comboBoxOwner.Text;
                    if (oldValue.Length > 0 && curValue.Length > 0)
                        return oldValue.CompareTo(curValue) == 0 ? false : true;
                    else
                        return oldValue.Length != curValue.Length;
                }
            }
            private String oldValue = "";
            /// <summary>
            /// True while the popup is not open for use; CloseDropdown returns at once when it is
            /// set, so a second close does nothing.
            /// </summary>
            private Boolean dropdownClosed = true;
            #endregion

            #region Public Constructor, Methods
            public Dropdown(mpMultiCheckedComboBox comboBoxOwner)
            {
                this.comboBoxOwner = comboBoxOwner;
                InitializeComponent();
                ShowInTaskbar = false;
                // InitializeComponent must run first because it creates MultiCheckedLB.
                MultiCheckedLB.ItemCheck += cclb_ItemCheck;
            }

            /// <summary>
            /// The manual start position lets DoDropDown set Location; the list box fills the
            /// borderless tool window.
            /// </summary>
            private void InitializeComponent()
            {
                this.MultiCheckedLB = new tallaTra.mpMultiCheckedComboBox.Dropdown.MultiCheckedListBox();
                this.SuspendLayout();
                // 
                // customCheckedLB
                // 
                this.MultiCheckedLB.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.MultiCheckedLB.Dock = DockStyle.Fill;
                this.MultiCheckedLB.FormattingEnabled = true;
                this.MultiCheckedLB.Location = new System.Drawing.Point(0, 0);
                this.MultiCheckedLB.Name = "customCheckedLB";
                this.MultiCheckedLB.Size = new System.Drawing.Size(47, 15);
                this.MultiCheckedLB.TabIndex = 0;
                // 
                // Dropdown
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.SystemColors.Menu;
                this.ClientSize = new System.Drawing.Size(47, 16);
                this.ControlBox = false;
                this.Controls.Add(MultiCheckedLB);
                this.ForeColor = System.Drawing.SystemColors.ControlText;
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                this.MinimizeBox = false;
                this.Name = "comboBoxOwner";
                this.StartPosition = FormStartPosition.Manual;
                this.ResumeLayout(false);

            }

            public String GetCheckedItemsStringValue()
            {
                StringBuilder sb = new StringBuilder("");
                for (var i = 0; i < MultiCheckedLB.CheckedItems.Count; i++)
                    sb.Append(MultiCheckedLB.GetItemText(MultiCheckedLB.CheckedItems[i]) + comboBoxOwner.ValueSeparator);
                // Trims the trailing separator. Example: checked "A" and "B" with ", " build "A,
                // B, " (6 chars), and removing the last 2 leaves "A, B".
                if (sb.Length > comboBoxOwner.ValueSeparator.Length)
                    sb.Remove(sb.Length - comboBoxOwner.ValueSeparator.Length, comboBoxOwner.ValueSeparator.Length);
                // With nothing checked, the fixed prompt text is returned instead of an empty
                // string.
                if (sb.Length == 0)
                    sb.Append("Please select function type(s)");
                return sb.ToString();
            }

            public void CloseDropdown(Boolean acceptChanges)
            {
                if (dropdownClosed)
                    return;

                if (acceptChanges)
                {
                    comboBoxOwner.SelectedIndex = -1;
                    comboBoxOwner.Text = GetCheckedItemsStringValue();
                }
                else
                {
                    // Restores from the snapshot by index, so the item count must match the count
                    // taken at activation.
                    for (var i = 0; i < MultiCheckedLB.Items.Count; i++)
                        MultiCheckedLB.SetItemChecked(i, checkedStateArr[i]);
                }

                // Set before the Focus call below: if moving focus deactivates this form, the
                // nested OnDeactivate returns at the guard instead of committing.
                dropdownClosed = true;
                // The form is not hidden: zero height and zero opacity leave Visible true, so
                // DoDropDown later takes the Activate branch.
                this.Size = new Size(this.Size.Width, 0);
                this.Opacity = 0.0d;
                comboBoxOwner.Focus();

                //call comboBox OnDropDownClosed method
                comboBoxOwner.OnDropDownClosed(new MultiCheckedComboBoxEventArgs(null, false));
            }

            #endregion

            #region Protected Methods
            protected override void OnActivated(EventArgs e)
            {
                base.OnActivated(e);
                // Runs on the first Show and on every later Activate, so each opening takes a
                // fresh snapshot of the text and the check states.
                dropdownClosed = false;
                oldValue = comboBoxOwner.Text;
                checkedStateArr = new Boolean[comboBoxOwner.Items.Count];
                for (var i = 0; i < comboBoxOwner.Items.Count; i++)
                    checkedStateArr[i] = comboBoxOwner.GetItemChecked(i);
            }

            /// <summary>
            /// A plain loss of activation carries ordinary EventArgs and commits; Enter and Escape
            /// pass the internal args with their own choice.
            /// </summary>
            protected override void OnDeactivate(EventArgs e)
            {
                base.OnDeactivate(e);
                var args = e as MultiCheckedComboBoxEventArgs;
                if (args != null)
                    CloseDropdown(args.AssignValues);
                else
                    CloseDropdown(true);
            }

            private void cclb_ItemCheck(Object sender, ItemCheckEventArgs e)
            {
                // Forwards with the inner list box as sender. ItemCheck fires before the check
                // state changes, so handlers read e.NewValue.
                if (comboBoxOwner.ItemCheck != null)
                    comboBoxOwner.ItemCheck(sender, e);
            }
            #endregion
        }
        #endregion

        private IContainer components;
        private Dropdown dropdown;
        private string valueSeparator;

        /// <summary>
        /// Defaults to ", " and is used both to join and to trim the combo text.
        /// </summary>
        public string ValueSeparator { get { return valueSeparator; } set { valueSeparator = value; } }
        public Boolean CheckOnClick { get { return dropdown.MultiCheckedLB.CheckOnClick; } set { dropdown.MultiCheckedLB.CheckOnClick = value; } }
        public String DisplayMember { get { return dropdown.MultiCheckedLB.DisplayMember; } set { dropdown.MultiCheckedLB.DisplayMember = value; } }
        /// <summary>
        /// Hides ComboBox.Items: items live only in the inner list box, not in the native combo
        /// list.
        /// </summary>
        public CheckedListBox.ObjectCollection Items { get { return dropdown.MultiCheckedLB.Items; } }
        public CheckedListBox.CheckedItemCollection CheckedItems { get { return dropdown.MultiCheckedLB.CheckedItems; } }
        public CheckedListBox.CheckedIndexCollection CheckedIndices { get { return dropdown.MultiCheckedLB.CheckedIndices; } }
        public Boolean ValueChanged { get { return dropdown.ValueChanged; } }


        public event ItemCheckEventHandler ItemCheck;


        #region Public Constructors, Destructors
        public mpMultiCheckedComboBox()
        {
            // DropDownHeight 1 keeps the native list as small as the combo allows.
            DrawMode = DrawMode.OwnerDrawVariable;
            this.valueSeparator = ", ";
            DropDownHeight = 1;
            DropDownStyle = ComboBoxStyle.DropDown;
            // Created before CheckOnClick and Text below, which both go through dropdown. Nothing
            // is checked yet, so Text becomes the prompt text.
            dropdown = new Dropdown(this);
            CheckOnClick = true;
            this.KeyPress += this.comboBox1_KeyPress;
            this.SelectedIndex = -1; //no default selected item
            this.Text = dropdown.GetCheckedItemsStringValue();
            this.HandleCreated += this.MpMultiCheckedComboBox_HandleCreated;
            this.MouseUp += this.MpMultiCheckedComboBox_MouseUp;
        }


        #endregion
        private void MpMultiCheckedComboBox_MouseUp(object sender, MouseEventArgs e)
        {
            // deselect contents of textbox
            Select(0, 0);
        }

        private void MpMultiCheckedComboBox_HandleCreated(object sender, EventArgs e)
        {
            // Disables the Edit child each time a handle is created, so the text part cannot take
            // typing or focus.
            var m_hwndComboBoxEdit = FindWindowEx(Handle, IntPtr.Zero, "Edit", null);
            if (m_hwndComboBoxEdit != IntPtr.Zero)
            {
                ELSAVIO.Common.NativeMethods.EnableWindow(m_hwndComboBoxEdit, false);
            }
        }

        #region Protected Methods
        /// <summary>
        /// The protected WndProc overrides WndProc Message Handling.
        /// Mouse clicks and key presses open the dropdown.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Left button down (0x201), left double click (0x203) and key down (0x0100) open the
            // custom popup and are not passed to the base handler.
            if ((m.Msg == 0x201) || (m.Msg == 0x203) || (m.Msg == 0x0100))  //WM_KEYDOWN || 
            {
                DoDropDown();
                return;
            }

            base.WndProc(ref m);
        }

        private void comboBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            //allow abstraction for keyboard entry - by default .NET combo will select values based on
            //key pressed - ex. typing 'C' will focus on an item starting with C.
            e.Handled = true;
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called by the native drop-down and by OnKeyDown with null args; base raises DropDown
        /// before the popup opens.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);

            DoDropDown();
        }

        private void DoDropDown()
        {
            // Placed in screen coordinates directly below the combo.
            Rectangle rect = RectangleToScreen(ClientRectangle);
            dropdown.Location = new Point(rect.X, rect.Y + Size.Height);
            Int32 itemsCount = dropdown.MultiCheckedLB.Items.Count;
            // Rows are clamped to 1..MaxDropDownItems. Example: 12 items with MaxDropDownItems 8
            // and ItemHeight 15 give 15*8+2 = 122 pixels, and no items give one row.
            if (itemsCount > MaxDropDownItems)
                itemsCount = MaxDropDownItems;
            else if (itemsCount == 0)
                itemsCount = 1;
            dropdown.Size = new Size(this.Size.Width, (dropdown.MultiCheckedLB.ItemHeight * itemsCount) + 2);
            // Form caps Opacity at 1.0, so 100 means fully opaque; this undoes the 0 set by
            // CloseDropdown.
            dropdown.Opacity = 100d;
            // Shown once; later opens resize, reveal and reactivate the same form.
            if (!dropdown.Visible)
            {
                dropdown.Show(this);
            }
            else
            {
                dropdown.Activate();
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            //fix 1.0.4 bug for dropdown being triggerd by component click, etc.
            var args = e as Dropdown.MultiCheckedComboBoxEventArgs;
            // Only closes from CloseDropdown carry these args; all other closes are swallowed, and
            // DropDownClosed is not raised for them.
            if (args != null)
            {
                var m_hwndComboBoxEdit = FindWindowEx(Handle, IntPtr.Zero, "Edit", null);
                if (m_hwndComboBoxEdit != IntPtr.Zero)
                {
                    ELSAVIO.Common.NativeMethods.EnableWindow(m_hwndComboBoxEdit, false);
                }

                base.OnDropDownClosed(e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Example: Up is marked handled, while Left or Tab is not.
            if (e.KeyCode == Keys.Down)
                OnDropDown(null);
            //the entirety of the default behavior of ComboBox is overridden here...the return key and the up key
            //are ignored whereas the down key (above) triggers the OnDropdown method.
            //The rest of the keys behave by default.
            e.Handled = (!e.Alt && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Home && e.KeyCode != Keys.End) ? true : false;
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            //do not proceed w/default mechanism since we do not want the ComboBox text
            //to change upon keypress, IE we do not want to trigger a "filter as you type,"
            //we only do this in checking/unchecking items in the dropdown Dropdown instance
            e.Handled = true;
            base.OnKeyPress(e);
        }
        #endregion

        #region Public Mthods
        public Boolean GetItemChecked(Int32 index)
        {
            // Range-checked against Items, then read from the inner list box.
            if (index < 0 || index > Items.Count)
                throw new ArgumentOutOfRangeException("index", "value out of range");
            return dropdown.MultiCheckedLB.GetItemChecked(index);
        }

        public void SetItemChecked(Int32 index, Boolean isChecked)
        {
            if (index < 0 || index > Items.Count)
                throw new ArgumentOutOfRangeException("index", "value out of range");
            dropdown.MultiCheckedLB.SetItemChecked(index, isChecked);
            // Setting a check from code updates Text at once, while toggling in the open popup
            // updates Text only when the popup closes with a commit.
            this.Text = dropdown.GetCheckedItemsStringValue();
        }

        public CheckState GetItemCheckState(Int32 index)
        {
            if (index < 0 || index > Items.Count)
                throw new ArgumentOutOfRangeException("index", "value out of range");
            return dropdown.MultiCheckedLB.GetItemCheckState(index);
        }

        public void SetItemCheckState(Int32 index, CheckState state)
        {
            if (index < 0 || index > Items.Count)
                throw new ArgumentOutOfRangeException("index", "value out of range");
            dropdown.MultiCheckedLB.SetItemCheckState(index, state);
            // Same immediate Text update as SetItemChecked; an Indeterminate item counts as
            // checked in CheckedItems.
            this.Text = dropdown.GetCheckedItemsStringValue();
        }
        #endregion
    }

    /// <summary>
    /// Name/value pair for the list. ToString gives "Name: 'Red', Value: 3" for ("Red", 3), and the
    /// list shows that text unless DisplayMember is set, for instance to "Name".
    /// </summary>
    public class MultiCheckedComboBoxItem
    {
        private Int32 val;
        private String name;

        public Int32 Value
        {
            get { return val; }
            set { val = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        #region Public Constructors
        public MultiCheckedComboBoxItem() { }

        public MultiCheckedComboBoxItem(String name, Int32 val) { this.name = name; this.val = val; }
        #endregion

        public override String ToString()
        {
            return String.Format("Name: '{0}', Value: {1}", name, val);
        }
    }
}
