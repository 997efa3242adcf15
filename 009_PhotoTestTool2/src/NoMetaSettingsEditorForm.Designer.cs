namespace PhotoTestTool2;

partial class NoMetaSettingsEditorForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        btnOk = new Button();
        btnCancel = new Button();
        dataGridSettings = new DataGridView();
        MaskKindColumn = new DataGridViewTextBoxColumn();
        IgnoreMetaColumn = new DataGridViewCheckBoxColumn();
        btnSelectAll = new Button();
        btnDeselectAll = new Button();
        ((System.ComponentModel.ISupportInitialize)dataGridSettings).BeginInit();
        SuspendLayout();
        // 
        // btnOk
        // 
        btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnOk.Location = new Point(131, 348);
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(75, 23);
        btnOk.TabIndex = 0;
        btnOk.Text = "OK";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += btnOk_Click;
        // 
        // btnCancel
        // 
        btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(212, 348);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(75, 23);
        btnCancel.TabIndex = 0;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        // 
        // dataGridSettings
        // 
        dataGridSettings.AllowUserToAddRows = false;
        dataGridSettings.AllowUserToDeleteRows = false;
        dataGridSettings.AllowUserToOrderColumns = true;
        dataGridSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        dataGridSettings.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        dataGridSettings.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGridSettings.Columns.AddRange(new DataGridViewColumn[] { MaskKindColumn, IgnoreMetaColumn });
        dataGridSettings.Location = new Point(12, 41);
        dataGridSettings.Name = "dataGridSettings";
        dataGridSettings.RowHeadersVisible = false;
        dataGridSettings.Size = new Size(275, 301);
        dataGridSettings.TabIndex = 1;
        // 
        // MaskKindColumn
        // 
        MaskKindColumn.HeaderText = "Detector type";
        MaskKindColumn.Name = "MaskKindColumn";
        MaskKindColumn.ReadOnly = true;
        MaskKindColumn.Width = 96;
        // 
        // IgnoreMetaColumn
        // 
        IgnoreMetaColumn.HeaderText = "Ignore meta";
        IgnoreMetaColumn.Name = "IgnoreMetaColumn";
        IgnoreMetaColumn.Width = 69;
        // 
        // btnSelectAll
        // 
        btnSelectAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnSelectAll.Location = new Point(45, 12);
        btnSelectAll.Name = "btnSelectAll";
        btnSelectAll.Size = new Size(118, 23);
        btnSelectAll.TabIndex = 2;
        btnSelectAll.Text = "Ignore All";
        btnSelectAll.UseVisualStyleBackColor = true;
        btnSelectAll.Click += btnSelectAll_Click;
        // 
        // btnDeselectAll
        // 
        btnDeselectAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnDeselectAll.Location = new Point(169, 12);
        btnDeselectAll.Name = "btnDeselectAll";
        btnDeselectAll.Size = new Size(118, 23);
        btnDeselectAll.TabIndex = 2;
        btnDeselectAll.Text = "Do Not Ignore All";
        btnDeselectAll.UseVisualStyleBackColor = true;
        btnDeselectAll.Click += btnDeselectAll_Click;
        // 
        // NoMetaSettingsEditorForm
        // 
        AcceptButton = btnOk;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new Size(299, 383);
        Controls.Add(btnDeselectAll);
        Controls.Add(btnSelectAll);
        Controls.Add(dataGridSettings);
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        GoogleAnalyticsScreenName = "NoMetaEditor";
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "NoMetaSettingsEditorForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "NoMetaSettingsEditorForm";
        ((System.ComponentModel.ISupportInitialize)dataGridSettings).EndInit();
        ResumeLayout(false);
    }

    #endregion

    private Button btnOk;
    private Button btnCancel;
    private DataGridView dataGridSettings;
    private DataGridViewTextBoxColumn MaskKindColumn;
    private DataGridViewCheckBoxColumn IgnoreMetaColumn;
    private Button btnSelectAll;
    private Button btnDeselectAll;
}
