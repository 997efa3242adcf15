using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    partial class EmotionValuesUiEditorForm
    {
        private IContainer components = null;

        private Button btnLoad;
        private Button btnSave;
        private Panel panelButtons;
        private Button btnOk;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolTip toolTip;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnLoad = new Button();
            btnSave = new Button();
            panelButtons = new Panel();
            btnOk = new Button();
            btnCancel = new Button();
            openFileDialog1 = new OpenFileDialog();
            saveFileDialog1 = new SaveFileDialog();
            toolTip = new ToolTip(components);
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // btnLoad
            // 
            btnLoad.AutoSize = true;
            btnLoad.Dock = DockStyle.Left;
            btnLoad.Location = new System.Drawing.Point(0, 0);
            btnLoad.Name = "btnLoad";
            btnLoad.Size = new System.Drawing.Size(86, 27);
            btnLoad.TabIndex = 0;
            btnLoad.Text = @"Load XML";
            btnLoad.UseVisualStyleBackColor = true;
            btnLoad.Click += btnLoadXml_Click;
            // 
            // btnSave
            // 
            btnSave.AutoSize = true;
            btnSave.Dock = DockStyle.Left;
            btnSave.Location = new System.Drawing.Point(86, 0);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(102, 27);
            btnSave.TabIndex = 1;
            btnSave.Text = @"Save as XML";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSaveXml_Click;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnOk);
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Controls.Add(btnSave);
            panelButtons.Controls.Add(btnLoad);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new System.Drawing.Point(0, 3);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new System.Drawing.Size(451, 27);
            panelButtons.TabIndex = 2;
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Dock = DockStyle.Right;
            btnOk.Location = new System.Drawing.Point(301, 0);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 27);
            btnOk.TabIndex = 2;
            btnOk.Text = @"Ok";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Right;
            btnCancel.Location = new System.Drawing.Point(376, 0);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 27);
            btnCancel.TabIndex = 3;
            btnCancel.Text = @"Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            openFileDialog1.DefaultExt = "*.txt";
            openFileDialog1.FileName = "openFileDialog1";
            openFileDialog1.Filter = "Filter settings|*.txt";
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.DefaultExt = "*.txt";
            saveFileDialog1.Filter = "Emotions settings|*.txt";
            // 
            // EmotionValuesUiEditorForm
            // 
            AcceptButton = btnOk;
            AllowDrop = true;
            GoogleAnalyticsScreenName = "EmotionsEditor";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(451, 30);
            Controls.Add(panelButtons);
            MinimumSize = new System.Drawing.Size(400, 50);
            Name = "EmotionValuesUiEditorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = @"EmotionValuesUiEditorFormTitle";
            Shown += EmotionValuesUiEditorForm_Shown;
            DragDrop += EmotionValuesUiEditorForm_DragDrop;
            DragEnter += EmotionValuesUiEditorForm_DragEnter;
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
        }
    }
}
