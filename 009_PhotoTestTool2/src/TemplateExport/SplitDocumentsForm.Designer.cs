namespace PhotoTestTool2.TemplateExport;

partial class SplitDocumentsForm
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
        if ( disposing && ( components != null ) )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.filePathDialog = new System.Windows.Forms.SaveFileDialog();
        this.buttonOk = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.originalDocsGroupBox = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.keepRadioButton = new System.Windows.Forms.RadioButton();
        this.renameRadioButton = new System.Windows.Forms.RadioButton();
        this.removeRadioButton = new System.Windows.Forms.RadioButton();
        this.sqrGroupBox = new System.Windows.Forms.GroupBox();
        this.sqrPathButton = new System.Windows.Forms.Button();
        this.sqrPathTextBox = new System.Windows.Forms.TextBox();
        this.hrzGroupBox = new System.Windows.Forms.GroupBox();
        this.hrzPathButton = new System.Windows.Forms.Button();
        this.hrzPathTextBox = new System.Windows.Forms.TextBox();
        this.vrtGroupBox = new System.Windows.Forms.GroupBox();
        this.vrtPathButton = new System.Windows.Forms.Button();
        this.vrtPathTextBox = new System.Windows.Forms.TextBox();
        this.strGroupBox = new System.Windows.Forms.GroupBox();
        this.strPathButton = new System.Windows.Forms.Button();
        this.strPathTextBox = new System.Windows.Forms.TextBox();
        this.originalDocsGroupBox.SuspendLayout();
        this.tableLayoutPanel1.SuspendLayout();
        this.sqrGroupBox.SuspendLayout();
        this.hrzGroupBox.SuspendLayout();
        this.vrtGroupBox.SuspendLayout();
        this.strGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // filePathDialog
        // 
        this.filePathDialog.DefaultExt = "psd";
        this.filePathDialog.Filter = "PSD files|*.psd|All files|*.*";
        // 
        // buttonOk
        // 
        this.buttonOk.Enabled = false;
        this.buttonOk.Location = new System.Drawing.Point(480, 499);
        this.buttonOk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new System.Drawing.Size(88, 27);
        this.buttonOk.TabIndex = 4;
        this.buttonOk.Text = "&Ok";
        this.buttonOk.UseVisualStyleBackColor = true;
        this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
        // 
        // buttonCancel
        // 
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(575, 500);
        this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(88, 27);
        this.buttonCancel.TabIndex = 3;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
        // 
        // originalDocsGroupBox
        // 
        this.originalDocsGroupBox.Controls.Add(this.tableLayoutPanel1);
        this.originalDocsGroupBox.Location = new System.Drawing.Point(15, 408);
        this.originalDocsGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.originalDocsGroupBox.Name = "originalDocsGroupBox";
        this.originalDocsGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.originalDocsGroupBox.Size = new System.Drawing.Size(648, 62);
        this.originalDocsGroupBox.TabIndex = 2;
        this.originalDocsGroupBox.TabStop = false;
        this.originalDocsGroupBox.Text = "Исходный документ";
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 3;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.59399F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.59399F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.81203F));
        this.tableLayoutPanel1.Controls.Add(this.keepRadioButton, 2, 0);
        this.tableLayoutPanel1.Controls.Add(this.renameRadioButton, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.removeRadioButton, 1, 0);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 19);
        this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.Size = new System.Drawing.Size(640, 40);
        this.tableLayoutPanel1.TabIndex = 0;
        // 
        // keepRadioButton
        // 
        this.keepRadioButton.AutoSize = true;
        this.keepRadioButton.Dock = System.Windows.Forms.DockStyle.Left;
        this.keepRadioButton.Location = new System.Drawing.Point(484, 3);
        this.keepRadioButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.keepRadioButton.Name = "keepRadioButton";
        this.keepRadioButton.Size = new System.Drawing.Size(84, 34);
        this.keepRadioButton.TabIndex = 0;
        this.keepRadioButton.Text = "Сохранить";
        this.keepRadioButton.UseVisualStyleBackColor = true;
        this.keepRadioButton.CheckedChanged += new System.EventHandler(this.sourceFilesRadioButton_CheckedChanged);
        // 
        // renameRadioButton
        // 
        this.renameRadioButton.AutoSize = true;
        this.renameRadioButton.Checked = true;
        this.renameRadioButton.Dock = System.Windows.Forms.DockStyle.Left;
        this.renameRadioButton.Location = new System.Drawing.Point(4, 3);
        this.renameRadioButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.renameRadioButton.Name = "renameRadioButton";
        this.renameRadioButton.Size = new System.Drawing.Size(143, 34);
        this.renameRadioButton.TabIndex = 1;
        this.renameRadioButton.TabStop = true;
        this.renameRadioButton.Text = "Переименовать в bak";
        this.renameRadioButton.UseVisualStyleBackColor = true;
        this.renameRadioButton.CheckedChanged += new System.EventHandler(this.sourceFilesRadioButton_CheckedChanged);
        // 
        // removeRadioButton
        // 
        this.removeRadioButton.AutoSize = true;
        this.removeRadioButton.Dock = System.Windows.Forms.DockStyle.Left;
        this.removeRadioButton.Location = new System.Drawing.Point(244, 3);
        this.removeRadioButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.removeRadioButton.Name = "removeRadioButton";
        this.removeRadioButton.Size = new System.Drawing.Size(69, 34);
        this.removeRadioButton.TabIndex = 2;
        this.removeRadioButton.Text = "Удалить";
        this.removeRadioButton.UseVisualStyleBackColor = true;
        this.removeRadioButton.CheckedChanged += new System.EventHandler(this.sourceFilesRadioButton_CheckedChanged);
        // 
        // sqrGroupBox
        // 
        this.sqrGroupBox.Controls.Add(this.sqrPathButton);
        this.sqrGroupBox.Controls.Add(this.sqrPathTextBox);
        this.sqrGroupBox.Location = new System.Drawing.Point(14, 212);
        this.sqrGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.sqrGroupBox.Name = "sqrGroupBox";
        this.sqrGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.sqrGroupBox.Size = new System.Drawing.Size(648, 92);
        this.sqrGroupBox.TabIndex = 2;
        this.sqrGroupBox.TabStop = false;
        this.sqrGroupBox.Text = "Квадрат";
        // 
        // sqrPathButton
        // 
        this.sqrPathButton.Enabled = false;
        this.sqrPathButton.Location = new System.Drawing.Point(553, 44);
        this.sqrPathButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.sqrPathButton.Name = "sqrPathButton";
        this.sqrPathButton.Size = new System.Drawing.Size(88, 27);
        this.sqrPathButton.TabIndex = 1;
        this.sqrPathButton.Text = "Browse...";
        this.sqrPathButton.UseVisualStyleBackColor = true;
        this.sqrPathButton.Click += new System.EventHandler(this.pathButton_Click);
        // 
        // sqrPathTextBox
        // 
        this.sqrPathTextBox.Enabled = false;
        this.sqrPathTextBox.Location = new System.Drawing.Point(8, 46);
        this.sqrPathTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.sqrPathTextBox.Name = "sqrPathTextBox";
        this.sqrPathTextBox.ReadOnly = true;
        this.sqrPathTextBox.Size = new System.Drawing.Size(537, 23);
        this.sqrPathTextBox.TabIndex = 0;
        this.sqrPathTextBox.Text = "<not set>";
        // 
        // hrzGroupBox
        // 
        this.hrzGroupBox.Controls.Add(this.hrzPathButton);
        this.hrzGroupBox.Controls.Add(this.hrzPathTextBox);
        this.hrzGroupBox.Location = new System.Drawing.Point(14, 113);
        this.hrzGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.hrzGroupBox.Name = "hrzGroupBox";
        this.hrzGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.hrzGroupBox.Size = new System.Drawing.Size(648, 92);
        this.hrzGroupBox.TabIndex = 1;
        this.hrzGroupBox.TabStop = false;
        this.hrzGroupBox.Text = "Горизонталь";
        // 
        // hrzPathButton
        // 
        this.hrzPathButton.Enabled = false;
        this.hrzPathButton.Location = new System.Drawing.Point(553, 44);
        this.hrzPathButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.hrzPathButton.Name = "hrzPathButton";
        this.hrzPathButton.Size = new System.Drawing.Size(88, 27);
        this.hrzPathButton.TabIndex = 1;
        this.hrzPathButton.Text = "Browse...";
        this.hrzPathButton.UseVisualStyleBackColor = true;
        this.hrzPathButton.Click += new System.EventHandler(this.pathButton_Click);
        // 
        // hrzPathTextBox
        // 
        this.hrzPathTextBox.Enabled = false;
        this.hrzPathTextBox.Location = new System.Drawing.Point(8, 46);
        this.hrzPathTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.hrzPathTextBox.Name = "hrzPathTextBox";
        this.hrzPathTextBox.ReadOnly = true;
        this.hrzPathTextBox.Size = new System.Drawing.Size(537, 23);
        this.hrzPathTextBox.TabIndex = 0;
        this.hrzPathTextBox.Text = "<not set>";
        // 
        // vrtGroupBox
        // 
        this.vrtGroupBox.Controls.Add(this.vrtPathButton);
        this.vrtGroupBox.Controls.Add(this.vrtPathTextBox);
        this.vrtGroupBox.Location = new System.Drawing.Point(14, 14);
        this.vrtGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.vrtGroupBox.Name = "vrtGroupBox";
        this.vrtGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.vrtGroupBox.Size = new System.Drawing.Size(648, 92);
        this.vrtGroupBox.TabIndex = 0;
        this.vrtGroupBox.TabStop = false;
        this.vrtGroupBox.Text = "Вертикаль";
        // 
        // vrtPathButton
        // 
        this.vrtPathButton.Enabled = false;
        this.vrtPathButton.Location = new System.Drawing.Point(553, 44);
        this.vrtPathButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.vrtPathButton.Name = "vrtPathButton";
        this.vrtPathButton.Size = new System.Drawing.Size(88, 27);
        this.vrtPathButton.TabIndex = 1;
        this.vrtPathButton.Text = "Browse...";
        this.vrtPathButton.UseVisualStyleBackColor = true;
        this.vrtPathButton.Click += new System.EventHandler(this.pathButton_Click);
        // 
        // vrtPathTextBox
        // 
        this.vrtPathTextBox.Enabled = false;
        this.vrtPathTextBox.Location = new System.Drawing.Point(8, 46);
        this.vrtPathTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.vrtPathTextBox.Name = "vrtPathTextBox";
        this.vrtPathTextBox.ReadOnly = true;
        this.vrtPathTextBox.Size = new System.Drawing.Size(537, 23);
        this.vrtPathTextBox.TabIndex = 0;
        this.vrtPathTextBox.Text = "<not set>";
        // 
        // strGroupBox
        // 
        this.strGroupBox.Controls.Add(this.strPathButton);
        this.strGroupBox.Controls.Add(this.strPathTextBox);
        this.strGroupBox.Location = new System.Drawing.Point(14, 310);
        this.strGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.strGroupBox.Name = "strGroupBox";
        this.strGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.strGroupBox.Size = new System.Drawing.Size(648, 92);
        this.strGroupBox.TabIndex = 2;
        this.strGroupBox.TabStop = false;
        this.strGroupBox.Text = "Квадрат";
        // 
        // strPathButton
        // 
        this.strPathButton.Enabled = false;
        this.strPathButton.Location = new System.Drawing.Point(553, 44);
        this.strPathButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.strPathButton.Name = "strPathButton";
        this.strPathButton.Size = new System.Drawing.Size(88, 27);
        this.strPathButton.TabIndex = 1;
        this.strPathButton.Text = "Browse...";
        this.strPathButton.UseVisualStyleBackColor = true;
        this.strPathButton.Click += new System.EventHandler(this.pathButton_Click);
        // 
        // strPathTextBox
        // 
        this.strPathTextBox.Enabled = false;
        this.strPathTextBox.Location = new System.Drawing.Point(8, 46);
        this.strPathTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.strPathTextBox.Name = "strPathTextBox";
        this.strPathTextBox.ReadOnly = true;
        this.strPathTextBox.Size = new System.Drawing.Size(537, 23);
        this.strPathTextBox.TabIndex = 0;
        this.strPathTextBox.Text = "<not set>";
        // 
        // SplitDocumentsForm
        // 
        this.AcceptButton = this.buttonOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(676, 543);
        this.Controls.Add(this.originalDocsGroupBox);
        this.Controls.Add(this.buttonOk);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.strGroupBox);
        this.Controls.Add(this.sqrGroupBox);
        this.Controls.Add(this.hrzGroupBox);
        this.Controls.Add(this.vrtGroupBox);
        this.GoogleAnalyticsScreenName = "SplitDocuments";
        this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.Name = "SplitDocumentsForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Split Template";
        this.Load += new System.EventHandler(this.SplitDocumentsForm_Load);
        this.originalDocsGroupBox.ResumeLayout(false);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.sqrGroupBox.ResumeLayout(false);
        this.sqrGroupBox.PerformLayout();
        this.hrzGroupBox.ResumeLayout(false);
        this.hrzGroupBox.PerformLayout();
        this.vrtGroupBox.ResumeLayout(false);
        this.vrtGroupBox.PerformLayout();
        this.strGroupBox.ResumeLayout(false);
        this.strGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Button vrtPathButton;
    private System.Windows.Forms.TextBox vrtPathTextBox;
    private System.Windows.Forms.Button hrzPathButton;
    private System.Windows.Forms.TextBox hrzPathTextBox;
    private System.Windows.Forms.Button sqrPathButton;
    private System.Windows.Forms.TextBox sqrPathTextBox;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.SaveFileDialog filePathDialog;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.RadioButton keepRadioButton;
    private System.Windows.Forms.RadioButton renameRadioButton;
    private System.Windows.Forms.RadioButton removeRadioButton;
    private System.Windows.Forms.GroupBox vrtGroupBox;
    private System.Windows.Forms.GroupBox hrzGroupBox;
    private System.Windows.Forms.GroupBox sqrGroupBox;
    private System.Windows.Forms.GroupBox originalDocsGroupBox;
    private System.Windows.Forms.GroupBox strGroupBox;
    private System.Windows.Forms.Button strPathButton;
    private System.Windows.Forms.TextBox strPathTextBox;
}
