namespace PhotoTestTool2 {
    partial class SettingsForm {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel8;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel7;
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel9;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            zoomCheckBox = new System.Windows.Forms.CheckBox();
            checkBoxFixZoomMode = new System.Windows.Forms.CheckBox();
            favoritesPhotos = new System.Windows.Forms.GroupBox();
            resetBtn = new System.Windows.Forms.Button();
            favoritesBtn = new System.Windows.Forms.Button();
            favPhotosTxt = new System.Windows.Forms.TextBox();
            doNotShowGreetingsForm = new System.Windows.Forms.CheckBox();
            doNotShowDetectionWarning = new System.Windows.Forms.CheckBox();
            radioMaxWorkersCores = new System.Windows.Forms.RadioButton();
            radioMaxWorkersManual = new System.Windows.Forms.RadioButton();
            numericMaxWorkers = new System.Windows.Forms.NumericUpDown();
            rpTemplateUploadUpDown = new ControlLibrary.MinSecUpDown();
            rpTemplateUploadLabel = new System.Windows.Forms.Label();
            rpTestPhotoUploadUpDown = new ControlLibrary.MinSecUpDown();
            rpTestPhotoUploadLabel = new System.Windows.Forms.Label();
            rpProcessingUpDown = new ControlLibrary.MinSecUpDown();
            rpProcessingLabel = new System.Windows.Forms.Label();
            rdoDefaultProcessingServer = new System.Windows.Forms.RadioButton();
            rdoTestProcessingServer = new System.Windows.Forms.RadioButton();
            txtTestServerUrl = new System.Windows.Forms.TextBox();
            flowLayoutPanelGeneral = new System.Windows.Forms.FlowLayoutPanel();
            zoomGroupBox = new System.Windows.Forms.GroupBox();
            dialogsGroupBox = new System.Windows.Forms.GroupBox();
            flowLayoutPanelProcessing = new System.Windows.Forms.FlowLayoutPanel();
            processingModeGroupBox = new System.Windows.Forms.GroupBox();
            flowLayoutPanel10 = new System.Windows.Forms.FlowLayoutPanel();
            processingModeInfoLabel = new System.Windows.Forms.Label();
            rdoUseServerProcessingByDefault = new System.Windows.Forms.RadioButton();
            rdoUseLocalProcessingByDefault = new System.Windows.Forms.RadioButton();
            maxWorkersGroupBox = new System.Windows.Forms.GroupBox();
            rpGroupBox = new System.Windows.Forms.GroupBox();
            testServerGroupBox = new System.Windows.Forms.GroupBox();
            cancelButton = new System.Windows.Forms.Button();
            okButton = new System.Windows.Forms.Button();
            toolTip = new System.Windows.Forms.ToolTip(components);
            tabControl = new System.Windows.Forms.TabControl();
            tabPageGeneral = new System.Windows.Forms.TabPage();
            tabPageProcessing = new System.Windows.Forms.TabPage();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel8 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel9 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel2.SuspendLayout();
            favoritesPhotos.SuspendLayout();
            flowLayoutPanel8.SuspendLayout();
            flowLayoutPanel3.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericMaxWorkers).BeginInit();
            flowLayoutPanel4.SuspendLayout();
            flowLayoutPanel5.SuspendLayout();
            flowLayoutPanel6.SuspendLayout();
            flowLayoutPanel7.SuspendLayout();
            flowLayoutPanel9.SuspendLayout();
            flowLayoutPanelGeneral.SuspendLayout();
            zoomGroupBox.SuspendLayout();
            dialogsGroupBox.SuspendLayout();
            flowLayoutPanelProcessing.SuspendLayout();
            processingModeGroupBox.SuspendLayout();
            flowLayoutPanel10.SuspendLayout();
            maxWorkersGroupBox.SuspendLayout();
            rpGroupBox.SuspendLayout();
            testServerGroupBox.SuspendLayout();
            tabControl.SuspendLayout();
            tabPageGeneral.SuspendLayout();
            tabPageProcessing.SuspendLayout();
            SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel2.Controls.Add(zoomCheckBox);
            flowLayoutPanel2.Controls.Add(checkBoxFixZoomMode);
            flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel2.Location = new System.Drawing.Point(4, 19);
            flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new System.Drawing.Size(435, 50);
            flowLayoutPanel2.TabIndex = 2;
            // 
            // zoomCheckBox
            // 
            zoomCheckBox.AutoSize = true;
            zoomCheckBox.Location = new System.Drawing.Point(4, 3);
            zoomCheckBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            zoomCheckBox.Name = "zoomCheckBox";
            zoomCheckBox.Size = new System.Drawing.Size(196, 19);
            zoomCheckBox.TabIndex = 0;
            zoomCheckBox.Text = "Включить zoom-оптимизацию";
            zoomCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBoxFixZoomMode
            // 
            checkBoxFixZoomMode.AutoSize = true;
            checkBoxFixZoomMode.Location = new System.Drawing.Point(4, 28);
            checkBoxFixZoomMode.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            checkBoxFixZoomMode.Name = "checkBoxFixZoomMode";
            checkBoxFixZoomMode.Size = new System.Drawing.Size(207, 19);
            checkBoxFixZoomMode.TabIndex = 1;
            checkBoxFixZoomMode.Text = "Фиксировать режим увеличения";
            checkBoxFixZoomMode.UseVisualStyleBackColor = true;
            // 
            // favoritesPhotos
            // 
            favoritesPhotos.Controls.Add(resetBtn);
            favoritesPhotos.Controls.Add(favoritesBtn);
            favoritesPhotos.Controls.Add(favPhotosTxt);
            favoritesPhotos.Location = new System.Drawing.Point(3, 81);
            favoritesPhotos.Name = "favoritesPhotos";
            favoritesPhotos.Size = new System.Drawing.Size(429, 58);
            favoritesPhotos.TabIndex = 2;
            favoritesPhotos.TabStop = false;
            favoritesPhotos.Text = "Избранные фотографии:";
            // 
            // resetBtn
            // 
            resetBtn.Location = new System.Drawing.Point(362, 22);
            resetBtn.Name = "resetBtn";
            resetBtn.Size = new System.Drawing.Size(61, 23);
            resetBtn.TabIndex = 2;
            resetBtn.Text = "Сброс";
            resetBtn.UseVisualStyleBackColor = true;
            resetBtn.Click += new System.EventHandler(resetBtn_Click);
            // 
            // favoritesBtn
            // 
            favoritesBtn.Location = new System.Drawing.Point(287, 22);
            favoritesBtn.Name = "favoritesBtn";
            favoritesBtn.Size = new System.Drawing.Size(69, 23);
            favoritesBtn.TabIndex = 1;
            favoritesBtn.Text = "Обзор";
            favoritesBtn.UseVisualStyleBackColor = true;
            favoritesBtn.Click += new System.EventHandler(favoritesBtn_Click);
            // 
            // favPhotosTxt
            // 
            favPhotosTxt.Location = new System.Drawing.Point(2, 22);
            favPhotosTxt.Name = "favPhotosTxt";
            favPhotosTxt.ReadOnly = true;
            favPhotosTxt.Size = new System.Drawing.Size(277, 23);
            favPhotosTxt.TabIndex = 0;
            // 
            // flowLayoutPanel8
            // 
            flowLayoutPanel8.AutoSize = true;
            flowLayoutPanel8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel8.Controls.Add(doNotShowGreetingsForm);
            flowLayoutPanel8.Controls.Add(doNotShowDetectionWarning);
            flowLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel8.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel8.Location = new System.Drawing.Point(4, 19);
            flowLayoutPanel8.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            flowLayoutPanel8.Name = "flowLayoutPanel8";
            flowLayoutPanel8.Size = new System.Drawing.Size(435, 50);
            flowLayoutPanel8.TabIndex = 0;
            // 
            // doNotShowGreetingsForm
            // 
            doNotShowGreetingsForm.AutoSize = true;
            doNotShowGreetingsForm.Location = new System.Drawing.Point(4, 3);
            doNotShowGreetingsForm.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            doNotShowGreetingsForm.Name = "doNotShowGreetingsForm";
            doNotShowGreetingsForm.Size = new System.Drawing.Size(174, 19);
            doNotShowGreetingsForm.TabIndex = 0;
            doNotShowGreetingsForm.Text = "Do not show greetings form";
            doNotShowGreetingsForm.UseVisualStyleBackColor = true;
            // 
            // doNotShowDetectionWarning
            // 
            doNotShowDetectionWarning.AutoSize = true;
            doNotShowDetectionWarning.Location = new System.Drawing.Point(4, 28);
            doNotShowDetectionWarning.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            doNotShowDetectionWarning.Name = "doNotShowDetectionWarning";
            doNotShowDetectionWarning.Size = new System.Drawing.Size(256, 19);
            doNotShowDetectionWarning.TabIndex = 1;
            doNotShowDetectionWarning.Text = "Не показывать предупреждение детекции";
            doNotShowDetectionWarning.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel3
            // 
            flowLayoutPanel3.AutoSize = true;
            flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel3.Controls.Add(radioMaxWorkersCores);
            flowLayoutPanel3.Controls.Add(radioMaxWorkersManual);
            flowLayoutPanel3.Controls.Add(panel1);
            flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel3.Location = new System.Drawing.Point(4, 19);
            flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            flowLayoutPanel3.Name = "flowLayoutPanel3";
            flowLayoutPanel3.Size = new System.Drawing.Size(435, 54);
            flowLayoutPanel3.TabIndex = 2;
            // 
            // radioMaxWorkersCores
            // 
            radioMaxWorkersCores.AutoSize = true;
            flowLayoutPanel3.SetFlowBreak(radioMaxWorkersCores, true);
            radioMaxWorkersCores.Location = new System.Drawing.Point(4, 3);
            radioMaxWorkersCores.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioMaxWorkersCores.Name = "radioMaxWorkersCores";
            radioMaxWorkersCores.Size = new System.Drawing.Size(161, 19);
            radioMaxWorkersCores.TabIndex = 0;
            radioMaxWorkersCores.TabStop = true;
            radioMaxWorkersCores.Text = "По количеству ядер CPU";
            radioMaxWorkersCores.UseVisualStyleBackColor = true;
            // 
            // radioMaxWorkersManual
            // 
            radioMaxWorkersManual.AutoSize = true;
            radioMaxWorkersManual.Location = new System.Drawing.Point(4, 28);
            radioMaxWorkersManual.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioMaxWorkersManual.Name = "radioMaxWorkersManual";
            radioMaxWorkersManual.Size = new System.Drawing.Size(113, 19);
            radioMaxWorkersManual.TabIndex = 1;
            radioMaxWorkersManual.TabStop = true;
            radioMaxWorkersManual.Text = "Задать вручную";
            radioMaxWorkersManual.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.AutoSize = false;
            panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(numericMaxWorkers);
            panel1.Location = new System.Drawing.Point(124, 28);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(41, 23);
            panel1.TabIndex = 2;
            // 
            // numericMaxWorkers
            // 
            numericMaxWorkers.AutoSize = true;
            numericMaxWorkers.Dock = System.Windows.Forms.DockStyle.Fill;
            numericMaxWorkers.Location = new System.Drawing.Point(0, 0);
            numericMaxWorkers.Maximum = new decimal(new int[] { 512, 0, 0, 0 });
            numericMaxWorkers.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericMaxWorkers.Name = "numericMaxWorkers";
            numericMaxWorkers.Size = new System.Drawing.Size(41, 23);
            numericMaxWorkers.TabIndex = 0;
            numericMaxWorkers.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            numericMaxWorkers.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // flowLayoutPanel4
            // 
            flowLayoutPanel4.AutoSize = true;
            flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel4.Controls.Add(flowLayoutPanel5);
            flowLayoutPanel4.Controls.Add(flowLayoutPanel6);
            flowLayoutPanel4.Controls.Add(flowLayoutPanel7);
            flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel4.Location = new System.Drawing.Point(4, 19);
            flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            flowLayoutPanel4.Name = "flowLayoutPanel4";
            flowLayoutPanel4.Size = new System.Drawing.Size(435, 84);
            flowLayoutPanel4.TabIndex = 9;
            // 
            // flowLayoutPanel5
            // 
            flowLayoutPanel5.AutoSize = true;
            flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel5.Controls.Add(rpTemplateUploadUpDown);
            flowLayoutPanel5.Controls.Add(rpTemplateUploadLabel);
            flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel5.Name = "flowLayoutPanel5";
            flowLayoutPanel5.Size = new System.Drawing.Size(354, 28);
            flowLayoutPanel5.TabIndex = 0;
            // 
            // rpTemplateUploadUpDown
            // 
            rpTemplateUploadUpDown.Location = new System.Drawing.Point(5, 3);
            rpTemplateUploadUpDown.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            rpTemplateUploadUpDown.Minimum = 1;
            rpTemplateUploadUpDown.Name = "rpTemplateUploadUpDown";
            rpTemplateUploadUpDown.Seconds = 1;
            rpTemplateUploadUpDown.Size = new System.Drawing.Size(145, 22);
            rpTemplateUploadUpDown.TabIndex = 0;
            rpTemplateUploadUpDown.TotalSecondsValue = 1;
            // 
            // rpTemplateUploadLabel
            // 
            rpTemplateUploadLabel.AutoSize = true;
            rpTemplateUploadLabel.Location = new System.Drawing.Point(159, 7);
            rpTemplateUploadLabel.Margin = new System.Windows.Forms.Padding(4, 7, 4, 0);
            rpTemplateUploadLabel.Name = "rpTemplateUploadLabel";
            rpTemplateUploadLabel.Size = new System.Drawing.Size(157, 15);
            rpTemplateUploadLabel.TabIndex = 3;
            rpTemplateUploadLabel.Text = "Таймаут загрузки шаблона";
            // 
            // flowLayoutPanel6
            // 
            flowLayoutPanel6.AutoSize = true;
            flowLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel6.Controls.Add(rpTestPhotoUploadUpDown);
            flowLayoutPanel6.Controls.Add(rpTestPhotoUploadLabel);
            flowLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel6.Location = new System.Drawing.Point(0, 28);
            flowLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel6.Name = "flowLayoutPanel6";
            flowLayoutPanel6.Size = new System.Drawing.Size(354, 28);
            flowLayoutPanel6.TabIndex = 1;
            // 
            // rpTestPhotoUploadUpDown
            // 
            rpTestPhotoUploadUpDown.Location = new System.Drawing.Point(5, 3);
            rpTestPhotoUploadUpDown.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            rpTestPhotoUploadUpDown.Minimum = 1;
            rpTestPhotoUploadUpDown.Name = "rpTestPhotoUploadUpDown";
            rpTestPhotoUploadUpDown.Seconds = 1;
            rpTestPhotoUploadUpDown.Size = new System.Drawing.Size(145, 22);
            rpTestPhotoUploadUpDown.TabIndex = 0;
            rpTestPhotoUploadUpDown.TotalSecondsValue = 1;
            // 
            // rpTestPhotoUploadLabel
            // 
            rpTestPhotoUploadLabel.AutoSize = true;
            rpTestPhotoUploadLabel.Location = new System.Drawing.Point(159, 7);
            rpTestPhotoUploadLabel.Margin = new System.Windows.Forms.Padding(4, 7, 4, 0);
            rpTestPhotoUploadLabel.Name = "rpTestPhotoUploadLabel";
            rpTestPhotoUploadLabel.Size = new System.Drawing.Size(191, 15);
            rpTestPhotoUploadLabel.TabIndex = 4;
            rpTestPhotoUploadLabel.Text = "Таймаут загрузки тестового фото";
            // 
            // flowLayoutPanel7
            // 
            flowLayoutPanel7.AutoSize = true;
            flowLayoutPanel7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel7.Controls.Add(rpProcessingUpDown);
            flowLayoutPanel7.Controls.Add(rpProcessingLabel);
            flowLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel7.Location = new System.Drawing.Point(0, 56);
            flowLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel7.Name = "flowLayoutPanel7";
            flowLayoutPanel7.Size = new System.Drawing.Size(354, 28);
            flowLayoutPanel7.TabIndex = 2;
            // 
            // rpProcessingUpDown
            // 
            rpProcessingUpDown.Location = new System.Drawing.Point(5, 3);
            rpProcessingUpDown.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            rpProcessingUpDown.Minimum = 1;
            rpProcessingUpDown.Name = "rpProcessingUpDown";
            rpProcessingUpDown.Seconds = 1;
            rpProcessingUpDown.Size = new System.Drawing.Size(145, 22);
            rpProcessingUpDown.TabIndex = 0;
            rpProcessingUpDown.TotalSecondsValue = 1;
            // 
            // rpProcessingLabel
            // 
            rpProcessingLabel.AutoSize = true;
            rpProcessingLabel.Location = new System.Drawing.Point(159, 7);
            rpProcessingLabel.Margin = new System.Windows.Forms.Padding(4, 7, 4, 0);
            rpProcessingLabel.Name = "rpProcessingLabel";
            rpProcessingLabel.Size = new System.Drawing.Size(115, 15);
            rpProcessingLabel.TabIndex = 5;
            rpProcessingLabel.Text = "Таймаут обработки";
            // 
            // flowLayoutPanel9
            // 
            flowLayoutPanel9.AutoSize = true;
            flowLayoutPanel9.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel9.Controls.Add(rdoDefaultProcessingServer);
            flowLayoutPanel9.Controls.Add(rdoTestProcessingServer);
            flowLayoutPanel9.Controls.Add(txtTestServerUrl);
            flowLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel9.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel9.Location = new System.Drawing.Point(4, 19);
            flowLayoutPanel9.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            flowLayoutPanel9.Name = "flowLayoutPanel9";
            flowLayoutPanel9.Size = new System.Drawing.Size(437, 79);
            flowLayoutPanel9.TabIndex = 0;
            // 
            // rdoDefaultProcessingServer
            // 
            rdoDefaultProcessingServer.AutoSize = true;
            rdoDefaultProcessingServer.Checked = true;
            rdoDefaultProcessingServer.Location = new System.Drawing.Point(4, 3);
            rdoDefaultProcessingServer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rdoDefaultProcessingServer.Name = "rdoDefaultProcessingServer";
            rdoDefaultProcessingServer.Size = new System.Drawing.Size(240, 19);
            rdoDefaultProcessingServer.TabIndex = 0;
            rdoDefaultProcessingServer.TabStop = true;
            rdoDefaultProcessingServer.Text = "Use default production processing server";
            rdoDefaultProcessingServer.UseVisualStyleBackColor = true;
            rdoDefaultProcessingServer.CheckedChanged += new System.EventHandler(rdoDefaultProcessingServer_CheckedChanged);
            // 
            // rdoTestProcessingServer
            // 
            rdoTestProcessingServer.AutoSize = true;
            rdoTestProcessingServer.Location = new System.Drawing.Point(4, 28);
            rdoTestProcessingServer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rdoTestProcessingServer.Name = "rdoTestProcessingServer";
            rdoTestProcessingServer.Size = new System.Drawing.Size(160, 19);
            rdoTestProcessingServer.TabIndex = 1;
            rdoTestProcessingServer.Text = "Use test processing server";
            rdoTestProcessingServer.UseVisualStyleBackColor = true;
            rdoTestProcessingServer.CheckedChanged += new System.EventHandler(rdoDefaultProcessingServer_CheckedChanged);
            // 
            // txtTestServerUrl
            // 
            txtTestServerUrl.Dock = System.Windows.Forms.DockStyle.Right;
            txtTestServerUrl.Enabled = false;
            txtTestServerUrl.Location = new System.Drawing.Point(4, 53);
            txtTestServerUrl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            txtTestServerUrl.Name = "txtTestServerUrl";
            txtTestServerUrl.Size = new System.Drawing.Size(429, 23);
            txtTestServerUrl.TabIndex = 2;
            // 
            // flowLayoutPanelGeneral
            // 
            flowLayoutPanelGeneral.AutoSize = true;
            flowLayoutPanelGeneral.BackColor = System.Drawing.Color.Transparent;
            flowLayoutPanelGeneral.Controls.Add(zoomGroupBox);
            flowLayoutPanelGeneral.Controls.Add(favoritesPhotos);
            flowLayoutPanelGeneral.Controls.Add(dialogsGroupBox);
            flowLayoutPanelGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanelGeneral.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanelGeneral.Location = new System.Drawing.Point(3, 3);
            flowLayoutPanelGeneral.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanelGeneral.Name = "flowLayoutPanelGeneral";
            flowLayoutPanelGeneral.Size = new System.Drawing.Size(462, 487);
            flowLayoutPanelGeneral.TabIndex = 0;
            // 
            // zoomGroupBox
            // 
            zoomGroupBox.AutoSize = true;
            zoomGroupBox.Controls.Add(flowLayoutPanel2);
            zoomGroupBox.Location = new System.Drawing.Point(4, 3);
            zoomGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            zoomGroupBox.MinimumSize = new System.Drawing.Size(443, 0);
            zoomGroupBox.Name = "zoomGroupBox";
            zoomGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            zoomGroupBox.Size = new System.Drawing.Size(443, 72);
            zoomGroupBox.TabIndex = 0;
            zoomGroupBox.TabStop = false;
            zoomGroupBox.Text = "Основное";
            // 
            // dialogsGroupBox
            // 
            dialogsGroupBox.AutoSize = true;
            dialogsGroupBox.Controls.Add(flowLayoutPanel8);
            dialogsGroupBox.Location = new System.Drawing.Point(4, 145);
            dialogsGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            dialogsGroupBox.MinimumSize = new System.Drawing.Size(443, 0);
            dialogsGroupBox.Name = "dialogsGroupBox";
            dialogsGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            dialogsGroupBox.Size = new System.Drawing.Size(443, 72);
            dialogsGroupBox.TabIndex = 1;
            dialogsGroupBox.TabStop = false;
            dialogsGroupBox.Text = "Dialogs";
            // 
            // flowLayoutPanelProcessing
            // 
            flowLayoutPanelProcessing.AutoSize = true;
            flowLayoutPanelProcessing.BackColor = System.Drawing.Color.Transparent;
            flowLayoutPanelProcessing.Controls.Add(processingModeGroupBox);
            flowLayoutPanelProcessing.Controls.Add(maxWorkersGroupBox);
            flowLayoutPanelProcessing.Controls.Add(rpGroupBox);
            flowLayoutPanelProcessing.Controls.Add(testServerGroupBox);
            flowLayoutPanelProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanelProcessing.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanelProcessing.Location = new System.Drawing.Point(3, 3);
            flowLayoutPanelProcessing.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            flowLayoutPanelProcessing.Name = "flowLayoutPanelProcessing";
            flowLayoutPanelProcessing.Size = new System.Drawing.Size(462, 487);
            flowLayoutPanelProcessing.TabIndex = 0;
            flowLayoutPanelProcessing.WrapContents = false;
            // 
            // processingModeGroupBox
            // 
            processingModeGroupBox.AutoSize = true;
            processingModeGroupBox.Controls.Add(flowLayoutPanel10);
            processingModeGroupBox.Location = new System.Drawing.Point(4, 3);
            processingModeGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            processingModeGroupBox.MinimumSize = new System.Drawing.Size(443, 0);
            processingModeGroupBox.Name = "processingModeGroupBox";
            processingModeGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            processingModeGroupBox.Size = new System.Drawing.Size(443, 96);
            processingModeGroupBox.TabIndex = 0;
            processingModeGroupBox.TabStop = false;
            processingModeGroupBox.Text = "Default processing mode";
            // 
            // flowLayoutPanel10
            // 
            flowLayoutPanel10.AutoSize = true;
            flowLayoutPanel10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel10.Controls.Add(processingModeInfoLabel);
            flowLayoutPanel10.Controls.Add(rdoUseServerProcessingByDefault);
            flowLayoutPanel10.Controls.Add(rdoUseLocalProcessingByDefault);
            flowLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Top;
            flowLayoutPanel10.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flowLayoutPanel10.Location = new System.Drawing.Point(4, 19);
            flowLayoutPanel10.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            flowLayoutPanel10.Name = "flowLayoutPanel10";
            flowLayoutPanel10.Size = new System.Drawing.Size(435, 74);
            flowLayoutPanel10.TabIndex = 0;
            // 
            // processingModeInfoLabel
            // 
            processingModeInfoLabel.AutoSize = true;
            processingModeInfoLabel.Location = new System.Drawing.Point(4, 3);
            processingModeInfoLabel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 6);
            processingModeInfoLabel.MaximumSize = new System.Drawing.Size(430, 0);
            processingModeInfoLabel.Name = "processingModeInfoLabel";
            processingModeInfoLabel.Size = new System.Drawing.Size(28, 15);
            processingModeInfoLabel.TabIndex = 2;
            processingModeInfoLabel.Text = "info";
            // 
            // rdoUseServerProcessingByDefault
            // 
            rdoUseServerProcessingByDefault.AutoSize = true;
            rdoUseServerProcessingByDefault.Checked = true;
            rdoUseServerProcessingByDefault.Location = new System.Drawing.Point(4, 27);
            rdoUseServerProcessingByDefault.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rdoUseServerProcessingByDefault.Name = "rdoUseServerProcessingByDefault";
            rdoUseServerProcessingByDefault.Size = new System.Drawing.Size(117, 19);
            rdoUseServerProcessingByDefault.TabIndex = 0;
            rdoUseServerProcessingByDefault.TabStop = true;
            rdoUseServerProcessingByDefault.Text = "Server processing";
            rdoUseServerProcessingByDefault.UseVisualStyleBackColor = true;
            // 
            // rdoUseLocalProcessingByDefault
            // 
            rdoUseLocalProcessingByDefault.AutoSize = true;
            rdoUseLocalProcessingByDefault.Location = new System.Drawing.Point(4, 52);
            rdoUseLocalProcessingByDefault.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rdoUseLocalProcessingByDefault.Name = "rdoUseLocalProcessingByDefault";
            rdoUseLocalProcessingByDefault.Size = new System.Drawing.Size(113, 19);
            rdoUseLocalProcessingByDefault.TabIndex = 1;
            rdoUseLocalProcessingByDefault.Text = "Local processing";
            rdoUseLocalProcessingByDefault.UseVisualStyleBackColor = true;
            // 
            // maxWorkersGroupBox
            // 
            maxWorkersGroupBox.AutoSize = true;
            maxWorkersGroupBox.Controls.Add(flowLayoutPanel3);
            maxWorkersGroupBox.Location = new System.Drawing.Point(4, 105);
            maxWorkersGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            maxWorkersGroupBox.MinimumSize = new System.Drawing.Size(443, 0);
            maxWorkersGroupBox.Name = "maxWorkersGroupBox";
            maxWorkersGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            maxWorkersGroupBox.Size = new System.Drawing.Size(443, 76);
            maxWorkersGroupBox.TabIndex = 1;
            maxWorkersGroupBox.TabStop = false;
            maxWorkersGroupBox.Text = "Максимальное количество одновременных обработок";
            // 
            // rpGroupBox
            // 
            rpGroupBox.AutoSize = true;
            rpGroupBox.Controls.Add(flowLayoutPanel4);
            rpGroupBox.Location = new System.Drawing.Point(4, 187);
            rpGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rpGroupBox.MinimumSize = new System.Drawing.Size(443, 0);
            rpGroupBox.Name = "rpGroupBox";
            rpGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            rpGroupBox.Size = new System.Drawing.Size(443, 106);
            rpGroupBox.TabIndex = 2;
            rpGroupBox.TabStop = false;
            rpGroupBox.Text = "Серверная обработка";
            // 
            // testServerGroupBox
            // 
            testServerGroupBox.AutoSize = true;
            testServerGroupBox.Controls.Add(flowLayoutPanel9);
            testServerGroupBox.Location = new System.Drawing.Point(4, 299);
            testServerGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            testServerGroupBox.MinimumSize = new System.Drawing.Size(443, 0);
            testServerGroupBox.Name = "testServerGroupBox";
            testServerGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            testServerGroupBox.Size = new System.Drawing.Size(445, 101);
            testServerGroupBox.TabIndex = 3;
            testServerGroupBox.TabStop = false;
            testServerGroupBox.Text = "Processing server";
            // 
            // cancelButton
            // 
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(374, 527);
            cancelButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(88, 27);
            cancelButton.TabIndex = 5;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(280, 527);
            okButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(88, 27);
            okButton.TabIndex = 4;
            okButton.Text = "&Ok";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageGeneral);
            tabControl.Controls.Add(tabPageProcessing);
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(476, 521);
            tabControl.TabIndex = 0;
            // 
            // tabPageGeneral
            // 
            tabPageGeneral.Controls.Add(flowLayoutPanelGeneral);
            tabPageGeneral.Location = new System.Drawing.Point(4, 24);
            tabPageGeneral.Name = "tabPageGeneral";
            tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            tabPageGeneral.Size = new System.Drawing.Size(468, 493);
            tabPageGeneral.TabIndex = 0;
            tabPageGeneral.Text = "General";
            tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tabPageProcessing
            // 
            tabPageProcessing.Controls.Add(flowLayoutPanelProcessing);
            tabPageProcessing.Location = new System.Drawing.Point(4, 24);
            tabPageProcessing.Name = "tabPageProcessing";
            tabPageProcessing.Padding = new System.Windows.Forms.Padding(3);
            tabPageProcessing.Size = new System.Drawing.Size(468, 493);
            tabPageProcessing.TabIndex = 1;
            tabPageProcessing.Text = "Processing";
            tabPageProcessing.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(476, 560);
            Controls.Add(tabControl);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            GoogleAnalyticsScreenName = "Settings";
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Настройки";
            Load += new System.EventHandler(SettingsForm_Load);
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            favoritesPhotos.ResumeLayout(false);
            favoritesPhotos.PerformLayout();
            flowLayoutPanel8.ResumeLayout(false);
            flowLayoutPanel8.PerformLayout();
            flowLayoutPanel3.ResumeLayout(false);
            flowLayoutPanel3.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericMaxWorkers).EndInit();
            flowLayoutPanel4.ResumeLayout(false);
            flowLayoutPanel4.PerformLayout();
            flowLayoutPanel5.ResumeLayout(false);
            flowLayoutPanel5.PerformLayout();
            flowLayoutPanel6.ResumeLayout(false);
            flowLayoutPanel6.PerformLayout();
            flowLayoutPanel7.ResumeLayout(false);
            flowLayoutPanel7.PerformLayout();
            flowLayoutPanel9.ResumeLayout(false);
            flowLayoutPanel9.PerformLayout();
            flowLayoutPanelGeneral.ResumeLayout(false);
            flowLayoutPanelGeneral.PerformLayout();
            zoomGroupBox.ResumeLayout(false);
            zoomGroupBox.PerformLayout();
            dialogsGroupBox.ResumeLayout(false);
            dialogsGroupBox.PerformLayout();
            flowLayoutPanelProcessing.ResumeLayout(false);
            flowLayoutPanelProcessing.PerformLayout();
            processingModeGroupBox.ResumeLayout(false);
            processingModeGroupBox.PerformLayout();
            flowLayoutPanel10.ResumeLayout(false);
            flowLayoutPanel10.PerformLayout();
            maxWorkersGroupBox.ResumeLayout(false);
            maxWorkersGroupBox.PerformLayout();
            rpGroupBox.ResumeLayout(false);
            rpGroupBox.PerformLayout();
            testServerGroupBox.ResumeLayout(false);
            testServerGroupBox.PerformLayout();
            tabControl.ResumeLayout(false);
            tabPageGeneral.ResumeLayout(false);
            tabPageGeneral.PerformLayout();
            tabPageProcessing.ResumeLayout(false);
            tabPageProcessing.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox zoomCheckBox;
        private System.Windows.Forms.GroupBox processingModeGroupBox;
        private System.Windows.Forms.RadioButton rdoUseServerProcessingByDefault;
        private System.Windows.Forms.RadioButton rdoUseLocalProcessingByDefault;
        private System.Windows.Forms.Label processingModeInfoLabel;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageProcessing;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.GroupBox zoomGroupBox;
        private System.Windows.Forms.GroupBox maxWorkersGroupBox;
        private System.Windows.Forms.RadioButton radioMaxWorkersManual;
        private System.Windows.Forms.RadioButton radioMaxWorkersCores;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox rpGroupBox;
        private System.Windows.Forms.Label rpProcessingLabel;
        private System.Windows.Forms.Label rpTestPhotoUploadLabel;
        private System.Windows.Forms.Label rpTemplateUploadLabel;
        private ControlLibrary.MinSecUpDown rpTemplateUploadUpDown;
        private ControlLibrary.MinSecUpDown rpTestPhotoUploadUpDown;
        private ControlLibrary.MinSecUpDown rpProcessingUpDown;
        private System.Windows.Forms.CheckBox checkBoxFixZoomMode;
        private System.Windows.Forms.GroupBox dialogsGroupBox;
        private System.Windows.Forms.CheckBox doNotShowGreetingsForm;
        private System.Windows.Forms.CheckBox doNotShowDetectionWarning;
        private System.Windows.Forms.GroupBox testServerGroupBox;
        private System.Windows.Forms.RadioButton rdoDefaultProcessingServer;
        private System.Windows.Forms.RadioButton rdoTestProcessingServer;
        private System.Windows.Forms.TextBox txtTestServerUrl;
        private System.Windows.Forms.NumericUpDown numericMaxWorkers;
        private System.Windows.Forms.GroupBox favoritesPhotos;
        private System.Windows.Forms.Button favoritesBtn;
        private System.Windows.Forms.TextBox favPhotosTxt;
        private System.Windows.Forms.Button resetBtn;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelGeneral;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelProcessing;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel10;
    }
}
