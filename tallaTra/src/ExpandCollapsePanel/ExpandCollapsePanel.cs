/// <summary> Expand Collapse Panel
/// 
/// Usage: 
///  * Use Panel element to place controls to be expanded and collapsed
///  * Orientation can be set to Vertical or Horizontal; Horizontal is the default. 
///  * Horizontal orientation for Expand / Collapse button, panel will extend
///  * Horizontally Control text is the Header of object
/// </summary>

namespace tallaTra.ExpandCollapsePanel
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class ExpandCollapsePanel : Panel
    {
        /// <summary>
        /// Occurs when the panel has expanded or collapsed.
        /// </summary>
        [Category("ExpandCollapsePanel")]
        [Description("Occurs when the panel has expanded or collapsed.")]
        [Browsable(true)]

        public event EventHandler<ExpandCollapseEventArgs> ExpandCollapse;

        /// <summary>
        /// Orientation
        /// </summary>
        [Category("ExpandCollapsePanel")]
        [Description("Orientation of panel.")]
        public Orientation Orientation
        {
            // Orientation is stored on the button. Setting it reconfigures the button and then
            // lays it out again for the new direction.
            get { return this.btnExpandCollapse.Orientation; }
            set
            {
                this.btnExpandCollapse.Orientation = value;
                this.Configure();
                this.UpdatePosition();
            }
        }

        /// <summary>
        /// Enable or disable Expand / Collapse
        /// </summary>
        [Category("ExpandCollapsePanel")]
        [Description("Enable expand / collapse.")]
        public bool EnableExpandCollapse
        {
            get { return this.btnExpandCollapse.EnableExpandCollapse; }
            set
            {
                // Both Configure and UpdatePosition do nothing to size or position while this is
                // false, so the button keeps its last layout.
                this.btnExpandCollapse.EnableExpandCollapse = value;
                this.Configure();
                this.UpdatePosition();
            }
        }

        public override Color ForeColor
        {
            get
            {
                // The text colour applies to the button header only; the panel's own ForeColor is
                // never set here.
                return this.btnExpandCollapse.ForeColor;
            }
            set
            {
                this.btnExpandCollapse.ForeColor = value;
            }
        }

        public override Color BackColor
        {
            get
            {
                return this.btnExpandCollapse.BackColor;
            }
            set
            {
                // The setter writes the panel's own background, but ignores SystemColors.Control;
                // in that case the panel keeps the colour it already had.
                if (SystemColors.Control != value)
                {
                    base.BackColor = value;
                }
            }
        }

        /// <summary>
        /// Header
        /// </summary>
        [Category("ExpandCollapsePanel")]
        [Description("Header of panel.")]
        [Browsable(true)]
        public override string Text
        {
            get { return this.btnExpandCollapse.Text; }
            set { this.btnExpandCollapse.Text = value; }
        }

        public bool IsExpanded
        {
            get { return this.btnExpandCollapse.IsExpanded; }
            set { this.btnExpandCollapse.IsExpanded = value; }
        }

        /// <summary>
        /// Only stored and returned here. Nothing in this class resizes the panel to it.
        /// </summary>
        public Size ExpandSize
        {
            get { return this._panelSize; }
            set { this._panelSize = value; }
        }

        public Size CollapseSize
        {
            get
            {
                // When expanding and collapsing is enabled, the collapsed size keeps just the
                // button visible. Horizontally that is the full width by the button height plus 2,
                // so a 29-pixel button gives 31. Vertically it is the button width plus 8 by the
                // full height.
                if (this.EnableExpandCollapse)
                {
                    if (this.btnExpandCollapse.Orientation == Orientation.Horizontal)
                    {
                        return new Size(this.Width, this.btnExpandCollapse.Height + 2);
                    }
                    else
                    {
                        return new Size(this.btnExpandCollapse.Width + 8, this.Height);
                    }
                }
                else
                {
                    // With expanding and collapsing disabled, the collapsed size is 0x0.
                    return new Size(0, 0);
                }
            }
        }

        private Size _panelSize;

        /// <summary>
        /// CTor
        /// </summary>
        public ExpandCollapsePanel()
        {
            // Must run first, because it creates btnExpandCollapse, and almost every member of
            // this class dereferences it.
            this.InitializeComponent();

            this.SuspendLayout();

            this.BackColor = SystemColors.Control;
            this.Controls.Add((Control)this.btnExpandCollapse);
            // Setting the size raises OnSizeChanged, which already runs UpdatePosition once.
            this.Size = new Size(365, 319);

            this.ResumeLayout(false);

            // Runs after layout resumes, so ClientSize reflects the 365x319 size when the button
            // is fitted.
            this.Configure();

            // The panel's own ExpandCollapse event fires only through this subscription to the
            // button.
            this.btnExpandCollapse.ExpandCollapse += new EventHandler<ExpandCollapseEventArgs>(this.BtnExpandCollapseExpandCollapse);
        }

        /// <summary>
        /// Configure button
        /// </summary>
        private void Configure()
        {
            if (this.btnExpandCollapse.Orientation == Orientation.Horizontal)
            {
                if (this.EnableExpandCollapse)
                {
                    // The button stretches to the client width minus its left and right margins
                    // and keeps its height. With a client width of 365 and margins of 3, it
                    // becomes 359 wide.
                    this.btnExpandCollapse.MaximumSize = new Size(this.ClientSize.Width - btnExpandCollapse.Margin.Left - btnExpandCollapse.Margin.Right, btnExpandCollapse.Height);
                    this.btnExpandCollapse.Size = this.btnExpandCollapse.MaximumSize;
                    this.btnExpandCollapse.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }
            }
            else
            {
                if (this.EnableExpandCollapse)
                {
                    // Vertical layout does the same along the height and pins the button to the
                    // right edge of the client area.
                    this.btnExpandCollapse.MaximumSize = new Size(btnExpandCollapse.Width, this.ClientSize.Height - btnExpandCollapse.Margin.Top - btnExpandCollapse.Margin.Bottom);
                    this.btnExpandCollapse.Size = this.btnExpandCollapse.MaximumSize;
                    this.btnExpandCollapse.Location = new Point(this.ClientSize.Width - this.btnExpandCollapse.Size.Width, 0);
                    this.btnExpandCollapse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
            }
            // Every call, including each change of Orientation or EnableExpandCollapse, turns on
            // AutoSize and resets the panel to expanded.
            if (this.EnableExpandCollapse)
            {
                this.btnExpandCollapse.AutoSize = true;
                this.btnExpandCollapse.IsExpanded = true;
            }
        }

        /// <summary>
        /// Button Expands - Collapsed Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExpandCollapseExpandCollapse(object sender, ExpandCollapseEventArgs e)
        {
            // Re-raises the button's event with the panel as sender, passing the same event
            // arguments through unchanged.
            this.ExpandCollapse?.Invoke(this, e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            this.UpdatePosition();
        }

        /// <summary>
        /// Runs on every resize. It repeats Configure's size limit so the button follows the new
        /// client size: it sits at (0, 1) horizontally and on the right edge vertically.
        /// </summary>
        private void UpdatePosition()
        {
            if (this.EnableExpandCollapse) 
            {
                if (this.btnExpandCollapse.Orientation == Orientation.Horizontal)
                {
                    this.btnExpandCollapse.MaximumSize = new Size(this.ClientSize.Width - btnExpandCollapse.Margin.Left - btnExpandCollapse.Margin.Right, btnExpandCollapse.Height);
                    this.btnExpandCollapse.Size = this.btnExpandCollapse.MaximumSize;
                    this.btnExpandCollapse.Location = new Point(0, 1);
                } 
                else
                {
                    this.btnExpandCollapse.MaximumSize = new Size(btnExpandCollapse.Width, this.ClientSize.Height - btnExpandCollapse.Margin.Top - btnExpandCollapse.Margin.Bottom);
                    this.btnExpandCollapse.Size = this.btnExpandCollapse.MaximumSize;
                    this.btnExpandCollapse.Location = new Point(this.ClientSize.Width - this.btnExpandCollapse.Size.Width, 0);
                }
            }
        }
    }
}
