/*
 * Tree view that opens a node's label editor on a second, separate click on the selected node
 * rather than at once. OnMouseUp counts left clicks on the node whose FullPath is kept in
 * _selectedNode. The second click arms _triggerLabelEdit, and the editor opens when
 * OnNotifyMessage next sees WM_TIMER. Double clicks, expand or collapse, and OnClick reset the
 * count or drop the pending edit. OnAfterLabelEdit always cancels the built-in text change and
 * raises ValidateLabelEdit with the typed label instead.
 */
using System.Windows.Forms;
using System.Linq;
using System;

namespace tallaTra
{
    public class mpEditableTreeView : TreeView
    {
        private const int WM_TIMER = 0x0113;
        int _singleClickCounter;
        bool _wasDoubleClick;
        bool _triggerLabelEdit;
        bool _skipNodeClickEvent;

        /// <summary>
        /// The built-in edit on click is off, so editing starts only through StartLabelEdit; the
        /// selection stays drawn when the tree loses focus.
        /// </summary>
        void InitializeComponent()
        {
            this.HideSelection = false;
            this.LabelEdit = false;
        }
        /// <summary>
        /// FullPath of the node being click-counted; it is empty until the first left click on a
        /// node.
        /// </summary>
        private string _selectedNode = string.Empty;

        #region Constructor
        public mpEditableTreeView()
        {
            InitializeComponent();
            // Without this style OnNotifyMessage is not called, the WM_TIMER check never runs, and
            // an armed edit never opens.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

        }
        #endregion

        #region Mouse Events

        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                // Set by OnAfterExpand and OnAfterCollapse, so the next mouse-up after an expand
                // or collapse is ignored once and not counted.
                if (_skipNodeClickEvent)
                {
                    _skipNodeClickEvent = false;
                    return;
                }

                TreeNode node = this.SelectedNode;

                if (node == null)
                {
                    return;
                }

                if (e.Button == MouseButtons.Left)
                {
                    // Check to see if user is editing a different node...
                    if (string.IsNullOrEmpty(_selectedNode) || _selectedNode != node.FullPath)
                    {
                        //It is different - end editing this node before starting a new one...
                        TreeNode selNode = Nodes.Cast<TreeNode>().ToList().Where(x => x.FullPath == _selectedNode).FirstOrDefault();
                        if (selNode != null && selNode.IsEditing)
                        {
                            // Commit the Data...
                            selNode.EndEdit(true);
                        }

                        // Reset..
                        this.LabelEdit = false;

                        // Reset
                        _selectedNode = node.FullPath;
                        _singleClickCounter = 0;
                    }

                    // Counts only when the release is over the selected node. Example: a first
                    // click on node B resets the count to 0 above and raises it to 1 here; a
                    // second click raises it to 2 and arms the edit.
                    if (node == this.GetNodeAt(e.X, e.Y) && _selectedNode == node.FullPath)
                    {
                        // The release that ends a double click resets the count to 0 instead of
                        // incrementing it.
                        if (_wasDoubleClick)
                        {
                            WriteToLogFile("Double click detected");
                            _singleClickCounter = 0;
                            _wasDoubleClick = false;
                            return;
                        }

                        //Is this normal or expand/collapse?
                        _singleClickCounter += 1;
                        WriteToLogFile(string.Format("Single click counter = {0}", _singleClickCounter));
                        if (_singleClickCounter == 2)
                        {
                            _triggerLabelEdit = true;
                            return;
                        }
                    }
                    else
                    {
                        _selectedNode = node.FullPath;
                        _singleClickCounter = 0;
                    }
                }
            }
            finally
            {
                // Placed in finally so the MouseUp event is raised on every path, including the
                // early returns.
                base.OnMouseUp(e);
            }

        }

        public void BeginEdit()
        {
            StartLabelEdit();
        }

        #endregion

        #region Notify Message

        protected override void OnNotifyMessage(Message m)
        {
            // Filter the Windows OS timer message.
            if (_triggerLabelEdit && m.Msg == WM_TIMER)
            {
                // The edit opens on the next WM_TIMER notification this control gets, not inside
                // OnMouseUp. The flag is cleared first so that one arming opens the editor only
                // once.
                WriteToLogFile("Ready to launch the editor");
                _singleClickCounter = 0;
                _triggerLabelEdit = false;

                StartLabelEdit();
            }
            base.OnNotifyMessage(m);

        }
        #endregion

        #region Label Editing

        public void StartLabelEdit()
        {
            TreeNode node = this.SelectedNode;
            // TreeNode.BeginEdit throws unless LabelEdit is true, so it is set first. SelectedNode
            // is dereferenced without a check, so a node must be selected.
            this.LabelEdit = true;
            node.BeginEdit();
        }

        /// <summary>
        /// Override the TreeView's OnAfterLabelEdit() method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            try
            {
                // Turns editing back off, so only the click logic or BeginEdit can start another
                // edit.
                LabelEdit = false;
                _singleClickCounter = 0;

                // Cancelled before any handler runs; the typed text is applied only if a handler
                // sets the node text or clears CancelEdit.
                e.CancelEdit = true;

                // User clears the label - cancel the operation...
                if (e.Label == null)
                {
                    // A null label arrives when editing ends without new text; no validation or
                    // AfterLabelEdit event is raised in that case.
                    return;
                }

                ValidateLabelEditEventArgs ee = new ValidateLabelEditEventArgs(e.Node, e.Label);
                OnValidateLabelEdit(ee);

                base.OnAfterLabelEdit(e);
            }
            finally
            {
                // Marks the edited node as current, so the next click on it counts as a click on
                // the same node.
                _selectedNode = e.Node.FullPath;
            }
        }

        #endregion

        #region Expand/Collapse Node
        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            WriteToLogFile("OnAfterCollapse");
            _skipNodeClickEvent = true;
            _singleClickCounter = 0;

            base.OnAfterCollapse(e);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            WriteToLogFile("OnAfterExpand");
            _skipNodeClickEvent = true;
            _singleClickCounter = 0;

            base.OnAfterExpand(e);
        }
        #endregion

        #region Mouse Events
        protected override void OnClick(System.EventArgs e)
        {
            WriteToLogFile("OnClick");
            // Clears an armed edit that has not opened yet.
            _triggerLabelEdit = false;

            base.OnClick(e);
        }

        protected override void OnDoubleClick(System.EventArgs e)
        {
            WriteToLogFile("OnDoubleClick");
            this._wasDoubleClick = true;

            base.OnDoubleClick(e);
        }

        #endregion


        //We want to give the user the chance to validate the text typed for the node's Label.
        public delegate void ValidateLabelEditEventHandler(object sender, ValidateLabelEditEventArgs e);
        public event ValidateLabelEditEventHandler ValidateLabelEdit;

        protected virtual void OnValidateLabelEdit(ValidateLabelEditEventArgs e)
        {
            this.ValidateLabelEdit?.Invoke(this, e);
        }

        /// <summary>
        /// Empty body, so the log calls in this class have no effect.
        /// </summary>
        private void WriteToLogFile(string message)
        {
        }
    }

    /// <summary>
    /// Carries the node and the proposed label; Cancel starts false.
    /// </summary>
    public class ValidateLabelEditEventArgs : System.ComponentModel.CancelEventArgs
    {
        private TreeNode _node;
        private string _label = string.Empty;

        public ValidateLabelEditEventArgs(TreeNode node, string label)
        {
            _node = node;
            _label = label;
            this.Cancel = false;
        }

        //properties used to pass values back.
        public string Label
        {
            get { return _label; }
        }

        public TreeNode Node
        {
            get { return _node; }
        }
    }
}
