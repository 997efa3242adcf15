namespace PhotoTestTool2.Project
{
    partial class EditProjectDlg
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditProjectDlg));
            docsGroupBox = new System.Windows.Forms.GroupBox();
            docList = new PsdDataGridView();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            buttonCancel = new System.Windows.Forms.Button();
            buttonOk = new System.Windows.Forms.Button();
            projectTypeBox = new System.Windows.Forms.GroupBox();
            filterRadio = new System.Windows.Forms.RadioButton();
            figureRadio = new System.Windows.Forms.RadioButton();
            stickerRadio = new System.Windows.Forms.RadioButton();
            faceRadio = new System.Windows.Forms.RadioButton();
            frameRadio = new System.Windows.Forms.RadioButton();
            settingsGroupBox = new System.Windows.Forms.GroupBox();
            btnPreprocessEditor = new System.Windows.Forms.Button();
            animationGroupBox = new System.Windows.Forms.GroupBox();
            grpAnimationResults = new System.Windows.Forms.GroupBox();
            radioGif = new System.Windows.Forms.RadioButton();
            radioMp4 = new System.Windows.Forms.RadioButton();
            symmetricCycling = new System.Windows.Forms.CheckBox();
            globalPaletteFrameNumber = new System.Windows.Forms.NumericUpDown();
            globalPaletteFrameNumberLabel = new System.Windows.Forms.Label();
            useGlobalPalette = new System.Windows.Forms.RadioButton();
            usePaletteForEachFrame = new System.Windows.Forms.RadioButton();
            autoResize = new System.Windows.Forms.NumericUpDown();
            useAutoResize = new System.Windows.Forms.CheckBox();
            editSubsizesButton = new System.Windows.Forms.Button();
            useSubsizes = new System.Windows.Forms.CheckBox();
            useAnimation = new System.Windows.Forms.CheckBox();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            tabControl = new System.Windows.Forms.TabControl();
            tabPageGeneral = new System.Windows.Forms.TabPage();
            tabPageAdvanced = new System.Windows.Forms.TabPage();
            tabPageDetectorVersions = new System.Windows.Forms.TabPage();
            groupBoxDetectorsVersions = new System.Windows.Forms.GroupBox();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            dataGridDetectorsVersions = new System.Windows.Forms.DataGridView();
            pgAdditionalSettings = new System.Windows.Forms.PropertyGrid();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            chkTransparency = new System.Windows.Forms.CheckBox();
            docsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)docList).BeginInit();
            projectTypeBox.SuspendLayout();
            settingsGroupBox.SuspendLayout();
            animationGroupBox.SuspendLayout();
            grpAnimationResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)globalPaletteFrameNumber).BeginInit();
            ((System.ComponentModel.ISupportInitialize)autoResize).BeginInit();
            tabControl.SuspendLayout();
            tabPageGeneral.SuspendLayout();
            tabPageAdvanced.SuspendLayout();
            tabPageDetectorVersions.SuspendLayout();
            groupBoxDetectorsVersions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridDetectorsVersions).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            // 
            // docsGroupBox
            // 
            docsGroupBox.Controls.Add(docList);
            docsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            docsGroupBox.Location = new System.Drawing.Point(4, 60);
            docsGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            docsGroupBox.Name = "docsGroupBox";
            docsGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            docsGroupBox.Size = new System.Drawing.Size(635, 327);
            docsGroupBox.TabIndex = 0;
            docsGroupBox.TabStop = false;
            docsGroupBox.Text = "PSD Documents";
            // 
            // docList
            // 
            docList.AllowUserToAddRows = false;
            docList.AllowUserToDeleteRows = false;
            docList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            docList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { dataGridViewTextBoxColumn1, dataGridViewTextBoxColumn2, dataGridViewComboBoxColumn1 });
            docList.Dock = System.Windows.Forms.DockStyle.Fill;
            docList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            docList.Location = new System.Drawing.Point(4, 19);
            docList.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            docList.MultiSelect = false;
            docList.Name = "docList";
            docList.RowHeadersVisible = false;
            docList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            docList.Size = new System.Drawing.Size(627, 305);
            docList.TabIndex = 0;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Width = 192;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn2.DataPropertyName = "DisplayPath";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn1
            // 
            dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewComboBoxColumn1.DataPropertyName = "Orientation";
            dataGridViewComboBoxColumn1.DisplayMember = "Label";
            dataGridViewComboBoxColumn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            dataGridViewComboBoxColumn1.ValueMember = "Orientation";
            dataGridViewComboBoxColumn1.Width = 192;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(560, 2);
            buttonCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(88, 27);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonOk.Location = new System.Drawing.Point(466, 2);
            buttonOk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(88, 27);
            buttonOk.TabIndex = 2;
            buttonOk.Text = "Сохранить";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            // 
            // projectTypeBox
            // 
            projectTypeBox.Controls.Add(filterRadio);
            projectTypeBox.Controls.Add(figureRadio);
            projectTypeBox.Controls.Add(stickerRadio);
            projectTypeBox.Controls.Add(faceRadio);
            projectTypeBox.Controls.Add(frameRadio);
            projectTypeBox.Dock = System.Windows.Forms.DockStyle.Top;
            projectTypeBox.Location = new System.Drawing.Point(4, 3);
            projectTypeBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            projectTypeBox.Name = "projectTypeBox";
            projectTypeBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            projectTypeBox.Size = new System.Drawing.Size(635, 57);
            projectTypeBox.TabIndex = 15;
            projectTypeBox.TabStop = false;
            projectTypeBox.Text = "Template type";
            // 
            // filterRadio
            // 
            filterRadio.AutoSize = true;
            filterRadio.Location = new System.Drawing.Point(308, 22);
            filterRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            filterRadio.Name = "filterRadio";
            filterRadio.Size = new System.Drawing.Size(51, 19);
            filterRadio.TabIndex = 4;
            filterRadio.TabStop = true;
            filterRadio.Text = "Filter";
            filterRadio.UseVisualStyleBackColor = true;
            filterRadio.CheckedChanged += OnProjectTypeChanged;
            // 
            // figureRadio
            // 
            figureRadio.AutoSize = true;
            figureRadio.Location = new System.Drawing.Point(227, 22);
            figureRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            figureRadio.Name = "figureRadio";
            figureRadio.Size = new System.Drawing.Size(58, 19);
            figureRadio.TabIndex = 3;
            figureRadio.TabStop = true;
            figureRadio.Text = "Figure";
            figureRadio.UseVisualStyleBackColor = true;
            figureRadio.CheckedChanged += OnProjectTypeChanged;
            // 
            // stickerRadio
            // 
            stickerRadio.AutoSize = true;
            stickerRadio.Location = new System.Drawing.Point(148, 22);
            stickerRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            stickerRadio.Name = "stickerRadio";
            stickerRadio.Size = new System.Drawing.Size(60, 19);
            stickerRadio.TabIndex = 2;
            stickerRadio.Text = "Sticker";
            stickerRadio.UseVisualStyleBackColor = true;
            stickerRadio.CheckedChanged += OnProjectTypeChanged;
            // 
            // faceRadio
            // 
            faceRadio.AutoSize = true;
            faceRadio.Location = new System.Drawing.Point(82, 22);
            faceRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            faceRadio.Name = "faceRadio";
            faceRadio.Size = new System.Drawing.Size(49, 19);
            faceRadio.TabIndex = 1;
            faceRadio.Text = "Face";
            faceRadio.UseVisualStyleBackColor = true;
            faceRadio.CheckedChanged += OnProjectTypeChanged;
            // 
            // frameRadio
            // 
            frameRadio.AutoSize = true;
            frameRadio.Checked = true;
            frameRadio.Location = new System.Drawing.Point(7, 22);
            frameRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            frameRadio.Name = "frameRadio";
            frameRadio.Size = new System.Drawing.Size(58, 19);
            frameRadio.TabIndex = 0;
            frameRadio.TabStop = true;
            frameRadio.Text = "Frame";
            frameRadio.UseVisualStyleBackColor = true;
            frameRadio.CheckedChanged += OnProjectTypeChanged;
            // 
            // settingsGroupBox
            // 
            settingsGroupBox.Controls.Add(chkTransparency);
            settingsGroupBox.Controls.Add(btnPreprocessEditor);
            settingsGroupBox.Controls.Add(animationGroupBox);
            settingsGroupBox.Controls.Add(autoResize);
            settingsGroupBox.Controls.Add(useAutoResize);
            settingsGroupBox.Controls.Add(editSubsizesButton);
            settingsGroupBox.Controls.Add(useSubsizes);
            settingsGroupBox.Controls.Add(useAnimation);
            settingsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            settingsGroupBox.Location = new System.Drawing.Point(4, 3);
            settingsGroupBox.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            settingsGroupBox.Name = "settingsGroupBox";
            settingsGroupBox.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            settingsGroupBox.Size = new System.Drawing.Size(635, 414);
            settingsGroupBox.TabIndex = 17;
            settingsGroupBox.TabStop = false;
            settingsGroupBox.Text = "Дополнительные настройки";
            // 
            // btnPreprocessEditor
            // 
            btnPreprocessEditor.AutoSize = true;
            btnPreprocessEditor.Location = new System.Drawing.Point(7, 379);
            btnPreprocessEditor.Name = "btnPreprocessEditor";
            btnPreprocessEditor.Size = new System.Drawing.Size(153, 25);
            btnPreprocessEditor.TabIndex = 19;
            btnPreprocessEditor.Text = "Edit preprocess rules";
            btnPreprocessEditor.UseVisualStyleBackColor = true;
            btnPreprocessEditor.Click += btnPreprocessEditor_Click;
            // 
            // animationGroupBox
            // 
            animationGroupBox.Controls.Add(grpAnimationResults);
            animationGroupBox.Controls.Add(symmetricCycling);
            animationGroupBox.Controls.Add(globalPaletteFrameNumber);
            animationGroupBox.Controls.Add(globalPaletteFrameNumberLabel);
            animationGroupBox.Controls.Add(useGlobalPalette);
            animationGroupBox.Controls.Add(usePaletteForEachFrame);
            animationGroupBox.Enabled = false;
            animationGroupBox.Location = new System.Drawing.Point(7, 127);
            animationGroupBox.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            animationGroupBox.Name = "animationGroupBox";
            animationGroupBox.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            animationGroupBox.Size = new System.Drawing.Size(622, 242);
            animationGroupBox.TabIndex = 18;
            animationGroupBox.TabStop = false;
            animationGroupBox.Text = "Настройки анимации";
            // 
            // grpAnimationResults
            // 
            grpAnimationResults.Controls.Add(radioGif);
            grpAnimationResults.Controls.Add(radioMp4);
            grpAnimationResults.Location = new System.Drawing.Point(7, 117);
            grpAnimationResults.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            grpAnimationResults.Name = "grpAnimationResults";
            grpAnimationResults.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            grpAnimationResults.Size = new System.Drawing.Size(605, 115);
            grpAnimationResults.TabIndex = 6;
            grpAnimationResults.TabStop = false;
            grpAnimationResults.Text = "Результат анимации";
            // 
            // radioGif
            // 
            radioGif.AutoSize = true;
            radioGif.Location = new System.Drawing.Point(11, 49);
            radioGif.Name = "radioGif";
            radioGif.Size = new System.Drawing.Size(42, 19);
            radioGif.TabIndex = 0;
            radioGif.Text = "GIF";
            radioGif.UseVisualStyleBackColor = true;
            // 
            // radioMp4
            // 
            radioMp4.AutoSize = true;
            radioMp4.Checked = true;
            radioMp4.Location = new System.Drawing.Point(11, 24);
            radioMp4.Name = "radioMp4";
            radioMp4.Size = new System.Drawing.Size(49, 19);
            radioMp4.TabIndex = 0;
            radioMp4.TabStop = true;
            radioMp4.Text = "MP4";
            radioMp4.UseVisualStyleBackColor = true;
            // 
            // symmetricCycling
            // 
            symmetricCycling.AutoSize = true;
            symmetricCycling.Location = new System.Drawing.Point(6, 92);
            symmetricCycling.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            symmetricCycling.Name = "symmetricCycling";
            symmetricCycling.Size = new System.Drawing.Size(226, 19);
            symmetricCycling.TabIndex = 5;
            symmetricCycling.Text = "Симметрично зациклить анимацию";
            symmetricCycling.UseVisualStyleBackColor = true;
            // 
            // globalPaletteFrameNumber
            // 
            globalPaletteFrameNumber.Location = new System.Drawing.Point(361, 70);
            globalPaletteFrameNumber.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            globalPaletteFrameNumber.Name = "globalPaletteFrameNumber";
            globalPaletteFrameNumber.Size = new System.Drawing.Size(57, 23);
            globalPaletteFrameNumber.TabIndex = 4;
            // 
            // globalPaletteFrameNumberLabel
            // 
            globalPaletteFrameNumberLabel.AutoSize = true;
            globalPaletteFrameNumberLabel.Location = new System.Drawing.Point(23, 73);
            globalPaletteFrameNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            globalPaletteFrameNumberLabel.Name = "globalPaletteFrameNumberLabel";
            globalPaletteFrameNumberLabel.Size = new System.Drawing.Size(312, 15);
            globalPaletteFrameNumberLabel.TabIndex = 3;
            globalPaletteFrameNumberLabel.Text = "Номер кадра для формирования глобальной палитры:";
            // 
            // useGlobalPalette
            // 
            useGlobalPalette.AutoSize = true;
            useGlobalPalette.Location = new System.Drawing.Point(6, 50);
            useGlobalPalette.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            useGlobalPalette.Name = "useGlobalPalette";
            useGlobalPalette.Size = new System.Drawing.Size(221, 19);
            useGlobalPalette.TabIndex = 2;
            useGlobalPalette.Text = "Использовать глобальную палитру";
            useGlobalPalette.UseVisualStyleBackColor = true;
            // 
            // usePaletteForEachFrame
            // 
            usePaletteForEachFrame.AutoSize = true;
            usePaletteForEachFrame.Checked = true;
            usePaletteForEachFrame.Location = new System.Drawing.Point(6, 22);
            usePaletteForEachFrame.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            usePaletteForEachFrame.Name = "usePaletteForEachFrame";
            usePaletteForEachFrame.Size = new System.Drawing.Size(309, 19);
            usePaletteForEachFrame.TabIndex = 1;
            usePaletteForEachFrame.TabStop = true;
            usePaletteForEachFrame.Text = "Использовать палитру отдельно для каждого кадра";
            usePaletteForEachFrame.UseVisualStyleBackColor = true;
            // 
            // autoResize
            // 
            autoResize.Enabled = false;
            autoResize.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            autoResize.Location = new System.Drawing.Point(438, 46);
            autoResize.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            autoResize.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            autoResize.Minimum = new decimal(new int[] { 200, 0, 0, 0 });
            autoResize.Name = "autoResize";
            autoResize.Size = new System.Drawing.Size(88, 23);
            autoResize.TabIndex = 5;
            autoResize.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // 
            // useAutoResize
            // 
            useAutoResize.AutoSize = true;
            useAutoResize.Location = new System.Drawing.Point(7, 48);
            useAutoResize.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            useAutoResize.Name = "useAutoResize";
            useAutoResize.Size = new System.Drawing.Size(404, 19);
            useAutoResize.TabIndex = 4;
            useAutoResize.Text = "Избегать увеличения фотографии. Минимальный размер шаблона:";
            useAutoResize.UseVisualStyleBackColor = true;
            useAutoResize.CheckedChanged += useAutoResize_CheckedChanged;
            // 
            // editSubsizesButton
            // 
            editSubsizesButton.Enabled = false;
            editSubsizesButton.Location = new System.Drawing.Point(202, 17);
            editSubsizesButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            editSubsizesButton.Name = "editSubsizesButton";
            editSubsizesButton.Size = new System.Drawing.Size(88, 27);
            editSubsizesButton.TabIndex = 3;
            editSubsizesButton.Text = "Настроить";
            editSubsizesButton.UseVisualStyleBackColor = true;
            editSubsizesButton.Click += editSubsizesButton_Click;
            // 
            // useSubsizes
            // 
            useSubsizes.AutoSize = true;
            useSubsizes.Location = new System.Drawing.Point(7, 22);
            useSubsizes.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            useSubsizes.Name = "useSubsizes";
            useSubsizes.Size = new System.Drawing.Size(175, 19);
            useSubsizes.TabIndex = 2;
            useSubsizes.Text = "Использовать подразмеры";
            useSubsizes.UseVisualStyleBackColor = true;
            useSubsizes.CheckedChanged += useSubsizes_CheckedChanged;
            // 
            // useAnimation
            // 
            useAnimation.AutoSize = true;
            useAnimation.Location = new System.Drawing.Point(7, 98);
            useAnimation.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            useAnimation.Name = "useAnimation";
            useAnimation.Size = new System.Drawing.Size(165, 19);
            useAnimation.TabIndex = 0;
            useAnimation.Text = "Использовать анимацию";
            useAnimation.UseVisualStyleBackColor = true;
            useAnimation.CheckedChanged += useAnimation_CheckedChanged;
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 15000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 100;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageGeneral);
            tabControl.Controls.Add(tabPageAdvanced);
            tabControl.Controls.Add(tabPageDetectorVersions);
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(4, 3);
            tabControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(651, 455);
            tabControl.TabIndex = 18;
            // 
            // tabPageGeneral
            // 
            tabPageGeneral.Controls.Add(docsGroupBox);
            tabPageGeneral.Controls.Add(projectTypeBox);
            tabPageGeneral.Location = new System.Drawing.Point(4, 24);
            tabPageGeneral.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabPageGeneral.Name = "tabPageGeneral";
            tabPageGeneral.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabPageGeneral.Size = new System.Drawing.Size(643, 417);
            tabPageGeneral.TabIndex = 0;
            tabPageGeneral.Text = "Основное";
            tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tabPageAdvanced
            // 
            tabPageAdvanced.Controls.Add(settingsGroupBox);
            tabPageAdvanced.Location = new System.Drawing.Point(4, 24);
            tabPageAdvanced.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabPageAdvanced.Name = "tabPageAdvanced";
            tabPageAdvanced.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabPageAdvanced.Size = new System.Drawing.Size(643, 427);
            tabPageAdvanced.TabIndex = 1;
            tabPageAdvanced.Text = "Дополнительно";
            tabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // tabPageDetectorVersions
            // 
            tabPageDetectorVersions.Controls.Add(groupBoxDetectorsVersions);
            tabPageDetectorVersions.Location = new System.Drawing.Point(4, 24);
            tabPageDetectorVersions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabPageDetectorVersions.Name = "tabPageDetectorVersions";
            tabPageDetectorVersions.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tabPageDetectorVersions.Size = new System.Drawing.Size(643, 417);
            tabPageDetectorVersions.TabIndex = 2;
            tabPageDetectorVersions.Text = "Версии детекторов";
            tabPageDetectorVersions.UseVisualStyleBackColor = true;
            // 
            // groupBoxDetectorsVersions
            // 
            groupBoxDetectorsVersions.Controls.Add(splitContainer1);
            groupBoxDetectorsVersions.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBoxDetectorsVersions.Location = new System.Drawing.Point(4, 3);
            groupBoxDetectorsVersions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            groupBoxDetectorsVersions.Name = "groupBoxDetectorsVersions";
            groupBoxDetectorsVersions.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            groupBoxDetectorsVersions.Size = new System.Drawing.Size(635, 411);
            groupBoxDetectorsVersions.TabIndex = 23;
            groupBoxDetectorsVersions.TabStop = false;
            groupBoxDetectorsVersions.Text = "Версии детекторов";
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(4, 19);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(dataGridDetectorsVersions);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(pgAdditionalSettings);
            splitContainer1.Size = new System.Drawing.Size(627, 389);
            splitContainer1.SplitterDistance = 300;
            splitContainer1.TabIndex = 1;
            // 
            // dataGridDetectorsVersions
            // 
            dataGridDetectorsVersions.AllowUserToAddRows = false;
            dataGridDetectorsVersions.AllowUserToDeleteRows = false;
            dataGridDetectorsVersions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridDetectorsVersions.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridDetectorsVersions.Location = new System.Drawing.Point(0, 0);
            dataGridDetectorsVersions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            dataGridDetectorsVersions.Name = "dataGridDetectorsVersions";
            dataGridDetectorsVersions.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridDetectorsVersions.RowHeadersVisible = false;
            dataGridDetectorsVersions.Size = new System.Drawing.Size(300, 389);
            dataGridDetectorsVersions.TabIndex = 0;
            dataGridDetectorsVersions.CurrentCellDirtyStateChanged += dataGridDetectorsVersions_CurrentCellDirtyStateChanged;
            dataGridDetectorsVersions.SelectionChanged += dataGridDetectorsVersions_SelectionChanged;
            // 
            // pgAdditionalSettings
            // 
            pgAdditionalSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            pgAdditionalSettings.Location = new System.Drawing.Point(0, 0);
            pgAdditionalSettings.Name = "pgAdditionalSettings";
            pgAdditionalSettings.Size = new System.Drawing.Size(323, 389);
            pgAdditionalSettings.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(tabControl, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanel1.Size = new System.Drawing.Size(659, 496);
            tableLayoutPanel1.TabIndex = 19;
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonCancel);
            panel1.Controls.Add(buttonOk);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(4, 464);
            panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(651, 29);
            panel1.TabIndex = 0;
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // chkTransparency
            // 
            chkTransparency.AutoSize = true;
            chkTransparency.Location = new System.Drawing.Point(7, 73);
            chkTransparency.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            chkTransparency.Name = "chkTransparency";
            chkTransparency.Size = new System.Drawing.Size(221, 19);
            chkTransparency.TabIndex = 20;
            chkTransparency.Text = "Прозрачность (экспериментально)";
            chkTransparency.UseVisualStyleBackColor = true;
            // 
            // EditProjectDlg
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(659, 496);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            GoogleAnalyticsScreenName = "ProjectEditor";
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            MaximizeBox = false;
            Name = "EditProjectDlg";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Редактировать Проект";
            Load += EditProjectDlg_Load;
            docsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)docList).EndInit();
            projectTypeBox.ResumeLayout(false);
            projectTypeBox.PerformLayout();
            settingsGroupBox.ResumeLayout(false);
            settingsGroupBox.PerformLayout();
            animationGroupBox.ResumeLayout(false);
            animationGroupBox.PerformLayout();
            grpAnimationResults.ResumeLayout(false);
            grpAnimationResults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)globalPaletteFrameNumber).EndInit();
            ((System.ComponentModel.ISupportInitialize)autoResize).EndInit();
            tabControl.ResumeLayout(false);
            tabPageGeneral.ResumeLayout(false);
            tabPageAdvanced.ResumeLayout(false);
            tabPageDetectorVersions.ResumeLayout(false);
            groupBoxDetectorsVersions.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridDetectorsVersions).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox docsGroupBox;
        private PsdDataGridView docList;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.GroupBox projectTypeBox;
        private System.Windows.Forms.RadioButton stickerRadio;
        private System.Windows.Forms.RadioButton faceRadio;
        private System.Windows.Forms.RadioButton frameRadio;
        private System.Windows.Forms.GroupBox settingsGroupBox;
        private System.Windows.Forms.Button editSubsizesButton;
        private System.Windows.Forms.CheckBox useSubsizes;
        private System.Windows.Forms.NumericUpDown autoResize;
        private System.Windows.Forms.CheckBox useAutoResize;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RadioButton figureRadio;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox animationGroupBox;
        private System.Windows.Forms.CheckBox symmetricCycling;
        private System.Windows.Forms.NumericUpDown globalPaletteFrameNumber;
        private System.Windows.Forms.Label globalPaletteFrameNumberLabel;
        private System.Windows.Forms.RadioButton useGlobalPalette;
        private System.Windows.Forms.RadioButton usePaletteForEachFrame;
        private System.Windows.Forms.TabControl tabControl;
        public System.Windows.Forms.CheckBox useAnimation;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.RadioButton filterRadio;
        private System.Windows.Forms.Button btnPreprocessEditor;
        private System.Windows.Forms.TabPage tabPageDetectorVersions;
        private System.Windows.Forms.GroupBox groupBoxDetectorsVersions;
        private System.Windows.Forms.DataGridView dataGridDetectorsVersions;
        private System.Windows.Forms.GroupBox grpAnimationResults;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.RadioButton radioGif;
        private System.Windows.Forms.RadioButton radioMp4;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PropertyGrid pgAdditionalSettings;
        private System.Windows.Forms.CheckBox chkTransparency;
    }
}
