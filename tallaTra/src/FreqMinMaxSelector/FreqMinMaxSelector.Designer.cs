namespace tallaTra.FreqMinMaxSelector
{
	partial class FreqMinMaxSelector
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">Indicates whether managed resources should be released.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanelFrequencies = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxLowerFreq = new System.Windows.Forms.ComboBox();
			this.comboBoxUpperFreq = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tableLayoutPanelFrequencies.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanelFrequencies
			// 
			this.tableLayoutPanelFrequencies.AutoSize = true;
			this.tableLayoutPanelFrequencies.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanelFrequencies.ColumnCount = 3;
			this.tableLayoutPanelFrequencies.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanelFrequencies.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanelFrequencies.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanelFrequencies.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanelFrequencies.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanelFrequencies.Controls.Add(this.comboBoxLowerFreq, 1, 0);
			this.tableLayoutPanelFrequencies.Controls.Add(this.comboBoxUpperFreq, 1, 1);
			this.tableLayoutPanelFrequencies.Controls.Add(this.label6, 2, 1);
			this.tableLayoutPanelFrequencies.Controls.Add(this.label5, 2, 0);
			this.tableLayoutPanelFrequencies.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanelFrequencies.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelFrequencies.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanelFrequencies.Name = "tableLayoutPanelFrequencies";
			this.tableLayoutPanelFrequencies.RowCount = 2;
			this.tableLayoutPanelFrequencies.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanelFrequencies.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanelFrequencies.Size = new System.Drawing.Size(339, 64);
			this.tableLayoutPanelFrequencies.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 8);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 8, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Lower freq.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(4, 40);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 8, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(74, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Upper freq.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxLowerFreq
			// 
			this.comboBoxLowerFreq.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBoxLowerFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLowerFreq.FormattingEnabled = true;
			this.comboBoxLowerFreq.Location = new System.Drawing.Point(86, 4);
			this.comboBoxLowerFreq.Margin = new System.Windows.Forms.Padding(4);
			this.comboBoxLowerFreq.Name = "comboBoxLowerFreq";
			this.comboBoxLowerFreq.Size = new System.Drawing.Size(209, 24);
			this.comboBoxLowerFreq.TabIndex = 6;
			// 
			// comboBoxUpperFreq
			// 
			this.comboBoxUpperFreq.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBoxUpperFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUpperFreq.FormattingEnabled = true;
			this.comboBoxUpperFreq.Location = new System.Drawing.Point(86, 36);
			this.comboBoxUpperFreq.Margin = new System.Windows.Forms.Padding(4);
			this.comboBoxUpperFreq.Name = "comboBoxUpperFreq";
			this.comboBoxUpperFreq.Size = new System.Drawing.Size(209, 24);
			this.comboBoxUpperFreq.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(303, 40);
			this.label6.Margin = new System.Windows.Forms.Padding(4, 8, 4, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(23, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "Hz";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(303, 8);
			this.label5.Margin = new System.Windows.Forms.Padding(4, 8, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(23, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Hz";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FreqMinMaxSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanelFrequencies);
			this.Name = "FreqMinMaxSelector";
			this.Size = new System.Drawing.Size(339, 64);
			this.tableLayoutPanelFrequencies.ResumeLayout(false);
			this.tableLayoutPanelFrequencies.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelFrequencies;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxLowerFreq;
		private System.Windows.Forms.ComboBox comboBoxUpperFreq;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
	}
}
