namespace tallaTra.ExpandCollapsePanel
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Header button of an ExpandCollapsePanel: shows the panel's text beside the collapsed icon
    /// (turned down while expanded); a click toggles IsExpanded and raises ExpandCollapse.
    /// </summary>
    public class ExpandCollapseButton : Button
    {
        private bool _isExpanded;
        private bool _enableExpandCollapse = true;

        public event EventHandler<ExpandCollapseEventArgs> ExpandCollapse;

        public ExpandCollapseButton()
        {
            // Set here, because the panel's ForeColor reads the button's, which would otherwise ask
            // the panel back.
            ForeColor = SystemColors.ControlText;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            TextAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            ImageAlign = ContentAlignment.MiddleLeft;
            UpdateImage();
        }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public bool EnableExpandCollapse
        {
            get { return _enableExpandCollapse; }
            set
            {
                _enableExpandCollapse = value;
                UpdateImage();
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value)
                    return;
                _isExpanded = value;
                UpdateImage();
                ExpandCollapse?.Invoke(this, new ExpandCollapseEventArgs(_isExpanded));
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (_enableExpandCollapse)
                IsExpanded = !IsExpanded;
        }

        private void UpdateImage()
        {
            Bitmap image = null;
            if (_enableExpandCollapse)
            {
                image = Resource.icon_collapsed;
                if (image != null && _isExpanded)
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            Image = image;
        }
    }
}
