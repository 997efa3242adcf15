namespace PhotoTestTool2;

partial class DynamicMaskDetectionUIEditorForm
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        System.Windows.Forms.FlowLayoutPanel flowPanelButtons;
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicMaskDetectionUIEditorForm));
        btnOk = new System.Windows.Forms.Button();
        btnCancel = new System.Windows.Forms.Button();
        tabControl = new System.Windows.Forms.TabControl();
        tabPageHelp = new System.Windows.Forms.TabPage();
        linkLabelAnnotation = new System.Windows.Forms.LinkLabel();
        imageList1 = new System.Windows.Forms.ImageList(components);
        toolTip1 = new System.Windows.Forms.ToolTip(components);
        tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
        flowPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
        tableLayoutMain.SuspendLayout();
        flowPanelButtons.SuspendLayout();
        tabControl.SuspendLayout();
        tabPageHelp.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutMain
        // 
        tableLayoutMain.ColumnCount = 2;
        tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        tableLayoutMain.Controls.Add(flowPanelButtons, 0, 1);
        tableLayoutMain.Controls.Add(tabControl, 0, 0);
        tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
        tableLayoutMain.Location = new System.Drawing.Point(0, 0);
        tableLayoutMain.Name = "tableLayoutMain";
        tableLayoutMain.RowCount = 2;
        tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        tableLayoutMain.Size = new System.Drawing.Size(471, 433);
        tableLayoutMain.TabIndex = 0;
        // 
        // flowPanelButtons
        // 
        flowPanelButtons.AutoSize = true;
        flowPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        tableLayoutMain.SetColumnSpan(flowPanelButtons, 2);
        flowPanelButtons.Controls.Add(btnOk);
        flowPanelButtons.Controls.Add(btnCancel);
        flowPanelButtons.Dock = System.Windows.Forms.DockStyle.Right;
        flowPanelButtons.Location = new System.Drawing.Point(306, 401);
        flowPanelButtons.Name = "flowPanelButtons";
        flowPanelButtons.Size = new System.Drawing.Size(162, 29);
        flowPanelButtons.TabIndex = 4;
        // 
        // btnOk
        // 
        btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        btnOk.Location = new System.Drawing.Point(3, 3);
        btnOk.Name = "btnOk";
        btnOk.Size = new System.Drawing.Size(75, 23);
        btnOk.TabIndex = 0;
        btnOk.Text = "&Ok";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += new System.EventHandler(btnOk_Click);
        // 
        // btnCancel
        // 
        btnCancel.Location = new System.Drawing.Point(84, 3);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(75, 23);
        btnCancel.TabIndex = 1;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += new System.EventHandler(btnCancel_Click);
        // 
        // tabControl
        // 
        tableLayoutMain.SetColumnSpan(tabControl, 2);
        tabControl.Controls.Add(tabPageHelp);
        tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        tabControl.ImageList = imageList1;
        tabControl.Location = new System.Drawing.Point(3, 3);
        tabControl.Multiline = true;
        tabControl.Name = "tabControl";
        tabControl.SelectedIndex = 0;
        tabControl.ShowToolTips = true;
        tabControl.Size = new System.Drawing.Size(465, 392);
        tabControl.TabIndex = 6;
        // 
        // tabPageHelp
        // 
        tabPageHelp.Controls.Add(linkLabelAnnotation);
        tabPageHelp.Location = new System.Drawing.Point(4, 23);
        tabPageHelp.Name = "tabPageHelp";
        tabPageHelp.Size = new System.Drawing.Size(457, 365);
        tabPageHelp.TabIndex = 0;
        tabPageHelp.Text = "tabHelp";
        tabPageHelp.UseVisualStyleBackColor = true;
        // 
        // linkLabelAnnotation
        // 
        linkLabelAnnotation.Dock = System.Windows.Forms.DockStyle.Fill;
        linkLabelAnnotation.Location = new System.Drawing.Point(0, 0);
        linkLabelAnnotation.MinimumSize = new System.Drawing.Size(100, 0);
        linkLabelAnnotation.Name = "linkLabelAnnotation";
        linkLabelAnnotation.Size = new System.Drawing.Size(457, 365);
        linkLabelAnnotation.TabIndex = 5;
        linkLabelAnnotation.TabStop = true;
        linkLabelAnnotation.Text = "linkLabelAnnotation";
        linkLabelAnnotation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabelAnnotation_LinkClicked);
        // 
        // imageList1
        // 
        imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
        imageList1.TransparentColor = System.Drawing.Color.Transparent;
        imageList1.Images.SetKeyName(0, "greenDotIcon.png");
        // 
        // DynamicMaskDetectionUIEditorForm
        // 
        AcceptButton = btnOk;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new System.Drawing.Size(471, 433);
        Controls.Add(tableLayoutMain);
        GoogleAnalyticsScreenName = "DynamicMaskDetectionEditor";
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DynamicMaskDetectionUIEditorForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Параметры генерации динамической маски";
        FormClosed += new System.Windows.Forms.FormClosedEventHandler(DynamicMaskDetectionUIEditorForm_FormClosed);
        Load += new System.EventHandler(DynamicMaskDetectionUIEditorForm_Load);
        tableLayoutMain.ResumeLayout(false);
        tableLayoutMain.PerformLayout();
        flowPanelButtons.ResumeLayout(false);
        tabControl.ResumeLayout(false);
        tabPageHelp.ResumeLayout(false);
        ResumeLayout(false);
    }

    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.LinkLabel linkLabelAnnotation;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.TabPage tabPageHelp;
}
