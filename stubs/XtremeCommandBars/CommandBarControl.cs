// Stand-in for the controls of the command bars ActiveX (CommandBarControl, CommandBarPopup,
// CommandBarControlCustom, CommandBarControls): each control is a ToolStripItem on its bar's
// ToolStrip; a click raises the owner's Execute with the control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace XtremeCommandBars
{
    public class CommandBarControl
    {
        internal ToolStripItem Item;
        private ToolStripSeparator _separator;
        private bool _visible = true;
        private XTPControlHideFlags _hideFlags;
        private readonly CommandBar _commandBar;

        internal CommandBarControl(CommandBar parent, XTPControlType type, int id, string caption)
        {
            Parent = parent;
            Type = type;
            Id = id;
            bool menu = parent.Strip is MenuStrip || parent.Strip is ToolStripDropDownMenu;
            switch (type)
            {
                case XTPControlType.xtpControlPopup:
                case XTPControlType.xtpControlButtonPopup:
                case XTPControlType.xtpControlSplitButtonPopup:
                    ToolStripDropDownItem dropDownItem = menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
                    _commandBar = new CommandBar(caption, dropDownItem.DropDown, parent);
                    Item = dropDownItem;
                    break;
                case XTPControlType.xtpControlComboBox:
                    ToolStripComboBox comboBox = new ToolStripComboBox();
                    comboBox.SelectedIndexChanged += (s, e) => OnClick();
                    Item = comboBox;
                    break;
                case XTPControlType.xtpControlEdit:
                    Item = new ToolStripTextBox();
                    break;
                case XTPControlType.xtpControlLabel:
                    Item = new ToolStripLabel();
                    break;
                case XTPControlType.xtpControlCustom:
                    Item = new ToolStripControlHost(new Panel());
                    break;
                default:
                    Item = menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
                    break;
            }
            Item.Text = caption;
            if (type != XTPControlType.xtpControlPopup && type != XTPControlType.xtpControlComboBox)
                Item.Click += (s, e) => OnClick();
        }

        private void OnClick()
        {
            CommandBar root = Parent.Root;
            root.Executed?.Invoke(this);
        }

        public int Id { get; }
        public XTPControlType Type { get; }
        public CommandBar Parent { get; }

        /// <summary>
        /// The bar of a popup's items; null for other controls.
        /// </summary>
        public CommandBar CommandBar => _commandBar;

        public int Index => Parent.Controls.IndexOf(this) + 1;

        public string Caption
        {
            get => Item.Text;
            set => Item.Text = value;
        }

        public string Category { get; set; }
        public string Parameter { get; set; }
        public string DescriptionText { get; set; }

        public string TooltipText
        {
            get => Item.ToolTipText;
            set => Item.ToolTipText = value;
        }

        public bool Checked
        {
            get => (Item as ToolStripMenuItem)?.Checked ?? (Item as ToolStripButton)?.Checked ?? false;
            set
            {
                if (Item is ToolStripMenuItem menuItem) menuItem.Checked = value;
                else if (Item is ToolStripButton button) button.Checked = value;
            }
        }

        public bool Enabled
        {
            get => Item.Enabled;
            set => Item.Enabled = value;
        }

        public bool Visible
        {
            get => _visible;
            set { _visible = value; UpdateAvailable(); }
        }

        public XTPControlHideFlags HideFlags
        {
            get => _hideFlags;
            set { _hideFlags = value; UpdateAvailable(); }
        }

        public XTPButtonStyle Style { get; set; }
        public int IconId { get; set; }
        public string KeyboardTip { get; set; }

        public string ShortcutText
        {
            get => (Item as ToolStripMenuItem)?.ShortcutKeyDisplayString;
            set { if (Item is ToolStripMenuItem menuItem) menuItem.ShortcutKeyDisplayString = value; }
        }

        /// <summary>
        /// A group starts with a separator before the control.
        /// </summary>
        public bool BeginGroup
        {
            get => _separator != null;
            set
            {
                if (value == BeginGroup) return;
                ToolStrip strip = Parent.Strip;
                if (value)
                {
                    _separator = new ToolStripSeparator();
                    strip.Items.Insert(strip.Items.IndexOf(Item), _separator);
                }
                else
                {
                    strip.Items.Remove(_separator);
                    _separator = null;
                }
                UpdateAvailable();
            }
        }

        public void Delete()
        {
            Parent.Controls.Remove(this);
        }

        internal void RemoveItems()
        {
            if (_separator != null) Parent.Strip.Items.Remove(_separator);
            Parent.Strip.Items.Remove(Item);
        }

        /// <summary>
        /// Shown while Visible and not hidden generically or by customization, and on a tab bar only
        /// in the selected category.
        /// </summary>
        internal void UpdateAvailable()
        {
            bool shown = _visible && (_hideFlags & (XTPControlHideFlags.xtpHideGeneric | XTPControlHideFlags.xtpHideCustomize)) == 0 && Parent.Shows(this);
            Item.Available = shown;
            if (_separator != null) _separator.Available = shown;
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        internal CommandBarPopup(CommandBar parent, XTPControlType type, int id, string caption) : base(parent, type, id, caption)
        {
        }
    }

    public class CommandBarControlCustom : CommandBarControl
    {
        internal CommandBarControlCustom(CommandBar parent, XTPControlType type, int id, string caption) : base(parent, type, id, caption)
        {
        }

        /// <summary>
        /// Window handle of the control shown in the bar.
        /// </summary>
        public int Handle
        {
            get => ((ToolStripControlHost)Item).Control.Handle.ToInt32();
            set
            {
                // A handle that belongs to no WinForms control of this process is silently ignored
                // in this stub, and the previous item stays in place; the real custom control
                // takes the window of any handle it is given.
                Control control = Control.FromHandle(new IntPtr(value));
                if (control == null) return;
                ToolStrip strip = Parent.Strip;
                int index = strip.Items.IndexOf(Item);
                strip.Items.Remove(Item);
                Item = new ToolStripControlHost(control);
                strip.Items.Insert(index, Item);
            }
        }
    }

    /// <summary>
    /// The controls of one bar, indexed from 1.
    /// </summary>
    public class CommandBarControls : IEnumerable
    {
        private readonly CommandBar _bar;
        private readonly List<CommandBarControl> _controls = new List<CommandBarControl>();

        internal CommandBarControls(CommandBar bar)
        {
            _bar = bar;
        }

        public int Count => _controls.Count;

        public CommandBarControl this[int Index] => _controls[Index - 1];

        /// <summary>
        /// Before, when given as a 1-based index, puts the control in front of that one; else it is
        /// added last. Temporary is not kept.
        /// </summary>
        public CommandBarControl Add(XTPControlType Type, int Id, string Caption, object Before, object Temporary)
        {
            CommandBarControl control;
            if (Type == XTPControlType.xtpControlPopup || Type == XTPControlType.xtpControlButtonPopup || Type == XTPControlType.xtpControlSplitButtonPopup)
                control = new CommandBarPopup(_bar, Type, Id, Caption);
            else if (Type == XTPControlType.xtpControlCustom)
                control = new CommandBarControlCustom(_bar, Type, Id, Caption);
            else
                control = new CommandBarControl(_bar, Type, Id, Caption);

            int index = Before is int before && before >= 1 && before <= _controls.Count ? before - 1 : _controls.Count;
            if (index < _controls.Count)
                _bar.Strip.Items.Insert(_bar.Strip.Items.IndexOf(_controls[index].Item), control.Item);
            else
                _bar.Strip.Items.Add(control.Item);
            _controls.Insert(index, control);
            control.UpdateAvailable();
            _bar.LayoutChanged?.Invoke();
            return control;
        }

        public void DeleteAll()
        {
            foreach (CommandBarControl control in _controls)
                control.RemoveItems();
            _controls.Clear();
            _bar.LayoutChanged?.Invoke();
        }

        internal int IndexOf(CommandBarControl control) => _controls.IndexOf(control);

        internal void Remove(CommandBarControl control)
        {
            control.RemoveItems();
            _controls.Remove(control);
            _bar.LayoutChanged?.Invoke();
        }

        public IEnumerator GetEnumerator() => _controls.GetEnumerator();
    }
}
