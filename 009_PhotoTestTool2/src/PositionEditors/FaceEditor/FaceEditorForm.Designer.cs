namespace PhotoTestTool2.PositionEditors.FaceEditor
{
    partial class FaceEditorForm
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (FaceEditorForm));
            this.panelOkCancel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.autoPreviewCheckBox = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.spriteSettings = new ControlLibrary.Sprite.SpriteFaceControl();
            this.refinedSpriteSettings = new ControlLibrary.Sprite.SpriteRefinedFaceControl();
            this.panel12 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.imageView1 = new ControlLibrary.CustomImageView();
            this.imageView2 = new ControlLibrary.CustomImageView();
            this.imageView3 = new ControlLibrary.CustomImageView();
            this.imageView4 = new ControlLibrary.CustomImageView();
            this.imageView5 = new ControlLibrary.CustomImageView();
            this.imageView6 = new ControlLibrary.CustomImageView();
            this.panel7 = new System.Windows.Forms.Panel();
            this.processingProgressBar = new System.Windows.Forms.ProgressBar();
            this.cancelProgressButton = new System.Windows.Forms.Button();
            this.previewButton = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.CopyParamsDropDownButton = new System.Windows.Forms.ToolStripMenuItem();
            this.positionModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPositionModeFace = new PhotoTestTool2.CustomUI.ToolStripRadioButtonMenuItem();
            this.mnuPositionModeRefinedFace = new PhotoTestTool2.CustomUI.ToolStripRadioButtonMenuItem();
            this.moreLayersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelOkCancel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel12.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOkCancel
            // 
            this.panelOkCancel.Controls.Add(this.okButton);
            this.panelOkCancel.Controls.Add(this.cancelButton);
            this.panelOkCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOkCancel.Location = new System.Drawing.Point(0, 539);
            this.panelOkCancel.Name = "panelOkCancel";
            this.panelOkCancel.Size = new System.Drawing.Size(1010, 27);
            this.panelOkCancel.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.okButton.AutoSize = true;
            this.okButton.Location = new System.Drawing.Point(860, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 27);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.cancelButton.AutoSize = true;
            this.cancelButton.Location = new System.Drawing.Point(935, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 27);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // autoPreviewCheckBox
            // 
            this.autoPreviewCheckBox.AutoSize = true;
            this.autoPreviewCheckBox.Checked = true;
            this.autoPreviewCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoPreviewCheckBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.autoPreviewCheckBox.Location = new System.Drawing.Point(390, 0);
            this.autoPreviewCheckBox.Name = "autoPreviewCheckBox";
            this.autoPreviewCheckBox.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.autoPreviewCheckBox.Size = new System.Drawing.Size(116, 24);
            this.autoPreviewCheckBox.TabIndex = 2;
            this.autoPreviewCheckBox.Text = "автообработка";
            this.autoPreviewCheckBox.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.spriteSettings);
            this.splitContainer1.Panel1.Controls.Add(this.refinedSpriteSettings);
            this.splitContainer1.Panel1MinSize = 450;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel12);
            this.splitContainer1.Panel2.Controls.Add(this.panel7);
            this.splitContainer1.Size = new System.Drawing.Size(1010, 515);
            this.splitContainer1.SplitterDistance = 500;
            this.splitContainer1.TabIndex = 0;
            // 
            // spriteSettings
            // 
            this.spriteSettings.DefaultPosition = null;
            this.spriteSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spriteSettings.Location = new System.Drawing.Point(0, 0);
            this.spriteSettings.Name = "spriteSettings";
            this.spriteSettings.PositionValidator = null;
            this.spriteSettings.PredefinedPositions = null;
            this.spriteSettings.Size = new System.Drawing.Size(500, 515);
            this.spriteSettings.TabIndex = 0;
            // 
            // refinedSpriteSettings
            // 
            this.refinedSpriteSettings.DefaultPosition = null;
            this.refinedSpriteSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refinedSpriteSettings.Location = new System.Drawing.Point(0, 0);
            this.refinedSpriteSettings.Name = "refinedSpriteSettings";
            this.refinedSpriteSettings.PositionValidator = null;
            this.refinedSpriteSettings.PredefinedPositions = null;
            this.refinedSpriteSettings.Size = new System.Drawing.Size(500, 515);
            this.refinedSpriteSettings.TabIndex = 0;
            this.refinedSpriteSettings.Visible = false;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.tableLayoutPanel1);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Location = new System.Drawing.Point(0, 24);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(506, 491);
            this.panel12.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.imageView1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.imageView2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.imageView3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.imageView4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.imageView5, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.imageView6, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(506, 491);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Resize += new System.EventHandler(this.tableLayoutPanel1_Resize);
            // 
            // imageView1
            // 
            this.imageView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageView1.FitButtonText = "Вписать";
            this.imageView1.FixZoomMode = false;
            this.imageView1.Location = new System.Drawing.Point(3, 3);
            this.imageView1.Name = "imageView1";
            this.imageView1.PhoneButtonText = "Телефон";
            this.imageView1.PhoneButtonTooltipText = "Размер как на экране телефона";
            this.imageView1.ShowPhoneButton = false;
            this.imageView1.TabIndex = 0;
            // 
            // imageView2
            // 
            this.imageView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageView2.FitButtonText = "Вписать";
            this.imageView2.FixZoomMode = false;
            this.imageView2.Location = new System.Drawing.Point(171, 3);
            this.imageView2.Name = "imageView2";
            this.imageView2.PhoneButtonText = "Телефон";
            this.imageView2.PhoneButtonTooltipText = "Размер как на экране телефона";
            this.imageView2.ShowPhoneButton = false;
            this.imageView2.TabIndex = 5;
            // 
            // imageView3
            // 
            this.imageView3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageView3.FitButtonText = "Вписать";
            this.imageView3.FixZoomMode = false;
            this.imageView3.Location = new System.Drawing.Point(339, 3);
            this.imageView3.Name = "imageView3";
            this.imageView3.PhoneButtonText = "Телефон";
            this.imageView3.PhoneButtonTooltipText = "Размер как на экране телефона";
            this.imageView3.ShowPhoneButton = false;
            this.imageView3.TabIndex = 7;
            // 
            // imageView4
            // 
            this.imageView4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageView4.FitButtonText = "Вписать";
            this.imageView4.FixZoomMode = false;
            this.imageView4.Location = new System.Drawing.Point(3, 238);
            this.imageView4.Name = "imageView4";
            this.imageView4.PhoneButtonText = "Телефон";
            this.imageView4.PhoneButtonTooltipText = "Размер как на экране телефона";
            this.imageView4.ShowPhoneButton = false;
            this.imageView4.TabIndex = 8;
            // 
            // imageView5
            // 
            this.imageView5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageView5.FitButtonText = "Вписать";
            this.imageView5.FixZoomMode = false;
            this.imageView5.Location = new System.Drawing.Point(171, 238);
            this.imageView5.Name = "imageView5";
            this.imageView5.PhoneButtonText = "Телефон";
            this.imageView5.PhoneButtonTooltipText = "Размер как на экране телефона";
            this.imageView5.ShowPhoneButton = false;
            this.imageView5.TabIndex = 8;
            // 
            // imageView6
            // 
            this.imageView6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageView6.FitButtonText = "Вписать";
            this.imageView6.FixZoomMode = false;
            this.imageView6.Location = new System.Drawing.Point(339, 238);
            this.imageView6.Name = "imageView6";
            this.imageView6.PhoneButtonText = "Телефон";
            this.imageView6.PhoneButtonTooltipText = "Размер как на экране телефона";
            this.imageView6.ShowPhoneButton = false;
            this.imageView6.TabIndex = 9;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.processingProgressBar);
            this.panel7.Controls.Add(this.cancelProgressButton);
            this.panel7.Controls.Add(this.previewButton);
            this.panel7.Controls.Add(this.autoPreviewCheckBox);
            this.panel7.Controls.Add(this.label8);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(506, 24);
            this.panel7.TabIndex = 1;
            // 
            // processingProgressBar
            // 
            this.processingProgressBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.processingProgressBar.Location = new System.Drawing.Point(124, 0);
            this.processingProgressBar.Maximum = 150;
            this.processingProgressBar.Name = "processingProgressBar";
            this.processingProgressBar.Size = new System.Drawing.Size(126, 24);
            this.processingProgressBar.Step = 25;
            this.processingProgressBar.TabIndex = 1;
            this.processingProgressBar.Visible = false;
            // 
            // cancelProgressButton
            // 
            this.cancelProgressButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.cancelProgressButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelProgressButton.Location = new System.Drawing.Point(250, 0);
            this.cancelProgressButton.Name = "cancelProgressButton";
            this.cancelProgressButton.Size = new System.Drawing.Size(61, 24);
            this.cancelProgressButton.AutoSize = true;
            this.cancelProgressButton.TabIndex = 0;
            this.cancelProgressButton.Text = "Cancel";
            this.cancelProgressButton.UseVisualStyleBackColor = true;
            this.cancelProgressButton.Visible = false;
            this.cancelProgressButton.Click += new System.EventHandler(this.cancelProgressButton_Click);
            // 
            // previewButton
            // 
            this.previewButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.previewButton.AutoSize = true;
            this.previewButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.previewButton.Location = new System.Drawing.Point(311, 0);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new System.Drawing.Size(79, 24);
            this.previewButton.TabIndex = 1;
            this.previewButton.Text = "Обработать";
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Visible = false;
            this.previewButton.Click += new System.EventHandler(this.previewButton_Click);
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Left;
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(125, 24);
            this.label8.TabIndex = 0;
            this.label8.Text = "Просмотр результата:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 100);
            this.panel2.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyParamsDropDownButton,
            this.positionModeToolStripMenuItem,
            this.moreLayersToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(1010, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // CopyParamsDropDownButton
            // 
            this.CopyParamsDropDownButton.Name = "CopyParamsDropDownButton";
            this.CopyParamsDropDownButton.Size = new System.Drawing.Size(108, 20);
            this.CopyParamsDropDownButton.Text = "Копировать из...";
            // 
            // positionModeToolStripMenuItem
            // 
            this.positionModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPositionModeFace,
            this.mnuPositionModeRefinedFace});
            this.positionModeToolStripMenuItem.Name = "positionModeToolStripMenuItem";
            this.positionModeToolStripMenuItem.Size = new System.Drawing.Size(285, 38);
            this.positionModeToolStripMenuItem.Text = "Позиционировать по...";
            // 
            // mnuPositionModeFace
            // 
            this.mnuPositionModeFace.Checked = true;
            this.mnuPositionModeFace.CheckOnClick = true;
            this.mnuPositionModeFace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuPositionModeFace.Name = "mnuPositionModeFace";
            this.mnuPositionModeFace.Size = new System.Drawing.Size(434, 44);
            this.mnuPositionModeFace.Text = "Точкам лица";
            this.mnuPositionModeFace.CheckedChanged += new System.EventHandler(this.MnuPositionMode_CheckedChanged);
            // 
            // mnuPositionModeRefinedFace
            // 
            this.mnuPositionModeRefinedFace.CheckOnClick = true;
            this.mnuPositionModeRefinedFace.Name = "mnuPositionModeRefinedFace";
            this.mnuPositionModeRefinedFace.Size = new System.Drawing.Size(434, 44);
            this.mnuPositionModeRefinedFace.Text = "Уточненным точкам лица";
            this.mnuPositionModeRefinedFace.CheckedChanged += new System.EventHandler(this.MnuPositionMode_CheckedChanged);
            // 
            // moreLayersToolStripMenuItem
            // 
            this.moreLayersToolStripMenuItem.Name = "moreLayersToolStripMenuItem";
            this.moreLayersToolStripMenuItem.Size = new System.Drawing.Size(104, 20);
            this.moreLayersToolStripMenuItem.Text = "Показать ещё...";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowHelpToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.helpToolStripMenuItem.Text = "Справка";
            // 
            // ShowHelpToolStripMenuItem
            // 
            this.ShowHelpToolStripMenuItem.Name = "ShowHelpToolStripMenuItem";
            this.ShowHelpToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.ShowHelpToolStripMenuItem.Text = "Открыть справку (сайт)";
            this.ShowHelpToolStripMenuItem.Click += new System.EventHandler(this.ShowHelpToolStripMenuItem_Click);
            // 
            // FaceEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1010, 566);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panelOkCancel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.GoogleAnalyticsScreenName = "StickerEditor";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FaceEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Редактор стикера";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SpriteEditorForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SpriteEditorForm_FormClosed);
            this.Load += new System.EventHandler(this.StickerEditorForm_Load);
            this.panelOkCancel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion
        
        private System.Windows.Forms.Panel panelOkCancel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button previewButton;
        private System.Windows.Forms.ProgressBar processingProgressBar;
        private System.Windows.Forms.Button cancelProgressButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox autoPreviewCheckBox;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label label8;
        private ControlLibrary.CustomImageView imageView1;
        private ControlLibrary.CustomImageView imageView2;
        private ControlLibrary.CustomImageView imageView4;
        private ControlLibrary.CustomImageView imageView3;
        private ControlLibrary.CustomImageView imageView5;
        private ControlLibrary.CustomImageView imageView6;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem CopyParamsDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowHelpToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.FlowLayoutPanel panel2;
        private ControlLibrary.Sprite.SpriteFaceControl spriteSettings;
        private ControlLibrary.Sprite.SpriteRefinedFaceControl refinedSpriteSettings;
        private System.Windows.Forms.ToolStripMenuItem moreLayersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem positionModeToolStripMenuItem;
        private PhotoTestTool2.CustomUI.ToolStripRadioButtonMenuItem mnuPositionModeFace;
        private PhotoTestTool2.CustomUI.ToolStripRadioButtonMenuItem mnuPositionModeRefinedFace;
    }
}
