/*
 * Provides an editing surface with a text box, a drop-down list and a date picker stacked in one
 * column; the caller shows one of them through SetControlVisibility. Whichever control changes
 * writes its text or selected item into the shared newValue field and calls OnValueChanged, a hook
 * for subclasses, so Value holds the last edit from any of the three. Setting Value pushes the
 * string into all three controls. Most methods log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ELSAVIO.Common.Logging;

namespace tallaTra.DataGridView.MetaData
{
    public class MetaDataHelperControl : UserControl
    {
        string newValue;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox textBox;
        private ComboBox comboBox;
        private DateTimePicker dateTimePicker;

        public MetaDataHelperControl()
        {
            try
            {
                InitializeComponent();
                textBox.TextChanged += new EventHandler(HandleTextChanged);
                comboBox.SelectedValueChanged += new EventHandler(HandleSelectedValueChanged);
                dateTimePicker.ValueChanged += new EventHandler(HandleDateTimePickerValueChanged);
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        /// <summary>
        /// 1 shows the text box and selects its text, 2 shows the list and opens it, 3 shows the
        /// date picker; any other value hides all three.
        /// </summary>
        public void SetControlVisibility(int i)
        {
            try
            {
                textBox.Visible = (i == 1);
                comboBox.Visible = (i == 2);
                dateTimePicker.Visible = (i == 3);

                if (i == 2)
                {
                    comboBox.DroppedDown = true;
                }
                else if (i == 1)
                {
                    textBox.SelectAll();
                }
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        public void SetDataSourceForComboBox(List<string> list)
        {
            try
            {
                // Items are strings, which HandleSelectedValueChanged relies on when it casts
                // SelectedItem.
                comboBox.DataSource = list;
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        public void SetDateTimeFormat(string format)
        {
            try
            {
                // A blank format leaves the picker's current format unchanged.
                if (string.IsNullOrWhiteSpace(format))
                    return;

                TimeSpan dummy;
                // Formats the current time and, if the result parses as a TimeSpan, uses spin
                // buttons instead of a calendar. Example: "HH:mm" gives text like "14:05", which
                // parses, so ShowUpDown is true; "dd/MM/yyyy" gives a date, which does not parse,
                // so the calendar is used.
                if (TimeSpan.TryParse(DateTime.Now.ToString(format), out dummy))
                    dateTimePicker.ShowUpDown = true;
                else
                    dateTimePicker.ShowUpDown = false;

                dateTimePicker.Format = DateTimePickerFormat.Custom;
                dateTimePicker.CustomFormat = format;
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        private void HandleSelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when nothing is selected, so Value can become null here.
                newValue = (string)comboBox.SelectedItem;
                OnValueChanged(e);
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        private void HandleTextChanged(object sender, EventArgs e)
        {
            try
            {
                newValue = textBox.Text;
                OnValueChanged(e);
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        private void HandleDateTimePickerValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Takes the picker's formatted text, not its DateTime, so Value follows
                // CustomFormat.
                newValue = dateTimePicker.Text;
                OnValueChanged(e);
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        public string Value
        {
            get
            {
                return newValue;
            }

            // Each assignment to a control below can raise that control's change event, whose
            // handler overwrites newValue and calls OnValueChanged. The final Value is whatever
            // the last raised event stored; for a date this can be the picker's formatted text.
            set
            {
                try
                {
                    newValue = value;
                    textBox.Text = value;

                    if (!string.IsNullOrWhiteSpace(value))
                        comboBox.SelectedItem = value;
                    else
                        comboBox.SelectedItem = null;

                    DateTime dateValue = new DateTime();
                    // A date outside the picker's range of 1980 to 2100 throws when assigned; the
                    // catch logs it after the text box and the list have already been updated.
                    if (DateTime.TryParse(value, out dateValue))
                        dateTimePicker.Value = dateValue;
                }
                catch (Exception oE)
                {
                    Logger.Error(oE);
                }
            }
        }

        /// <summary>
        /// Empty hook called after any of the controls has updated newValue.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs eventargs)
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three auto-sized rows in one full-width column; the date picker is limited to 1
        /// January 1980 through 31 December 2100.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.textBox = new TextBox();
            this.comboBox = new ComboBox();
            this.dateTimePicker = new DateTimePicker();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.textBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.dateTimePicker, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 59);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // textBox
            // 
            this.textBox.BorderStyle = BorderStyle.None;
            this.textBox.Dock = DockStyle.Fill;
            this.textBox.Location = new System.Drawing.Point(3, 4);
            this.textBox.Margin = new Padding(3, 4, 0, 0);
            this.textBox.MinimumSize = new System.Drawing.Size(2, 18);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(197, 13);
            this.textBox.TabIndex = 0;
            // 
            // comboBox
            // 
            this.comboBox.Dock = DockStyle.Fill;
            this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(0, 17);
            this.comboBox.Margin = new Padding(0);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(200, 21);
            this.comboBox.TabIndex = 1;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Dock = DockStyle.Fill;
            this.dateTimePicker.Location = new System.Drawing.Point(0, 38);
            this.dateTimePicker.Margin = new Padding(0);
            this.dateTimePicker.MaxDate = new DateTime(2100, 12, 31, 0, 0, 0, 0);
            this.dateTimePicker.MinDate = new DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker.MinimumSize = new System.Drawing.Size(4, 21);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(200, 21);
            this.dateTimePicker.TabIndex = 2;
            // 
            // MetaDataHelperControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MetaDataHelperControl";
            this.Size = new System.Drawing.Size(200, 59);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
