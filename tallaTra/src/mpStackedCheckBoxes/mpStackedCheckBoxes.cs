/*
 * A user control that stacks named check boxes in a wrapping FlowLayoutPanel and reports any
 * change through one CheckBoxClicked event. A dictionary keyed by name mirrors the panel's
 * contents so CheckStatus can look a box up. When the panel is resized, its height is recomputed
 * by replaying the left-to-right wrap with the control's current width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace tallaTra.mpStackedCheckBoxes
{
	public class mpStackedCheckBoxes : UserControl
	{
		private int paddingLeft;
		/// <summary>
		/// Raised with the changed CheckBox as sender whenever a box's Checked value changes,
		/// including changes made in code.
		/// </summary>
		public event EventHandler CheckBoxClicked;
		private IContainer components = null;
        private FlowLayoutPanel flowLayoutPanel1;

        private void InitializeComponent()
        {
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// flowLayoutPanel1
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(150, 150);
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Resize += new System.EventHandler(this.mpStackedCheckBoxes_Resize);
			this.flowLayoutPanel1.TabIndex = 0;
			// mpStackedCheckBoxes
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Name = "mpChecks";
			this.ResumeLayout(false);

		}

        //List of checkboxes
        private Dictionary<string, CheckBox> checkBoxes = new Dictionary<string, CheckBox>(); //this is not thread safe

        public mpStackedCheckBoxes()
		{
			InitializeComponent();
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.LeftToRight;
            this.flowLayoutPanel1.WrapContents = true;
            this.flowLayoutPanel1.Dock = DockStyle.Top;
            // The left padding also reduces the width CalculateFlowLayoutHeight treats as usable.
            this.PaddingLeft = 20;
        }

        public int PaddingLeft
        {
            get { return paddingLeft; }
            set
            {
				paddingLeft = value;
				// A fresh Padding zeroes the other three sides, leaving only the left padding.
				Padding pad = new Padding();
				pad.Left = paddingLeft;
				flowLayoutPanel1.Padding = pad;
            }
        }

        /// <summary>
        /// Add a check box with the desired properties. Caption could be empty
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="initialState"></param>
        
        public void AddCheck(string name, string caption, bool initialState)
        {
            CheckBox cb = new CheckBox();
            cb.Name = name;
            cb.Text = caption;
            cb.Checked = initialState;
            cb.AutoSize = true;
            cb.CheckedChanged += CheckBox_CheckedChanged;
            this.flowLayoutPanel1.Controls.Add(cb);
			// A duplicate name makes Dictionary.Add throw ArgumentException after the box has
			// already been added to the panel.
			checkBoxes.Add(name, cb);
		}

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
			CheckBoxClicked?.Invoke(sender, e);
		}

        public void Clear()
        {
            // Both collections are cleared together so that CheckStatus never finds a box the
            // panel no longer holds.
            flowLayoutPanel1.Controls.Clear();
            checkBoxes.Clear();
        }

        public bool CheckStatus(string name)
        {
            if (checkBoxes.ContainsKey(name))
            {
                return checkBoxes[name].Checked;
            }
            // An unknown name reads as unchecked.
            return false;
        }

        public static int CalculateFlowLayoutHeight(FlowLayoutPanel panel, int availableWidth)
        {
            int totalHeight = panel.Padding.Top;
            int maxHeightInRow = 0;
            int currentRowWidth = 0;

            foreach (Control control in panel.Controls)
            {
                // Width includes the horizontal margins, matching how FlowLayoutPanel spaces its
                // children.
                int controlSpace = control.Width + control.Margin.Horizontal;

                // Check if the control fits in the current row
                if (currentRowWidth + controlSpace <= availableWidth - panel.Padding.Horizontal)
                {
                    currentRowWidth += controlSpace;
                    maxHeightInRow = Math.Max(maxHeightInRow, control.Height + control.Margin.Vertical);
                }
                else
                {
                    // Control doesn't fit in the current row, move to a new row
                    totalHeight += maxHeightInRow;
                    currentRowWidth = controlSpace;
                    maxHeightInRow = control.Height + control.Margin.Vertical;
                }
            }

            // Add height of the last row and panel padding
            totalHeight += maxHeightInRow + panel.Padding.Bottom;

            return totalHeight;
        }

        private void mpStackedCheckBoxes_Resize(object sender, EventArgs e)
        {
            // The width passed is this control's client width, not the panel's own width.
            this.flowLayoutPanel1.Height = CalculateFlowLayoutHeight(this.flowLayoutPanel1, this.ClientRectangle.Size.Width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
