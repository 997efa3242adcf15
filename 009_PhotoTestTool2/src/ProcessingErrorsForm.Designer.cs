namespace PhotoTestTool2;

partial class ProcessingErrorsForm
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
        txtErrors = new TextBox();
        SuspendLayout();
        // 
        // txtErrors
        // 
        txtErrors.Dock = DockStyle.Fill;
        txtErrors.Location = new Point(0, 0);
        txtErrors.Multiline = true;
        txtErrors.Name = "txtErrors";
        txtErrors.ReadOnly = true;
        txtErrors.ScrollBars = ScrollBars.Both;
        txtErrors.Size = new Size(800, 450);
        txtErrors.TabIndex = 0;
        // 
        // ProcessingErrorsForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(800, 450);
        Controls.Add(txtErrors);
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ProcessingErrorsForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "ProcessingErrorsForm";
        FormClosing += ProcessingErrorsForm_FormClosing;
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private TextBox txtErrors;
}
