namespace PhotoTestTool2.TemplateExport
{
    partial class TemplateOrientationForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                messageBoxProvider?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCncl = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.copyGroupBox = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblWarningDesc = new System.Windows.Forms.LinkLabel();
            this.newDocNameTextBox = new System.Windows.Forms.TextBox();
            this.changeComboBox = new System.Windows.Forms.ComboBox();
            this.changeLabel = new System.Windows.Forms.Label();
            this.newDocCheckBox = new System.Windows.Forms.CheckBox();
            this.targetComboBox = new System.Windows.Forms.ComboBox();
            this.pasteLabel = new System.Windows.Forms.Label();
            this.sourceComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.copyRadioButton = new System.Windows.Forms.RadioButton();
            this.mainGroupBox.SuspendLayout();
            this.copyGroupBox.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCncl
            // 
            this.buttonCncl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCncl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCncl.Location = new System.Drawing.Point(539, 291);
            this.buttonCncl.Name = "buttonCncl";
            this.buttonCncl.Size = new System.Drawing.Size(75, 23);
            this.buttonCncl.TabIndex = 1;
            this.buttonCncl.Text = global::PhotoTestTool2.Properties.StringResources.ButtonCancel;
            this.buttonCncl.UseVisualStyleBackColor = true;
            this.buttonCncl.Click += new System.EventHandler(this.buttonCncl_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(451, 291);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "&Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainGroupBox.Controls.Add(this.copyGroupBox);
            this.mainGroupBox.Controls.Add(this.copyRadioButton);
            this.mainGroupBox.Location = new System.Drawing.Point(13, 13);
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.Size = new System.Drawing.Size(601, 272);
            this.mainGroupBox.TabIndex = 3;
            this.mainGroupBox.TabStop = false;
            // 
            // copyGroupBox
            // 
            this.copyGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.copyGroupBox.Controls.Add(this.flowLayoutPanel1);
            this.copyGroupBox.Controls.Add(this.newDocNameTextBox);
            this.copyGroupBox.Controls.Add(this.changeComboBox);
            this.copyGroupBox.Controls.Add(this.changeLabel);
            this.copyGroupBox.Controls.Add(this.newDocCheckBox);
            this.copyGroupBox.Controls.Add(this.targetComboBox);
            this.copyGroupBox.Controls.Add(this.pasteLabel);
            this.copyGroupBox.Controls.Add(this.sourceComboBox);
            this.copyGroupBox.Controls.Add(this.label1);
            this.copyGroupBox.Location = new System.Drawing.Point(7, 34);
            this.copyGroupBox.Name = "copyGroupBox";
            this.copyGroupBox.Size = new System.Drawing.Size(586, 232);
            this.copyGroupBox.TabIndex = 1;
            this.copyGroupBox.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.lblWarning);
            this.flowLayoutPanel1.Controls.Add(this.lblWarningDesc);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(10, 141);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(570, 85);
            this.flowLayoutPanel1.TabIndex = 16;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblWarning.Location = new System.Drawing.Point(3, 0);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(58, 13);
            this.lblWarning.TabIndex = 14;
            this.lblWarning.Text = "Warning!";
            // 
            // lblWarningDesc
            // 
            this.lblWarningDesc.AutoSize = true;
            this.lblWarningDesc.LinkArea = new System.Windows.Forms.LinkArea(20, 31);
            this.lblWarningDesc.Location = new System.Drawing.Point(67, 0);
            this.lblWarningDesc.MaximumSize = new System.Drawing.Size(0, 200);
            this.lblWarningDesc.Name = "lblWarningDesc";
            this.lblWarningDesc.Size = new System.Drawing.Size(377, 17);
            this.lblWarningDesc.TabIndex = 15;
            this.lblWarningDesc.TabStop = true;
            this.lblWarningDesc.Text = "Берется из ресурсов (см. конструктор класса формы). Текст длинный.";
            this.lblWarningDesc.UseCompatibleTextRendering = true;
            this.lblWarningDesc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblWarningDesc_LinkClicked);
            // 
            // newDocNameTextBox
            // 
            this.newDocNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newDocNameTextBox.Location = new System.Drawing.Point(10, 115);
            this.newDocNameTextBox.MaxLength = 256;
            this.newDocNameTextBox.Name = "newDocNameTextBox";
            this.newDocNameTextBox.Size = new System.Drawing.Size(570, 20);
            this.newDocNameTextBox.TabIndex = 7;
            this.newDocNameTextBox.Text = "<Enter file name>";
            this.newDocNameTextBox.TextChanged += new System.EventHandler(this.newDocNameTextBox_TextChanged);
            this.newDocNameTextBox.GotFocus += new System.EventHandler(this.newDocNameTextBox_GotFocus);
            this.newDocNameTextBox.LostFocus += new System.EventHandler(this.newDocNameTextBox_LostFocus);
            // 
            // changeComboBox
            // 
            this.changeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.changeComboBox.DisplayMember = "Name";
            this.changeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.changeComboBox.FormattingEnabled = true;
            this.changeComboBox.Location = new System.Drawing.Point(431, 21);
            this.changeComboBox.Name = "changeComboBox";
            this.changeComboBox.Size = new System.Drawing.Size(143, 21);
            this.changeComboBox.TabIndex = 6;
            this.changeComboBox.ValueMember = "Self";
            this.changeComboBox.SelectedIndexChanged += new System.EventHandler(this.changeComboBox_SelectedIndexChanged);
            // 
            // changeLabel
            // 
            this.changeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.changeLabel.AutoSize = true;
            this.changeLabel.Location = new System.Drawing.Point(266, 24);
            this.changeLabel.Name = "changeLabel";
            this.changeLabel.Size = new System.Drawing.Size(114, 13);
            this.changeLabel.TabIndex = 5;
            this.changeLabel.Text = "Set another orientation";
            // 
            // newDocCheckBox
            // 
            this.newDocCheckBox.AutoSize = true;
            this.newDocCheckBox.Location = new System.Drawing.Point(10, 91);
            this.newDocCheckBox.Name = "newDocCheckBox";
            this.newDocCheckBox.Size = new System.Drawing.Size(130, 17);
            this.newDocCheckBox.TabIndex = 4;
            this.newDocCheckBox.Text = global::PhotoTestTool2.Properties.StringResources.OrientationFormCheckNewDoc;
            this.newDocCheckBox.UseVisualStyleBackColor = true;
            this.newDocCheckBox.CheckedChanged += new System.EventHandler(this.newDocCheckBox_CheckedChanged);
            // 
            // targetComboBox
            // 
            this.targetComboBox.DisplayMember = "Name";
            this.targetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.targetComboBox.FormattingEnabled = true;
            this.targetComboBox.Location = new System.Drawing.Point(91, 53);
            this.targetComboBox.Name = "targetComboBox";
            this.targetComboBox.Size = new System.Drawing.Size(141, 21);
            this.targetComboBox.TabIndex = 3;
            this.targetComboBox.ValueMember = "Self";
            this.targetComboBox.SelectedIndexChanged += new System.EventHandler(this.targetComboBox_SelectedIndexChanged);
            // 
            // pasteLabel
            // 
            this.pasteLabel.AutoSize = true;
            this.pasteLabel.Location = new System.Drawing.Point(7, 56);
            this.pasteLabel.Name = "pasteLabel";
            this.pasteLabel.Size = new System.Drawing.Size(48, 13);
            this.pasteLabel.TabIndex = 2;
            this.pasteLabel.Text = "Paste as";
            // 
            // sourceComboBox
            // 
            this.sourceComboBox.DisplayMember = "Name";
            this.sourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sourceComboBox.FormattingEnabled = true;
            this.sourceComboBox.Location = new System.Drawing.Point(91, 17);
            this.sourceComboBox.Name = "sourceComboBox";
            this.sourceComboBox.Size = new System.Drawing.Size(141, 21);
            this.sourceComboBox.TabIndex = 1;
            this.sourceComboBox.ValueMember = "Self";
            this.sourceComboBox.SelectedIndexChanged += new System.EventHandler(this.sourceComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Copy";
            // 
            // copyRadioButton
            // 
            this.copyRadioButton.AutoSize = true;
            this.copyRadioButton.Checked = true;
            this.copyRadioButton.Location = new System.Drawing.Point(7, 10);
            this.copyRadioButton.Name = "copyRadioButton";
            this.copyRadioButton.Size = new System.Drawing.Size(72, 17);
            this.copyRadioButton.TabIndex = 0;
            this.copyRadioButton.TabStop = true;
            this.copyRadioButton.Text = global::PhotoTestTool2.Properties.StringResources.OrientationFormRadioAsCopy;
            this.copyRadioButton.UseVisualStyleBackColor = true;
            // 
            // TemplateOrientationForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCncl;
            this.ClientSize = new System.Drawing.Size(626, 326);
            this.Controls.Add(this.mainGroupBox);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCncl);
            this.GoogleAnalyticsScreenName = "TemplateOrientationForm";
            this.Name = "TemplateOrientationForm";
            this.Text = "Insert Template Orientation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.TemplateOrientationForm_Load);
            this.mainGroupBox.ResumeLayout(false);
            this.mainGroupBox.PerformLayout();
            this.copyGroupBox.ResumeLayout(false);
            this.copyGroupBox.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonCncl;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.GroupBox mainGroupBox;
        private System.Windows.Forms.GroupBox copyGroupBox;
        private System.Windows.Forms.ComboBox sourceComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton copyRadioButton;
        private System.Windows.Forms.Label changeLabel;
        private System.Windows.Forms.CheckBox newDocCheckBox;
        private System.Windows.Forms.ComboBox targetComboBox;
        private System.Windows.Forms.Label pasteLabel;
        private System.Windows.Forms.ComboBox changeComboBox;
        private System.Windows.Forms.TextBox newDocNameTextBox;
        private System.Windows.Forms.LinkLabel lblWarningDesc;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
