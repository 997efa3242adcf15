using System.ComponentModel;
using System.Windows.Forms;
using static PhotoTestTool2.Project.Xml.Document;

namespace PhotoTestTool2.CustomUI
{
    partial class RestoreDocumentsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RestoreDocumentsForm));
            ContinueWithPsd = new Button();
            buttonCancel = new Button();
            ContinueWithoutPsd = new Button();
            DocumentNotFoundLabel = new LinkLabel();
            RestoreDocumentSquare = new RestoreDocumentUserControl();
            RestoreDocumentHorizontal = new RestoreDocumentUserControl();
            RestoreDocumentVertical = new RestoreDocumentUserControl();
            RestoreDocumentUniversal = new RestoreDocumentUserControl();
            RestoreDocumentStories = new RestoreDocumentUserControl();
            SuspendLayout();
            // 
            // ContinueWithPsd
            // 
            ContinueWithPsd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ContinueWithPsd.AutoSize = true;
            ContinueWithPsd.Enabled = false;
            ContinueWithPsd.Location = new System.Drawing.Point(523, 499);
            ContinueWithPsd.Margin = new Padding(4, 3, 4, 3);
            ContinueWithPsd.Name = "ContinueWithPsd";
            ContinueWithPsd.Size = new System.Drawing.Size(209, 27);
            ContinueWithPsd.TabIndex = 13;
            ContinueWithPsd.Text = "Продолжить с выбранным psd";
            ContinueWithPsd.UseVisualStyleBackColor = true;
            ContinueWithPsd.Click += buttonOk_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.AutoSize = true;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(738, 499);
            buttonCancel.Margin = new Padding(4, 3, 4, 3);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(88, 27);
            buttonCancel.TabIndex = 14;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // ContinueWithoutPsd
            // 
            ContinueWithoutPsd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ContinueWithoutPsd.AutoSize = true;
            ContinueWithoutPsd.Location = new System.Drawing.Point(352, 499);
            ContinueWithoutPsd.Margin = new Padding(4, 3, 4, 3);
            ContinueWithoutPsd.Name = "ContinueWithoutPsd";
            ContinueWithoutPsd.Size = new System.Drawing.Size(163, 27);
            ContinueWithoutPsd.TabIndex = 12;
            ContinueWithoutPsd.Text = "Продолжить без psd";
            ContinueWithoutPsd.UseVisualStyleBackColor = true;
            ContinueWithoutPsd.Visible = false;
            ContinueWithoutPsd.Click += ContinueWithoutPsd_Click;
            // 
            // DocumentNotFoundLabel
            // 
            DocumentNotFoundLabel.AutoSize = true;
            DocumentNotFoundLabel.Dock = DockStyle.Top;
            DocumentNotFoundLabel.Location = new System.Drawing.Point(0, 0);
            DocumentNotFoundLabel.Margin = new Padding(12, 12, 0, 0);
            DocumentNotFoundLabel.MinimumSize = new System.Drawing.Size(71, 23);
            DocumentNotFoundLabel.Name = "DocumentNotFoundLabel";
            DocumentNotFoundLabel.Padding = new Padding(4, 3, 4, 3);
            DocumentNotFoundLabel.Size = new System.Drawing.Size(71, 23);
            DocumentNotFoundLabel.TabIndex = 4;
            DocumentNotFoundLabel.TabStop = true;
            DocumentNotFoundLabel.Text = "linkLabel1";
            // 
            // RestoreDocumentSquare
            // 
            RestoreDocumentSquare.AutoSize = true;
            RestoreDocumentSquare.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            RestoreDocumentSquare.Dock = DockStyle.Top;
            RestoreDocumentSquare.DocPath = null;
            RestoreDocumentSquare.DocType = TYPE.SQUARE;
            RestoreDocumentSquare.Location = new System.Drawing.Point(0, 305);
            RestoreDocumentSquare.Margin = new Padding(5, 3, 5, 3);
            RestoreDocumentSquare.MinimumSize = new System.Drawing.Size(233, 92);
            RestoreDocumentSquare.Name = "RestoreDocumentSquare";
            RestoreDocumentSquare.Padding = new Padding(4, 3, 4, 3);
            RestoreDocumentSquare.Size = new System.Drawing.Size(833, 92);
            RestoreDocumentSquare.TabIndex = 18;
            // 
            // RestoreDocumentHorizontal
            // 
            RestoreDocumentHorizontal.AutoSize = true;
            RestoreDocumentHorizontal.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            RestoreDocumentHorizontal.Dock = DockStyle.Top;
            RestoreDocumentHorizontal.DocPath = null;
            RestoreDocumentHorizontal.DocType = TYPE.HORIZONTAL;
            RestoreDocumentHorizontal.Location = new System.Drawing.Point(0, 213);
            RestoreDocumentHorizontal.Margin = new Padding(5, 3, 5, 3);
            RestoreDocumentHorizontal.MinimumSize = new System.Drawing.Size(233, 92);
            RestoreDocumentHorizontal.Name = "RestoreDocumentHorizontal";
            RestoreDocumentHorizontal.Padding = new Padding(4, 3, 4, 3);
            RestoreDocumentHorizontal.Size = new System.Drawing.Size(833, 92);
            RestoreDocumentHorizontal.TabIndex = 17;
            // 
            // RestoreDocumentVertical
            // 
            RestoreDocumentVertical.AutoSize = true;
            RestoreDocumentVertical.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            RestoreDocumentVertical.Dock = DockStyle.Top;
            RestoreDocumentVertical.DocPath = null;
            RestoreDocumentVertical.DocType = TYPE.VERTICAL;
            RestoreDocumentVertical.Location = new System.Drawing.Point(0, 121);
            RestoreDocumentVertical.Margin = new Padding(6);
            RestoreDocumentVertical.MinimumSize = new System.Drawing.Size(233, 92);
            RestoreDocumentVertical.Name = "RestoreDocumentVertical";
            RestoreDocumentVertical.Padding = new Padding(4, 3, 4, 3);
            RestoreDocumentVertical.Size = new System.Drawing.Size(833, 92);
            RestoreDocumentVertical.TabIndex = 16;
            // 
            // RestoreDocumentUniversal
            // 
            RestoreDocumentUniversal.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            RestoreDocumentUniversal.Dock = DockStyle.Top;
            RestoreDocumentUniversal.DocPath = null;
            RestoreDocumentUniversal.DocType = TYPE.UNIVERSAL;
            RestoreDocumentUniversal.Location = new System.Drawing.Point(0, 23);
            RestoreDocumentUniversal.Margin = new Padding(5, 3, 5, 3);
            RestoreDocumentUniversal.MinimumSize = new System.Drawing.Size(233, 92);
            RestoreDocumentUniversal.Name = "RestoreDocumentUniversal";
            RestoreDocumentUniversal.Padding = new Padding(4, 3, 4, 3);
            RestoreDocumentUniversal.Size = new System.Drawing.Size(833, 98);
            RestoreDocumentUniversal.TabIndex = 15;
            // 
            // RestoreDocumentStories
            // 
            RestoreDocumentStories.AutoSize = true;
            RestoreDocumentStories.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            RestoreDocumentStories.Dock = DockStyle.Top;
            RestoreDocumentStories.DocPath = null;
            RestoreDocumentStories.DocType = TYPE.STORIES;
            RestoreDocumentStories.Location = new System.Drawing.Point(0, 397);
            RestoreDocumentStories.Margin = new Padding(5, 3, 5, 3);
            RestoreDocumentStories.MinimumSize = new System.Drawing.Size(233, 92);
            RestoreDocumentStories.Name = "RestoreDocumentStories";
            RestoreDocumentStories.Padding = new Padding(4, 3, 4, 3);
            RestoreDocumentStories.Size = new System.Drawing.Size(833, 92);
            RestoreDocumentStories.TabIndex = 19;
            // 
            // RestoreDocumentsForm
            // 
            AcceptButton = ContinueWithPsd;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(833, 533);
            Controls.Add(RestoreDocumentStories);
            Controls.Add(RestoreDocumentSquare);
            Controls.Add(RestoreDocumentHorizontal);
            Controls.Add(RestoreDocumentVertical);
            Controls.Add(RestoreDocumentUniversal);
            Controls.Add(DocumentNotFoundLabel);
            Controls.Add(ContinueWithoutPsd);
            Controls.Add(ContinueWithPsd);
            Controls.Add(buttonCancel);
            GoogleAnalyticsScreenName = "RestoreDocuments";
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4, 3, 4, 3);
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(5831, 2302);
            MinimizeBox = false;
            Name = "RestoreDocumentsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Restore Documents";
            Load += RestoreDocumentsForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Button buttonCancel;
        private Button ContinueWithPsd;
        private Button ContinueWithoutPsd;
        private LinkLabel DocumentNotFoundLabel;
        private RestoreDocumentUserControl RestoreDocumentSquare;
        private RestoreDocumentUserControl RestoreDocumentHorizontal;
        private RestoreDocumentUserControl RestoreDocumentVertical;
        private RestoreDocumentUserControl RestoreDocumentUniversal;
        private RestoreDocumentUserControl RestoreDocumentStories;
    }
}
