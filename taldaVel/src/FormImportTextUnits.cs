/*
 * A fixed-size dialog that lays out its four rows as a two-column table of labels and editors
 * above a right-to-left button bar. Enter and Escape act as OK and Cancel through AcceptButton and
 * CancelButton. OnFormClosed turns the final DialogResult into bCancel.
 */
namespace taldaVel
{
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the function type and the x and y units of one imported text column. The caller
    /// fills the fields before ShowDialog and reads them back when it returns OK; Cancel sets
    /// bCancel. The column name can be edited only when the caller makes textBoxColumn writable.
    /// </summary>
    public class FormImportTextUnits : Form
    {
        /// <summary>
        /// True once the dialog was left other than with OK.
        /// </summary>
        public bool bCancel;

        /// <summary>
        /// These are internal so other code in the assembly can preset and read them. textBoxColumn
        /// starts read-only, and the function-type list accepts only the items the caller adds.
        /// </summary>
        internal TextBox textBoxColumn;
        internal ComboBox comboBoxFunctionType;
        internal TextBox txtXdim;
        internal TextBox txtYdim;
        private Label labelColumn;
        private Label labelFunctionType;
        private Label labelXdim;
        private Label labelYdim;
        private Button buttonOK;
        private Button buttonCancel;
        private TableLayoutPanel tableLayoutPanel;
        private FlowLayoutPanel flowLayoutPanelButtons;

        public FormImportTextUnits()
        {
            this.InitializeComponent();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Any result other than OK counts as cancelled, including None.
            this.bCancel = this.DialogResult != DialogResult.OK;
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelColumn = new System.Windows.Forms.Label();
            this.textBoxColumn = new System.Windows.Forms.TextBox();
            this.labelFunctionType = new System.Windows.Forms.Label();
            this.comboBoxFunctionType = new System.Windows.Forms.ComboBox();
            this.labelXdim = new System.Windows.Forms.Label();
            this.txtXdim = new System.Windows.Forms.TextBox();
            this.labelYdim = new System.Windows.Forms.Label();
            this.txtYdim = new System.Windows.Forms.TextBox();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.flowLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.labelColumn, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxColumn, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelFunctionType, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxFunctionType, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelXdim, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.txtXdim, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.labelYdim, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.txtYdim, 1, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // labelColumn
            // 
            this.labelColumn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelColumn.AutoSize = true;
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Text = "Column:";
            // 
            // textBoxColumn
            // 
            this.textBoxColumn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxColumn.Name = "textBoxColumn";
            this.textBoxColumn.ReadOnly = true;
            this.textBoxColumn.TabIndex = 1;
            // 
            // labelFunctionType
            // 
            this.labelFunctionType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelFunctionType.AutoSize = true;
            this.labelFunctionType.Name = "labelFunctionType";
            this.labelFunctionType.Text = "Function type:";
            // 
            // comboBoxFunctionType
            // 
            this.comboBoxFunctionType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxFunctionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFunctionType.Name = "comboBoxFunctionType";
            this.comboBoxFunctionType.TabIndex = 2;
            // 
            // labelXdim
            // 
            this.labelXdim.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelXdim.AutoSize = true;
            this.labelXdim.Name = "labelXdim";
            this.labelXdim.Text = "X unit:";
            // 
            // txtXdim
            // 
            this.txtXdim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtXdim.Name = "txtXdim";
            this.txtXdim.TabIndex = 3;
            // 
            // labelYdim
            // 
            this.labelYdim.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelYdim.AutoSize = true;
            this.labelYdim.Name = "labelYdim";
            this.labelYdim.Text = "Y unit:";
            // 
            // txtYdim
            // 
            this.txtYdim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtYdim.Name = "txtYdim";
            this.txtYdim.TabIndex = 4;
            // 
            // flowLayoutPanelButtons
            // 
            this.flowLayoutPanelButtons.AutoSize = true;
            this.flowLayoutPanelButtons.Controls.Add(this.buttonCancel);
            this.flowLayoutPanelButtons.Controls.Add(this.buttonOK);
            this.flowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            this.flowLayoutPanelButtons.TabIndex = 5;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            // 
            // FormImportTextUnits
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 160);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.flowLayoutPanelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormImportTextUnits";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import text: units";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.flowLayoutPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
