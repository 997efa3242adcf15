using CoreUI.GoogleAnalytics;
using PhotoTestTool2.CustomUI;
using static PhotoTestTool2.CustomUI.PreviewControl;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.UpdateChecker;
using SystemDialogs;

namespace PhotoTestTool2
{
    public sealed partial class frmMain : GATrackedForm, IParentWindowProviderWinForms, IErrorCollector, IUserInteractionProvider, IMessageBoxProvider, IFileSelectionService, IShowInExplorer, IUpdaterUiProvider, IImageProvider, IItemsProvider<TemplateImageLayerInfo>,IItemsProviderEx<GradientMap>
    {
        /// <summary>
        /// Designer-generated layout: SuspendLayout and BeginInit calls must pair with the
        /// ResumeLayout and EndInit at the end, or layout stays frozen.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.FlowLayoutPanel flowPanelOrientation;
            System.Windows.Forms.Label lblSplitter0, lblSplitter2;
            System.Windows.Forms.TableLayoutPanel tablePropGridContainer, tableMain;
            System.Windows.Forms.Panel flowPanelResultSwitch;
            System.Windows.Forms.TableLayoutPanel tableTestPhotos;
            System.Windows.Forms.Panel panelProcess;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1, toolStripSeparator2, toolStripSeparator3, toolStripSeparator4, toolStripSeparator5, toolStripMenuItem2, toolStripSeparator8;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            radioVertical = new System.Windows.Forms.RadioButton();
            radioHorizontal = new System.Windows.Forms.RadioButton();
            lblSplitter1 = new System.Windows.Forms.Label();
            radioSquare = new System.Windows.Forms.RadioButton();
            radioStories = new System.Windows.Forms.RadioButton();
            lblSplitter5 = new System.Windows.Forms.Label();
            radioUniversal = new System.Windows.Forms.RadioButton();
            gridLayerProps = new System.Windows.Forms.PropertyGrid();
            cancelButton = new System.Windows.Forms.Button();
            radioShowPreviousResult = new System.Windows.Forms.RadioButton();
            lblSplitter4 = new System.Windows.Forms.Label();
            radioShowResult = new System.Windows.Forms.RadioButton();
            lblSplitter3 = new System.Windows.Forms.Label();
            radioShowSource = new System.Windows.Forms.RadioButton();
            pictureResult = new PhotoTestTool2.CustomUI.PictureResultPlot();
            videoResult = new ControlLibrary.VideoResultPlot();
            panelZoom = new System.Windows.Forms.Panel();
            tableZoom = new System.Windows.Forms.TableLayoutPanel();
            trackBarZoom = new ControlLibrary.ZoomControl();
            zoomModesControl1 = new ControlLibrary.ZoomModesControl.ZoomModesControl();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panelAddRemoveTestPhotos = new System.Windows.Forms.Panel();
            btnAddTestPhoto = new System.Windows.Forms.Button();
            btnRemoveTestPhoto = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            toolStrip1 = new PhotoTestTool2.CustomUI.ToolStripEx();
            filterToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
            filterPanel = new PhotoTestTool2.CustomUI.ToolStripFilters();
            checkBoxFilterTestPhotos = new System.Windows.Forms.CheckBox();
            lstTestPhotos = new CustomListView();
            contextMenuTestPhotos = new System.Windows.Forms.ContextMenuStrip(components);
            processMultipleTestPhotosContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            imgListTestPhotos = new System.Windows.Forms.ImageList(components);
            btnExportResults = new System.Windows.Forms.Button();
            btnProcessAll = new System.Windows.Forms.Button();
            btnProcessSelected = new System.Windows.Forms.Button();
            horizontalSplit = new System.Windows.Forms.SplitContainer();
            tblLayers = new System.Windows.Forms.TableLayoutPanel();
            btnReload = new System.Windows.Forms.Button();
            lstLayers = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            contextMenuLayers = new System.Windows.Forms.ContextMenuStrip(components);
            mnuContextReloadLayer = new System.Windows.Forms.ToolStripMenuItem();
            mnuContextReloadAnimatedRoot = new System.Windows.Forms.ToolStripMenuItem();
            mnuContextReloadLayerInFrame = new System.Windows.Forms.ToolStripMenuItem();
            mnuContextAnimatedReloadLayer = new System.Windows.Forms.ToolStripMenuItem();
            selectLayerInPhotoshopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DynamicMasksApplySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DynamicMasksCreationSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            EditFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            editRasterizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            addRasterizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            manageRasterizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            imgListLayers = new System.Windows.Forms.ImageList(components);
            animationPanel = new System.Windows.Forms.Panel();
            btnReloadFrame = new System.Windows.Forms.Button();
            currentFrameNumber = new System.Windows.Forms.NumericUpDown();
            verticalSplit = new System.Windows.Forms.SplitContainer();
            VerticalSplit2 = new System.Windows.Forms.SplitContainer();
            insertCroppedFigureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            insertUncroppedFigureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolTipCheckBoxFilterTestPhotos = new System.Windows.Forms.ToolTip(components);
            toolTipAsPhone = new System.Windows.Forms.ToolTip(components);
            mainMenu = new ControlLibrary.MenuStripEx();
            fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            CreateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            changeProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparatorRecentFiles = new System.Windows.Forms.ToolStripSeparator();
            emptyRecentFilesListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            exportTemplateAsZipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            exportTemplateAsZipWithPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            exportTemplateAsZipWithPreviewFromFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            exportTemplateAsZipWithPreviewUseStubsMenu = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            refreshCurrentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuReloadCurrentFrame = new System.Windows.Forms.ToolStripMenuItem();
            mnuReloadFrameDelays = new System.Windows.Forms.ToolStripMenuItem();
            processMultipleTestPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            addFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddFaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            insertFigureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            addStickerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            addGraphicLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            addImageLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            addFaceWarpMeshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            insertOrientationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            layerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dupMnuContextReloadLayer = new System.Windows.Forms.ToolStripMenuItem();
            dupMnuContextReloadAnimatedRoot = new System.Windows.Forms.ToolStripMenuItem();
            dupMnuContextReloadLayerInFrame = new System.Windows.Forms.ToolStripMenuItem();
            dupMnuContextAnimatedReloadLayer = new System.Windows.Forms.ToolStripMenuItem();
            dupEditDisplacementMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuToggleFixedRatioModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dupEditFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DynamicMasksCreationSettingsMenubarItem = new System.Windows.Forms.ToolStripMenuItem();
            dupDynamicMasksApplySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dupDynamicPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            dupEditRasterizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dupAddRasterizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dupManageRasterizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            EditActiveLayerDispMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dupSelectLayerInPhotoshopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuConvertUserImage = new System.Windows.Forms.ToolStripMenuItem();
            mnuConvertUserImageToFrame = new System.Windows.Forms.ToolStripMenuItem();
            mnuConvertUserImageToFace = new System.Windows.Forms.ToolStripMenuItem();
            mnuConvertUserImageToFSQ = new System.Windows.Forms.ToolStripMenuItem();
            mnuConvertUserImageToFSQR = new System.Windows.Forms.ToolStripMenuItem();
            templateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            joinDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            splitDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            dupCurrentFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            tweenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ShowLayerDependenciesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            UseLocalProcessingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuEditSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuOpenHelpSite = new System.Windows.Forms.ToolStripMenuItem();
            toolStripHelpDownloadTestPhotos = new System.Windows.Forms.ToolStripMenuItem();
            mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            langToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            langRuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            langEnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mnuTestServerUsed = new System.Windows.Forms.ToolStripMenuItem();
            newVersionAvailableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            flowPanelOrientation = new System.Windows.Forms.FlowLayoutPanel();
            lblSplitter0 = new System.Windows.Forms.Label();
            lblSplitter2 = new System.Windows.Forms.Label();
            tablePropGridContainer = new System.Windows.Forms.TableLayoutPanel();
            tableMain = new System.Windows.Forms.TableLayoutPanel();
            flowPanelResultSwitch = new System.Windows.Forms.Panel();
            tableTestPhotos = new System.Windows.Forms.TableLayoutPanel();
            panelProcess = new System.Windows.Forms.Panel();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            flowPanelOrientation.SuspendLayout();
            tablePropGridContainer.SuspendLayout();
            tableMain.SuspendLayout();
            flowPanelResultSwitch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)videoResult).BeginInit();
            panelZoom.SuspendLayout();
            tableZoom.SuspendLayout();
            tableTestPhotos.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panelAddRemoveTestPhotos.SuspendLayout();
            panel1.SuspendLayout();
            toolStrip1.SuspendLayout();
            contextMenuTestPhotos.SuspendLayout();
            panelProcess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)horizontalSplit).BeginInit();
            horizontalSplit.Panel1.SuspendLayout();
            horizontalSplit.Panel2.SuspendLayout();
            horizontalSplit.SuspendLayout();
            tblLayers.SuspendLayout();
            contextMenuLayers.SuspendLayout();
            animationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)currentFrameNumber).BeginInit();
            ((System.ComponentModel.ISupportInitialize)verticalSplit).BeginInit();
            verticalSplit.Panel1.SuspendLayout();
            verticalSplit.Panel2.SuspendLayout();
            verticalSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)VerticalSplit2).BeginInit();
            VerticalSplit2.Panel1.SuspendLayout();
            VerticalSplit2.Panel2.SuspendLayout();
            VerticalSplit2.SuspendLayout();
            mainMenu.SuspendLayout();
            SuspendLayout();
            // 
            // flowPanelOrientation
            // 
            flowPanelOrientation.AutoSize = true;
            flowPanelOrientation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowPanelOrientation.Controls.Add(radioVertical);
            flowPanelOrientation.Controls.Add(lblSplitter0);
            flowPanelOrientation.Controls.Add(radioHorizontal);
            flowPanelOrientation.Controls.Add(lblSplitter1);
            flowPanelOrientation.Controls.Add(radioSquare);
            flowPanelOrientation.Controls.Add(lblSplitter2);
            flowPanelOrientation.Controls.Add(radioStories);
            flowPanelOrientation.Controls.Add(lblSplitter5);
            flowPanelOrientation.Controls.Add(radioUniversal);
            flowPanelOrientation.Dock = System.Windows.Forms.DockStyle.Fill;
            flowPanelOrientation.Location = new System.Drawing.Point(4, 74);
            flowPanelOrientation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            flowPanelOrientation.Name = "flowPanelOrientation";
            flowPanelOrientation.Size = new System.Drawing.Size(322, 66);
            flowPanelOrientation.TabIndex = 5;
            // 
            // radioVertical
            // 
            radioVertical.Appearance = System.Windows.Forms.Appearance.Button;
            radioVertical.Checked = true;
            radioVertical.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioVertical.Location = new System.Drawing.Point(4, 3);
            radioVertical.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioVertical.Name = "radioVertical";
            radioVertical.Size = new System.Drawing.Size(85, 27);
            radioVertical.TabIndex = 0;
            radioVertical.TabStop = true;
            radioVertical.Text = "Вертикаль";
            radioVertical.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            radioVertical.UseVisualStyleBackColor = true;
            radioVertical.CheckedChanged += radioOrientation_CheckedChanged;
            // 
            // lblSplitter0
            // 
            lblSplitter0.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblSplitter0.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSplitter0.Location = new System.Drawing.Point(93, 3);
            lblSplitter0.Margin = new System.Windows.Forms.Padding(0);
            lblSplitter0.Name = "lblSplitter0";
            lblSplitter0.Size = new System.Drawing.Size(2, 27);
            lblSplitter0.TabIndex = 4;
            // 
            // radioHorizontal
            // 
            radioHorizontal.Appearance = System.Windows.Forms.Appearance.Button;
            radioHorizontal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioHorizontal.Location = new System.Drawing.Point(99, 3);
            radioHorizontal.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioHorizontal.Name = "radioHorizontal";
            radioHorizontal.Size = new System.Drawing.Size(98, 27);
            radioHorizontal.TabIndex = 1;
            radioHorizontal.Text = "Горизонталь";
            radioHorizontal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            radioHorizontal.UseVisualStyleBackColor = true;
            radioHorizontal.CheckedChanged += radioOrientation_CheckedChanged;
            // 
            // lblSplitter1
            // 
            lblSplitter1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblSplitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSplitter1.Location = new System.Drawing.Point(201, 3);
            lblSplitter1.Margin = new System.Windows.Forms.Padding(0);
            lblSplitter1.Name = "lblSplitter1";
            lblSplitter1.Size = new System.Drawing.Size(2, 27);
            lblSplitter1.TabIndex = 5;
            // 
            // radioSquare
            // 
            radioSquare.Appearance = System.Windows.Forms.Appearance.Button;
            radioSquare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioSquare.Location = new System.Drawing.Point(207, 3);
            radioSquare.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioSquare.Name = "radioSquare";
            radioSquare.Size = new System.Drawing.Size(71, 27);
            radioSquare.TabIndex = 2;
            radioSquare.Text = "Квадрат";
            radioSquare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            radioSquare.UseVisualStyleBackColor = true;
            radioSquare.CheckedChanged += radioOrientation_CheckedChanged;
            // 
            // lblSplitter2
            // 
            lblSplitter2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblSplitter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSplitter2.Location = new System.Drawing.Point(282, 3);
            lblSplitter2.Margin = new System.Windows.Forms.Padding(0);
            lblSplitter2.Name = "lblSplitter2";
            lblSplitter2.Size = new System.Drawing.Size(2, 27);
            lblSplitter2.TabIndex = 6;
            // 
            // radioStories
            // 
            radioStories.Appearance = System.Windows.Forms.Appearance.Button;
            radioStories.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioStories.Location = new System.Drawing.Point(4, 36);
            radioStories.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioStories.Name = "radioStories";
            radioStories.Size = new System.Drawing.Size(71, 27);
            radioStories.TabIndex = 2;
            radioStories.Text = "Сторис";
            radioStories.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            radioStories.UseVisualStyleBackColor = true;
            radioStories.CheckedChanged += radioOrientation_CheckedChanged;
            // 
            // lblSplitter5
            // 
            lblSplitter5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblSplitter5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSplitter5.Location = new System.Drawing.Point(79, 36);
            lblSplitter5.Margin = new System.Windows.Forms.Padding(0);
            lblSplitter5.Name = "lblSplitter5";
            lblSplitter5.Size = new System.Drawing.Size(2, 27);
            lblSplitter5.TabIndex = 7;
            // 
            // radioUniversal
            // 
            radioUniversal.Appearance = System.Windows.Forms.Appearance.Button;
            radioUniversal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioUniversal.Location = new System.Drawing.Point(85, 36);
            radioUniversal.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioUniversal.Name = "radioUniversal";
            radioUniversal.Size = new System.Drawing.Size(88, 27);
            radioUniversal.TabIndex = 3;
            radioUniversal.TabStop = true;
            radioUniversal.Text = "Universal";
            radioUniversal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            radioUniversal.UseVisualStyleBackColor = true;
            radioUniversal.CheckedChanged += radioOrientation_CheckedChanged;
            // 
            // tablePropGridContainer
            // 
            tablePropGridContainer.ColumnCount = 1;
            tablePropGridContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tablePropGridContainer.Controls.Add(gridLayerProps, 0, 0);
            tablePropGridContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePropGridContainer.Location = new System.Drawing.Point(0, 0);
            tablePropGridContainer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tablePropGridContainer.Name = "tablePropGridContainer";
            tablePropGridContainer.RowCount = 1;
            tablePropGridContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tablePropGridContainer.Size = new System.Drawing.Size(330, 293);
            tablePropGridContainer.TabIndex = 0;
            // 
            // gridLayerProps
            // 
            gridLayerProps.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLayerProps.LineColor = System.Drawing.SystemColors.ControlDark;
            gridLayerProps.Location = new System.Drawing.Point(4, 3);
            gridLayerProps.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            gridLayerProps.Name = "gridLayerProps";
            gridLayerProps.Size = new System.Drawing.Size(322, 287);
            gridLayerProps.TabIndex = 1;
            gridLayerProps.ToolbarVisible = false;
            gridLayerProps.PropertyValueChanged += gridLayerProps_PropertyValueChanged;
            // 
            // tableMain
            // 
            tableMain.ColumnCount = 1;
            tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableMain.Controls.Add(flowPanelResultSwitch, 0, 0);
            tableMain.Controls.Add(pictureResult, 0, 1);
            tableMain.Controls.Add(videoResult, 0, 1);
            tableMain.Controls.Add(panelZoom, 0, 2);
            tableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tableMain.Location = new System.Drawing.Point(0, 0);
            tableMain.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tableMain.Name = "tableMain";
            tableMain.RowCount = 3;
            tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableMain.Size = new System.Drawing.Size(666, 629);
            tableMain.TabIndex = 1;
            // 
            // flowPanelResultSwitch
            // 
            flowPanelResultSwitch.Controls.Add(cancelButton);
            flowPanelResultSwitch.Controls.Add(radioShowPreviousResult);
            flowPanelResultSwitch.Controls.Add(lblSplitter4);
            flowPanelResultSwitch.Controls.Add(radioShowResult);
            flowPanelResultSwitch.Controls.Add(lblSplitter3);
            flowPanelResultSwitch.Controls.Add(radioShowSource);
            flowPanelResultSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            flowPanelResultSwitch.Location = new System.Drawing.Point(4, 3);
            flowPanelResultSwitch.Margin = new System.Windows.Forms.Padding(4, 3, 4, 0);
            flowPanelResultSwitch.Name = "flowPanelResultSwitch";
            flowPanelResultSwitch.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            flowPanelResultSwitch.Size = new System.Drawing.Size(658, 34);
            flowPanelResultSwitch.TabIndex = 1;
            // 
            // cancelButton
            // 
            cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cancelButton.Location = new System.Drawing.Point(589, 2);
            cancelButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(69, 30);
            cancelButton.TabIndex = 0;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Visible = false;
            cancelButton.Click += cancelButton_Click;
            // 
            // radioShowPreviousResult
            // 
            radioShowPreviousResult.Appearance = System.Windows.Forms.Appearance.Button;
            radioShowPreviousResult.AutoSize = true;
            radioShowPreviousResult.Dock = System.Windows.Forms.DockStyle.Left;
            radioShowPreviousResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioShowPreviousResult.Location = new System.Drawing.Point(401, 2);
            radioShowPreviousResult.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioShowPreviousResult.Name = "radioShowPreviousResult";
            radioShowPreviousResult.Size = new System.Drawing.Size(217, 30);
            radioShowPreviousResult.TabIndex = 6;
            radioShowPreviousResult.Text = "Просмотр предыдущего результата";
            radioShowPreviousResult.CheckedChanged += btnResultToggle_CheckedChanged;
            // 
            // lblSplitter4
            // 
            lblSplitter4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSplitter4.Dock = System.Windows.Forms.DockStyle.Left;
            lblSplitter4.Location = new System.Drawing.Point(399, 2);
            lblSplitter4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblSplitter4.Name = "lblSplitter4";
            lblSplitter4.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblSplitter4.Size = new System.Drawing.Size(2, 30);
            lblSplitter4.TabIndex = 5;
            // 
            // radioShowResult
            // 
            radioShowResult.Appearance = System.Windows.Forms.Appearance.Button;
            radioShowResult.AutoSize = true;
            radioShowResult.Dock = System.Windows.Forms.DockStyle.Left;
            radioShowResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioShowResult.Location = new System.Drawing.Point(261, 2);
            radioShowResult.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            radioShowResult.Name = "radioShowResult";
            radioShowResult.Size = new System.Drawing.Size(138, 30);
            radioShowResult.TabIndex = 4;
            radioShowResult.Text = "Просмотр результата";
            radioShowResult.CheckedChanged += btnResultToggle_CheckedChanged;
            // 
            // lblSplitter3
            // 
            lblSplitter3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSplitter3.Dock = System.Windows.Forms.DockStyle.Left;
            lblSplitter3.Location = new System.Drawing.Point(259, 2);
            lblSplitter3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblSplitter3.Name = "lblSplitter3";
            lblSplitter3.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblSplitter3.Size = new System.Drawing.Size(2, 30);
            lblSplitter3.TabIndex = 2;
            // 
            // radioShowSource
            // 
            radioShowSource.Appearance = System.Windows.Forms.Appearance.Button;
            radioShowSource.AutoSize = true;
            radioShowSource.Checked = true;
            radioShowSource.Dock = System.Windows.Forms.DockStyle.Left;
            radioShowSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            radioShowSource.Location = new System.Drawing.Point(0, 2);
            radioShowSource.Margin = new System.Windows.Forms.Padding(0, 3, 4, 3);
            radioShowSource.Name = "radioShowSource";
            radioShowSource.Size = new System.Drawing.Size(259, 30);
            radioShowSource.TabIndex = 3;
            radioShowSource.TabStop = true;
            radioShowSource.Text = "Просмотр слоев шаблона и тестовых фото";
            radioShowSource.CheckedChanged += btnResultToggle_CheckedChanged;
            // 
            // pictureResult
            // 
            pictureResult.AllowUnfocusedMouseWheel = true;
            pictureResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureResult.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureResult.ImageBorderStyle = Cyotek.Windows.Forms.ImageBoxBorderStyle.FixedSingle;
            pictureResult.Location = new System.Drawing.Point(4, 579);
            pictureResult.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            pictureResult.Name = "pictureResult";
            pictureResult.Size = new System.Drawing.Size(658, 27);
            pictureResult.Source = null;
            pictureResult.TabIndex = 1;
            pictureResult.ImageChanged += ImageResultPlot_PreviewChanged;
            pictureResult.Click += PicProcessingResultClick;
            // 
            // videoResult
            // 
            videoResult.BackColor = System.Drawing.SystemColors.Control;
            videoResult.Dock = System.Windows.Forms.DockStyle.Fill;
            videoResult.IsPanning = false;
            videoResult.Location = new System.Drawing.Point(2, 39);
            videoResult.Margin = new System.Windows.Forms.Padding(2);
            videoResult.Name = "videoResult";
            videoResult.Path = null;
            videoResult.Size = new System.Drawing.Size(662, 535);
            videoResult.Source = null;
            videoResult.TabIndex = 2;
            videoResult.Visible = false;
            videoResult.Click += PicProcessingResultClick;
            // 
            // panelZoom
            // 
            panelZoom.Controls.Add(tableZoom);
            panelZoom.Controls.Add(zoomModesControl1);
            panelZoom.Dock = System.Windows.Forms.DockStyle.Fill;
            panelZoom.Enabled = false;
            panelZoom.Location = new System.Drawing.Point(4, 612);
            panelZoom.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            panelZoom.Name = "panelZoom";
            panelZoom.Size = new System.Drawing.Size(658, 14);
            panelZoom.TabIndex = 1;
            // 
            // tableZoom
            // 
            tableZoom.ColumnCount = 2;
            tableZoom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableZoom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableZoom.Controls.Add(trackBarZoom, 1, 0);
            tableZoom.Dock = System.Windows.Forms.DockStyle.Fill;
            tableZoom.Location = new System.Drawing.Point(0, 0);
            tableZoom.Margin = new System.Windows.Forms.Padding(0);
            tableZoom.Name = "tableZoom";
            tableZoom.RowCount = 1;
            tableZoom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableZoom.Size = new System.Drawing.Size(500, 14);
            tableZoom.TabIndex = 5;
            // 
            // trackBarZoom
            // 
            trackBarZoom.Dock = System.Windows.Forms.DockStyle.Right;
            trackBarZoom.LargeChange = 20;
            trackBarZoom.Location = new System.Drawing.Point(90, 0);
            trackBarZoom.Margin = new System.Windows.Forms.Padding(0);
            trackBarZoom.MaximumSize = new System.Drawing.Size(467, 115);
            trackBarZoom.Minimum = 1;
            trackBarZoom.MinimumSize = new System.Drawing.Size(117, 0);
            trackBarZoom.Name = "trackBarZoom";
            trackBarZoom.Size = new System.Drawing.Size(410, 14);
            trackBarZoom.TabIndex = 4;
            trackBarZoom.Value = 100;
            trackBarZoom.Scroll += trackBarZoom_Scroll;
            // 
            // zoomModesControl1
            // 
            zoomModesControl1.AutoSize = true;
            zoomModesControl1.Dock = System.Windows.Forms.DockStyle.Right;
            zoomModesControl1.FixZoomMode = false;
            zoomModesControl1.Location = new System.Drawing.Point(500, 0);
            zoomModesControl1.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            zoomModesControl1.Name = "zoomModesControl1";
            zoomModesControl1.ShowPhoneButton = true;
            zoomModesControl1.Size = new System.Drawing.Size(158, 14);
            zoomModesControl1.TabIndex = 7;
            zoomModesControl1.ZoomMode = ControlLibrary.ZoomModesControl.ZoomModes.Fit;
            zoomModesControl1.ZoomModeChanged += zoomModesControl1_ZoomModeChanged;
            // 
            // tableTestPhotos
            // 
            tableTestPhotos.ColumnCount = 1;
            tableTestPhotos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableTestPhotos.Controls.Add(tableLayoutPanel1, 0, 0);
            tableTestPhotos.Controls.Add(lstTestPhotos, 0, 1);
            tableTestPhotos.Controls.Add(panelProcess, 0, 2);
            tableTestPhotos.Dock = System.Windows.Forms.DockStyle.Fill;
            tableTestPhotos.Location = new System.Drawing.Point(0, 0);
            tableTestPhotos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tableTestPhotos.Name = "tableTestPhotos";
            tableTestPhotos.RowCount = 3;
            tableTestPhotos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            tableTestPhotos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableTestPhotos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            tableTestPhotos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            tableTestPhotos.Size = new System.Drawing.Size(440, 629);
            tableTestPhotos.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(panelAddRemoveTestPhotos, 1, 0);
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(4, 1);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 1, 4, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(432, 35);
            tableLayoutPanel1.TabIndex = 3;
            // 
            // panelAddRemoveTestPhotos
            // 
            panelAddRemoveTestPhotos.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            panelAddRemoveTestPhotos.Controls.Add(btnAddTestPhoto);
            panelAddRemoveTestPhotos.Controls.Add(btnRemoveTestPhoto);
            panelAddRemoveTestPhotos.Location = new System.Drawing.Point(242, 8);
            panelAddRemoveTestPhotos.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            panelAddRemoveTestPhotos.MinimumSize = new System.Drawing.Size(182, 27);
            panelAddRemoveTestPhotos.Name = "panelAddRemoveTestPhotos";
            panelAddRemoveTestPhotos.Size = new System.Drawing.Size(190, 27);
            panelAddRemoveTestPhotos.TabIndex = 3;
            // 
            // btnAddTestZaldalix
            // 
            btnAddTestPhoto.Dock = System.Windows.Forms.DockStyle.Right;
            btnAddTestPhoto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnAddTestPhoto.Location = new System.Drawing.Point(14, 0);
            btnAddTestPhoto.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnAddTestPhoto.Name = "btnAddTestZaldalix";
            btnAddTestPhoto.Size = new System.Drawing.Size(88, 27);
            btnAddTestPhoto.TabIndex = 1;
            btnAddTestPhoto.Text = "Добавить";
            btnAddTestPhoto.UseVisualStyleBackColor = true;
            btnAddTestPhoto.Click += btnAddTestPhoto_Click;
            // 
            // btnRemoveTestZaldalix
            // 
            btnRemoveTestPhoto.Dock = System.Windows.Forms.DockStyle.Right;
            btnRemoveTestPhoto.Enabled = false;
            btnRemoveTestPhoto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnRemoveTestPhoto.Location = new System.Drawing.Point(102, 0);
            btnRemoveTestPhoto.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnRemoveTestPhoto.Name = "btnRemoveTestZaldalix";
            btnRemoveTestPhoto.Size = new System.Drawing.Size(88, 27);
            btnRemoveTestPhoto.TabIndex = 0;
            btnRemoveTestPhoto.Text = "Удалить";
            btnRemoveTestPhoto.UseVisualStyleBackColor = true;
            btnRemoveTestPhoto.Click += btnRmTestPhoto_Click;
            // 
            // panel1
            // 
            panel1.AutoSize = true;
            panel1.Controls.Add(toolStrip1);
            panel1.Controls.Add(checkBoxFilterTestPhotos);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.MaximumSize = new System.Drawing.Size(176, 35);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(158, 35);
            panel1.TabIndex = 4;
            // 
            // toolStrip1
            // 
            toolStrip1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            toolStrip1.AutoSize = false;
            toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { filterToolStripButton });
            toolStrip1.Location = new System.Drawing.Point(139, 8);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            toolStrip1.Size = new System.Drawing.Size(37, 29);
            toolStrip1.TabIndex = 6;
            toolStrip1.Text = "toolStrip1";
            // 
            // filterToolStripButton
            // 
            filterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            filterToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { filterPanel });
            filterToolStripButton.Enabled = false;
            filterToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            filterToolStripButton.Name = "filterToolStripButton";
            filterToolStripButton.Size = new System.Drawing.Size(13, 26);
            filterToolStripButton.Text = "toolStripDropDownButton1";
            filterToolStripButton.ToolTipText = "Настройки фильтров";
            filterToolStripButton.DropDownClosed += filterToolStripButton_DropDownClosed;
            // 
            // filterPanel
            // 
            filterPanel.FilterMenu.AccessibleName = "toolStripFilters1";
            filterPanel.FilterMenu.Location = new System.Drawing.Point(33, 3);
            filterPanel.FilterMenu.Name = "FilterMenu";
            filterPanel.FilterMenu.Size = new System.Drawing.Size(211, 71);
            filterPanel.FilterMenu.TabIndex = 7;
            filterPanel.Name = "filterPanel";
            filterPanel.Size = new System.Drawing.Size(211, 71);
            filterPanel.Text = "toolStripFilters1";
            // 
            // checkBoxFilterTestPhotos
            // 
            checkBoxFilterTestPhotos.AutoSize = true;
            checkBoxFilterTestPhotos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            checkBoxFilterTestPhotos.Location = new System.Drawing.Point(0, 13);
            checkBoxFilterTestPhotos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            checkBoxFilterTestPhotos.Name = "checkBoxFilterTestPhotos";
            checkBoxFilterTestPhotos.Size = new System.Drawing.Size(125, 19);
            checkBoxFilterTestPhotos.TabIndex = 4;
            checkBoxFilterTestPhotos.Text = "Фильтровать фото";
            checkBoxFilterTestPhotos.UseVisualStyleBackColor = true;
            checkBoxFilterTestPhotos.CheckedChanged += checkBoxFilterTestPhotos_CheckedChanged;
            // 
            // lstTestPhotos
            // 
            lstTestPhotos.AllowDrop = true;
            lstTestPhotos.ContextMenuStrip = contextMenuTestPhotos;
            lstTestPhotos.Dock = System.Windows.Forms.DockStyle.Fill;
            lstTestPhotos.LargeImageList = imgListTestPhotos;
            lstTestPhotos.Location = new System.Drawing.Point(4, 40);
            lstTestPhotos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            lstTestPhotos.Name = "lstTestPhotos";
            lstTestPhotos.OwnerDraw = true;
            lstTestPhotos.Size = new System.Drawing.Size(432, 553);
            lstTestPhotos.TabIndex = 1;
            lstTestPhotos.UseCompatibleStateImageBehavior = false;
            lstTestPhotos.SelectedIndexChanged += lstTestImages_SelectedIndexChanged;
            lstTestPhotos.DragDrop += lstTestPhotos_DragDrop;
            lstTestPhotos.DragEnter += lstTestPhotos_DragEnter;
            lstTestPhotos.DragLeave += lstTestPhotos_DragLeave;
            lstTestPhotos.KeyDown += lstTestPhotos_KeyDown;
            lstTestPhotos.KeyUp += lstTestPhotos_KeyUp;
            // 
            // contextMenuTestPhotos
            // 
            contextMenuTestPhotos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { processMultipleTestPhotosContextMenuItem });
            contextMenuTestPhotos.Name = "contextMenuTestPhotos";
            contextMenuTestPhotos.Size = new System.Drawing.Size(241, 26);
            // 
            // processMultipleTestPhotosContextMenuItem
            // 
            processMultipleTestPhotosContextMenuItem.Enabled = false;
            processMultipleTestPhotosContextMenuItem.Name = "processMultipleTestPhotosContextMenuItem";
            processMultipleTestPhotosContextMenuItem.Size = new System.Drawing.Size(240, 22);
            processMultipleTestPhotosContextMenuItem.Text = "Обработать несколько фото...";
            processMultipleTestPhotosContextMenuItem.Click += processMultipleTestPhotosContextMenuItem_Click;
            // 
            // imgListTestPhotos
            // 
            imgListTestPhotos.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            imgListTestPhotos.ImageSize = new System.Drawing.Size(128, 128);
            imgListTestPhotos.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelProcess
            // 
            panelProcess.Controls.Add(btnExportResults);
            panelProcess.Controls.Add(btnProcessAll);
            panelProcess.Controls.Add(btnProcessSelected);
            panelProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            panelProcess.Location = new System.Drawing.Point(4, 599);
            panelProcess.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            panelProcess.Name = "panelProcess";
            panelProcess.Size = new System.Drawing.Size(432, 27);
            panelProcess.TabIndex = 2;
            // 
            // btnExportResults
            // 
            btnExportResults.Dock = System.Windows.Forms.DockStyle.Left;
            btnExportResults.Enabled = false;
            btnExportResults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnExportResults.Location = new System.Drawing.Point(0, 0);
            btnExportResults.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnExportResults.Name = "btnExportResults";
            btnExportResults.Size = new System.Drawing.Size(155, 27);
            btnExportResults.TabIndex = 3;
            btnExportResults.Text = "Выгрузить результаты";
            btnExportResults.UseVisualStyleBackColor = true;
            btnExportResults.Click += btnExportResults_Click;
            // 
            // btnProcessAll
            // 
            btnProcessAll.AutoSize = true;
            btnProcessAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            btnProcessAll.Dock = System.Windows.Forms.DockStyle.Right;
            btnProcessAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnProcessAll.Location = new System.Drawing.Point(171, 0);
            btnProcessAll.Margin = new System.Windows.Forms.Padding(12);
            btnProcessAll.Name = "btnProcessAll";
            btnProcessAll.Size = new System.Drawing.Size(105, 27);
            btnProcessAll.TabIndex = 2;
            btnProcessAll.Text = "Обработать все";
            btnProcessAll.UseVisualStyleBackColor = true;
            btnProcessAll.Click += btnProcessAll_Click;
            // 
            // btnProcessSelected
            // 
            btnProcessSelected.AutoSize = true;
            btnProcessSelected.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            btnProcessSelected.Dock = System.Windows.Forms.DockStyle.Right;
            btnProcessSelected.Enabled = false;
            btnProcessSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnProcessSelected.Location = new System.Drawing.Point(276, 0);
            btnProcessSelected.Margin = new System.Windows.Forms.Padding(12);
            btnProcessSelected.Name = "btnProcessSelected";
            btnProcessSelected.Size = new System.Drawing.Size(156, 27);
            btnProcessSelected.TabIndex = 1;
            btnProcessSelected.Text = "Обработать выделенные";
            btnProcessSelected.UseVisualStyleBackColor = true;
            btnProcessSelected.Click += btnProcessSelected_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(312, 6);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(312, 6);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(385, 6);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(385, 6);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(255, 6);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(296, 6);
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new System.Drawing.Size(255, 6);
            // 
            // horizontalSplit
            // 
            horizontalSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            horizontalSplit.Location = new System.Drawing.Point(0, 0);
            horizontalSplit.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            horizontalSplit.Name = "horizontalSplit";
            horizontalSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            horizontalSplit.Panel1.Controls.Add(tblLayers);
            horizontalSplit.Panel2.Controls.Add(tablePropGridContainer);
            horizontalSplit.Size = new System.Drawing.Size(330, 629);
            horizontalSplit.SplitterDistance = 331;
            horizontalSplit.SplitterWidth = 5;
            horizontalSplit.TabIndex = 0;
            // 
            // tblLayers
            // 
            tblLayers.ColumnCount = 1;
            tblLayers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblLayers.Controls.Add(btnReload, 0, 0);
            tblLayers.Controls.Add(lstLayers, 0, 3);
            tblLayers.Controls.Add(flowPanelOrientation, 0, 2);
            tblLayers.Controls.Add(animationPanel, 0, 1);
            tblLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            tblLayers.Location = new System.Drawing.Point(0, 0);
            tblLayers.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            tblLayers.Name = "tblLayers";
            tblLayers.RowCount = 4;
            tblLayers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            tblLayers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            tblLayers.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblLayers.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblLayers.Size = new System.Drawing.Size(330, 331);
            tblLayers.TabIndex = 0;
            // 
            // btnReload
            // 
            btnReload.Dock = System.Windows.Forms.DockStyle.Fill;
            btnReload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnReload.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            btnReload.Location = new System.Drawing.Point(4, 3);
            btnReload.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnReload.Name = "btnReload";
            btnReload.Size = new System.Drawing.Size(322, 37);
            btnReload.TabIndex = 0;
            btnReload.Text = "Перечитать PSD";
            btnReload.UseVisualStyleBackColor = true;
            btnReload.Click += btnReload_Click;
            // 
            // lstLayers
            // 
            lstLayers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
            lstLayers.ContextMenuStrip = contextMenuLayers;
            lstLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            lstLayers.FullRowSelect = true;
            lstLayers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            lstLayers.LargeImageList = imgListLayers;
            lstLayers.Location = new System.Drawing.Point(4, 143);
            lstLayers.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            lstLayers.MultiSelect = false;
            lstLayers.Name = "lstLayers";
            lstLayers.Size = new System.Drawing.Size(322, 707);
            lstLayers.SmallImageList = imgListLayers;
            lstLayers.TabIndex = 1;
            lstLayers.UseCompatibleStateImageBehavior = false;
            lstLayers.View = System.Windows.Forms.View.Details;
            lstLayers.SelectedIndexChanged += lstLayers_SelectedIndexChanged;
            lstLayers.DoubleClick += lstLayers_DoubleClick;
            lstLayers.Resize += lstLayers_Resize;
            // 
            // columnHeader1
            // 
            columnHeader1.Width = 189;
            // 
            // contextMenuLayers
            // 
            contextMenuLayers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuContextReloadLayer, mnuContextReloadAnimatedRoot, selectLayerInPhotoshopToolStripMenuItem, DynamicMasksApplySettingsToolStripMenuItem, DynamicMasksCreationSettingsToolStripMenuItem, EditFiltersToolStripMenuItem, editRasterizationToolStripMenuItem, addRasterizationToolStripMenuItem, manageRasterizationToolStripMenuItem });
            contextMenuLayers.Name = "contextMenuLayers";
            contextMenuLayers.Size = new System.Drawing.Size(340, 202);
            contextMenuLayers.Closed += contextMenuLayers_Closed;
            contextMenuLayers.Opening += contextMenuLayers_Opening;
            // 
            // mnuContextReloadLayer
            // 
            mnuContextReloadLayer.Name = "mnuContextReloadLayer";
            mnuContextReloadLayer.Size = new System.Drawing.Size(339, 22);
            mnuContextReloadLayer.Text = "Перечитать слой (растр, блендинг, маску)";
            mnuContextReloadLayer.Click += mnuContextReloadLayer_Click;
            // 
            // mnuContextReloadAnimatedRoot
            // 
            mnuContextReloadAnimatedRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuContextReloadLayerInFrame, mnuContextAnimatedReloadLayer });
            mnuContextReloadAnimatedRoot.Name = "mnuContextReloadAnimatedRoot";
            mnuContextReloadAnimatedRoot.Size = new System.Drawing.Size(339, 22);
            mnuContextReloadAnimatedRoot.Text = "Перечитать слой (растр, блендинг, маску)";
            // 
            // mnuContextReloadLayerInFrame
            // 
            mnuContextReloadLayerInFrame.Name = "mnuContextReloadLayerInFrame";
            mnuContextReloadLayerInFrame.Size = new System.Drawing.Size(179, 22);
            mnuContextReloadLayerInFrame.Text = "In the current frame";
            mnuContextReloadLayerInFrame.Click += mnuContextReloadLayerInFrame_Click;
            // 
            // mnuContextAnimatedReloadLayer
            // 
            mnuContextAnimatedReloadLayer.Name = "mnuContextAnimatedReloadLayer";
            mnuContextAnimatedReloadLayer.Size = new System.Drawing.Size(179, 22);
            mnuContextAnimatedReloadLayer.Text = "На всех кадрах";
            mnuContextAnimatedReloadLayer.Click += mnuContextReloadLayer_Click;
            // 
            // selectLayerInPhotoshopToolStripMenuItem
            // 
            selectLayerInPhotoshopToolStripMenuItem.Name = "selectLayerInPhotoshopToolStripMenuItem";
            selectLayerInPhotoshopToolStripMenuItem.Size = new System.Drawing.Size(339, 22);
            selectLayerInPhotoshopToolStripMenuItem.Text = "Выделить слой в Photoshop";
            selectLayerInPhotoshopToolStripMenuItem.Click += selectLayerInPhotoshopToolStripMenuItem_Click;
            // 
            // DynamicMasksApplySettingsToolStripMenuItem
            // 
            DynamicMasksApplySettingsToolStripMenuItem.Name = "DynamicMasksApplySettingsToolStripMenuItem";
            DynamicMasksApplySettingsToolStripMenuItem.Size = new System.Drawing.Size(339, 22);
            DynamicMasksApplySettingsToolStripMenuItem.Text = "Параметры применения динамических масок...";
            DynamicMasksApplySettingsToolStripMenuItem.Click += DynamicMasksApplySettingsToolStripMenuItem_Click;
            // 
            // DynamicMasksCreationSettingsToolStripMenuItem
            // 
            DynamicMasksCreationSettingsToolStripMenuItem.Enabled = false;
            DynamicMasksCreationSettingsToolStripMenuItem.Name = "DynamicMasksCreationSettingsToolStripMenuItem";
            DynamicMasksCreationSettingsToolStripMenuItem.Size = new System.Drawing.Size(339, 22);
            DynamicMasksCreationSettingsToolStripMenuItem.Text = "Параметры создания динамической маски";
            DynamicMasksCreationSettingsToolStripMenuItem.Visible = false;
            DynamicMasksCreationSettingsToolStripMenuItem.Click += DynamicMasksCreationSettingsToolStripMenuItem_Click;
            // 
            // EditFiltersToolStripMenuItem
            // 
            EditFiltersToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            EditFiltersToolStripMenuItem.Name = "EditFiltersToolStripMenuItem";
            EditFiltersToolStripMenuItem.Size = new System.Drawing.Size(339, 22);
            EditFiltersToolStripMenuItem.Text = "Редактировать фильтры...";
            EditFiltersToolStripMenuItem.Click += EditFiltersToolStripMenuItem_Click;
            // 
            // editRasterizationToolStripMenuItem
            // 
            editRasterizationToolStripMenuItem.Name = "editRasterizationToolStripMenuItem";
            editRasterizationToolStripMenuItem.Size = new System.Drawing.Size(339, 22);
            editRasterizationToolStripMenuItem.Text = "Редактировать растеризацию";
            // 
            // addRasterizationToolStripMenuItem
            // 
            addRasterizationToolStripMenuItem.Name = "addRasterizationToolStripMenuItem";
            addRasterizationToolStripMenuItem.Size = new System.Drawing.Size(339, 22);
            addRasterizationToolStripMenuItem.Text = "Добавить растеризацию";
            // 
            // manageRasterizationToolStripMenuItem
            // 
            manageRasterizationToolStripMenuItem.Name = "manageRasterizationToolStripMenuItem";
            manageRasterizationToolStripMenuItem.Size = new System.Drawing.Size(339, 22);
            manageRasterizationToolStripMenuItem.Text = "Управление растеризацией";
            manageRasterizationToolStripMenuItem.Click += manageRasterizationToolStripMenuItem_Click;
            // 
            // imgListLayers
            // 
            imgListLayers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            imgListLayers.ImageSize = new System.Drawing.Size(64, 64);
            imgListLayers.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // animationPanel
            // 
            animationPanel.Controls.Add(btnReloadFrame);
            animationPanel.Controls.Add(currentFrameNumber);
            animationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            animationPanel.Location = new System.Drawing.Point(4, 43);
            animationPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            animationPanel.MaximumSize = new System.Drawing.Size(0, 31);
            animationPanel.Name = "animationPanel";
            animationPanel.Size = new System.Drawing.Size(322, 31);
            animationPanel.TabIndex = 6;
            // 
            // btnReloadFrame
            // 
            btnReloadFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            btnReloadFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnReloadFrame.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            btnReloadFrame.Location = new System.Drawing.Point(0, 0);
            btnReloadFrame.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            btnReloadFrame.Name = "btnReloadFrame";
            btnReloadFrame.Size = new System.Drawing.Size(247, 31);
            btnReloadFrame.TabIndex = 0;
            btnReloadFrame.Text = "Перечитать кадр";
            btnReloadFrame.UseVisualStyleBackColor = true;
            btnReloadFrame.Click += btnReloadFrame_Click;
            // 
            // currentFrameNumber
            // 
            currentFrameNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            currentFrameNumber.Dock = System.Windows.Forms.DockStyle.Right;
            currentFrameNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F);
            currentFrameNumber.Location = new System.Drawing.Point(247, 0);
            currentFrameNumber.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            currentFrameNumber.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            currentFrameNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            currentFrameNumber.Name = "currentFrameNumber";
            currentFrameNumber.Size = new System.Drawing.Size(75, 27);
            currentFrameNumber.TabIndex = 2;
            currentFrameNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            currentFrameNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            currentFrameNumber.ValueChanged += currentFrameNumber_ValueChanged;
            // 
            // verticalSplit
            // 
            verticalSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            verticalSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            verticalSplit.Location = new System.Drawing.Point(0, 24);
            verticalSplit.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            verticalSplit.Name = "verticalSplit";
            verticalSplit.Panel1.Controls.Add(horizontalSplit);
            verticalSplit.Panel2.Controls.Add(VerticalSplit2);
            verticalSplit.Size = new System.Drawing.Size(1456, 629);
            verticalSplit.SplitterDistance = 330;
            verticalSplit.SplitterWidth = 10;
            verticalSplit.TabIndex = 0;
            // 
            // VerticalSplit2
            // 
            VerticalSplit2.Dock = System.Windows.Forms.DockStyle.Fill;
            VerticalSplit2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            VerticalSplit2.Location = new System.Drawing.Point(0, 0);
            VerticalSplit2.Margin = new System.Windows.Forms.Padding(7, 8, 7, 8);
            VerticalSplit2.Name = "VerticalSplit2";
            VerticalSplit2.Panel1.Controls.Add(tableMain);
            VerticalSplit2.Panel2.Controls.Add(tableTestPhotos);
            VerticalSplit2.Panel2MinSize = 205;
            VerticalSplit2.Size = new System.Drawing.Size(1116, 629);
            VerticalSplit2.SplitterDistance = 666;
            VerticalSplit2.SplitterWidth = 10;
            VerticalSplit2.TabIndex = 0;
            // 
            // insertCroppedFigureToolStripMenuItem
            // 
            insertCroppedFigureToolStripMenuItem.Name = "insertCroppedFigureToolStripMenuItem";
            insertCroppedFigureToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            insertCroppedFigureToolStripMenuItem.Text = "С кадрированием по границам фигуры";
            insertCroppedFigureToolStripMenuItem.Click += insertCroppedFigureToolStripMenuItem_Click;
            // 
            // insertUncroppedFigureToolStripMenuItem
            // 
            insertUncroppedFigureToolStripMenuItem.Name = "insertUncroppedFigureToolStripMenuItem";
            insertUncroppedFigureToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            insertUncroppedFigureToolStripMenuItem.Text = "Without Crop (Canvas Size Kept Unchanged)";
            insertUncroppedFigureToolStripMenuItem.Click += insertUncroppedFigureToolStripMenuItem_Click;
            // 
            // mainMenu
            // 
            mainMenu.GripMargin = new System.Windows.Forms.Padding(2);
            mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileToolStripMenuItem, insertToolStripMenuItem, layerToolStripMenuItem, templateToolStripMenuItem, settingsToolStripMenuItem, helpToolStripMenuItem, langToolStripMenuItem, mnuTestServerUsed, newVersionAvailableToolStripMenuItem });
            mainMenu.Location = new System.Drawing.Point(0, 0);
            mainMenu.Name = "mainMenu";
            mainMenu.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            mainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            mainMenu.Size = new System.Drawing.Size(1456, 24);
            mainMenu.TabIndex = 1;
            mainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { CreateToolStripMenuItem, openToolStripMenuItem, saveToolStripMenuItem, saveAsToolStripMenuItem, changeProjectToolStripMenuItem, toolStripSeparator1, recentFilesToolStripMenuItem, toolStripSeparator6, exportTemplateAsZipMenuItem, exportTemplateAsZipWithPreviewMenuItem, toolStripSeparator7, refreshCurrentToolStripMenuItem, mnuReloadCurrentFrame, mnuReloadFrameDelays, processMultipleTestPhotosToolStripMenuItem, toolStripSeparator2, mnuExit });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            fileToolStripMenuItem.Text = "File";
            // 
            // CreateToolStripMenuItem
            // 
            CreateToolStripMenuItem.Name = "CreateToolStripMenuItem";
            CreateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            CreateToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            CreateToolStripMenuItem.Text = "Create Project";
            CreateToolStripMenuItem.Click += createProjectMenuItem_Click;
            // 
            // openToolStripMenuItem
            // 
            openToolStripMenuItem.Name = "openToolStripMenuItem";
            openToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            openToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            openToolStripMenuItem.Text = "Открыть Проект";
            openToolStripMenuItem.Click += openProjectMenuItem_Click;
            // 
            // saveToolStripMenuItem
            // 
            saveToolStripMenuItem.Enabled = false;
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            saveToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            saveToolStripMenuItem.Text = "Сохранить Проект";
            saveToolStripMenuItem.Click += saveToolStripMenuItem1_Click;
            // 
            // saveAsToolStripMenuItem
            // 
            saveAsToolStripMenuItem.Enabled = false;
            saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            saveAsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
            saveAsToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            saveAsToolStripMenuItem.Text = "Сохранить Проект и PSD Как...";
            saveAsToolStripMenuItem.Click += saveAsToolStripMenuItem_Click;
            // 
            // changeProjectToolStripMenuItem
            // 
            changeProjectToolStripMenuItem.Name = "changeProjectToolStripMenuItem";
            changeProjectToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E;
            changeProjectToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            changeProjectToolStripMenuItem.Text = "Изменить Проект";
            changeProjectToolStripMenuItem.Click += changeProjectToolStripMenuItem_Click;
            // 
            // recentFilesToolStripMenuItem
            // 
            recentFilesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripSeparatorRecentFiles, emptyRecentFilesListToolStripMenuItem });
            recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            recentFilesToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            recentFilesToolStripMenuItem.Text = "Недавно использованные";
            recentFilesToolStripMenuItem.DropDownItemClicked += recentFilesToolStripMenuItem_DropDownItemClicked;
            // 
            // toolStripSeparatorRecentFiles
            // 
            toolStripSeparatorRecentFiles.Name = "toolStripSeparatorRecentFiles";
            toolStripSeparatorRecentFiles.Size = new System.Drawing.Size(354, 6);
            // 
            // emptyRecentFilesListToolStripMenuItem
            // 
            emptyRecentFilesListToolStripMenuItem.Name = "emptyRecentFilesListToolStripMenuItem";
            emptyRecentFilesListToolStripMenuItem.Size = new System.Drawing.Size(357, 22);
            emptyRecentFilesListToolStripMenuItem.Text = "Очистить список недавно использованных файлов";
            emptyRecentFilesListToolStripMenuItem.Click += emptyRecentFilesListToolStripMenuItem_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(312, 6);
            // 
            // exportTemplateAsZipMenuItem
            // 
            exportTemplateAsZipMenuItem.Name = "exportTemplateAsZipMenuItem";
            exportTemplateAsZipMenuItem.Size = new System.Drawing.Size(315, 22);
            exportTemplateAsZipMenuItem.Text = "Export template resources as ZIP";
            exportTemplateAsZipMenuItem.Click += ExportTemplateAsZip;
            // 
            // exportTemplateAsZipWithPreviewMenuItem
            // 
            exportTemplateAsZipWithPreviewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { exportTemplateAsZipWithPreviewFromFileMenu, exportTemplateAsZipWithPreviewUseStubsMenu });
            exportTemplateAsZipWithPreviewMenuItem.Name = "exportTemplateAsZipWithPreviewMenuItem";
            exportTemplateAsZipWithPreviewMenuItem.Size = new System.Drawing.Size(315, 22);
            exportTemplateAsZipWithPreviewMenuItem.Text = "Export template resources as ZIP with preview";
            // 
            // exportTemplateAsZipWithPreviewFromFileMenu
            // 
            exportTemplateAsZipWithPreviewFromFileMenu.Name = "exportTemplateAsZipWithPreviewFromFileMenu";
            exportTemplateAsZipWithPreviewFromFileMenu.Size = new System.Drawing.Size(124, 22);
            exportTemplateAsZipWithPreviewFromFileMenu.Text = "From file";
            exportTemplateAsZipWithPreviewFromFileMenu.Click += ExportTemplateAsZipWithPreviewFromFile;
            // 
            // exportTemplateAsZipWithPreviewUseStubsMenu
            // 
            exportTemplateAsZipWithPreviewUseStubsMenu.Name = "exportTemplateAsZipWithPreviewUseStubsMenu";
            exportTemplateAsZipWithPreviewUseStubsMenu.Size = new System.Drawing.Size(124, 22);
            exportTemplateAsZipWithPreviewUseStubsMenu.Text = "Use stubs";
            exportTemplateAsZipWithPreviewUseStubsMenu.Click += ExportTemplateAsZipWithPreviewUseStubs;
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(312, 6);
            // 
            // refreshCurrentToolStripMenuItem
            // 
            refreshCurrentToolStripMenuItem.Name = "refreshCurrentToolStripMenuItem";
            refreshCurrentToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
            refreshCurrentToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            refreshCurrentToolStripMenuItem.Text = "Перечитать PSD";
            refreshCurrentToolStripMenuItem.Click += btnReload_Click;
            // 
            // mnuReloadCurrentFrame
            // 
            mnuReloadCurrentFrame.Name = "mnuReloadCurrentFrame";
            mnuReloadCurrentFrame.Size = new System.Drawing.Size(315, 22);
            mnuReloadCurrentFrame.Text = "Reparse the current frame";
            mnuReloadCurrentFrame.Click += btnReloadFrame_Click;
            // 
            // mnuReloadFrameDelays
            // 
            mnuReloadFrameDelays.Name = "mnuReloadFrameDelays";
            mnuReloadFrameDelays.Size = new System.Drawing.Size(315, 22);
            mnuReloadFrameDelays.Text = "Reparse frames delays";
            mnuReloadFrameDelays.Click += mnuReloadFrameDelays_Click;
            // 
            // processMultipleTestPhotosToolStripMenuItem
            // 
            processMultipleTestPhotosToolStripMenuItem.Enabled = false;
            processMultipleTestPhotosToolStripMenuItem.Name = "processMultipleTestPhotosToolStripMenuItem";
            processMultipleTestPhotosToolStripMenuItem.Size = new System.Drawing.Size(315, 22);
            processMultipleTestPhotosToolStripMenuItem.Text = "Обработать несколько фото...";
            processMultipleTestPhotosToolStripMenuItem.Click += processMultipleTestPhotosToolStripMenuItem_Click;
            // 
            // mnuExit
            // 
            mnuExit.Name = "mnuExit";
            mnuExit.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
            mnuExit.Size = new System.Drawing.Size(315, 22);
            mnuExit.Text = "Выход";
            mnuExit.Click += mnuExit_Click;
            // 
            // insertToolStripMenuItem
            // 
            insertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { addFrameToolStripMenuItem, AddFaceToolStripMenuItem, insertFigureToolStripMenuItem, addStickerToolStripMenuItem, addGraphicLayerToolStripMenuItem, addImageLayerToolStripMenuItem, addFaceWarpMeshToolStripMenuItem, insertOrientationToolStripMenuItem });
            insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            insertToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            insertToolStripMenuItem.Text = "Вставка";
            // 
            // addFrameToolStripMenuItem
            // 
            addFrameToolStripMenuItem.Name = "addFrameToolStripMenuItem";
            addFrameToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            addFrameToolStripMenuItem.Text = "Область вписывания типа Рамка";
            addFrameToolStripMenuItem.Click += addFrameToolStripMenuItem_Click;
            // 
            // AddFaceToolStripMenuItem
            // 
            AddFaceToolStripMenuItem.Name = "AddFaceToolStripMenuItem";
            AddFaceToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            AddFaceToolStripMenuItem.Text = "Область вписывания лица";
            AddFaceToolStripMenuItem.Click += AddFaceToolStripMenuItem_Click;
            // 
            // insertFigureToolStripMenuItem
            // 
            insertFigureToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { insertCroppedFigureToolStripMenuItem, insertUncroppedFigureToolStripMenuItem });
            insertFigureToolStripMenuItem.Name = "insertFigureToolStripMenuItem";
            insertFigureToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            insertFigureToolStripMenuItem.Text = "Область вписывания типа Фигура";
            // 
            // addStickerToolStripMenuItem
            // 
            addStickerToolStripMenuItem.Name = "addStickerToolStripMenuItem";
            addStickerToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            addStickerToolStripMenuItem.Text = "Sticker";
            addStickerToolStripMenuItem.Click += addStickerToolStripMenuItem_Click;
            // 
            // addGraphicLayerToolStripMenuItem
            // 
            addGraphicLayerToolStripMenuItem.Name = "addGraphicLayerToolStripMenuItem";
            addGraphicLayerToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.L;
            addGraphicLayerToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            addGraphicLayerToolStripMenuItem.Text = "Графический слой";
            addGraphicLayerToolStripMenuItem.Click += addGraphicLayerToolStripMenuItem_Click;
            // 
            // addImageLayerToolStripMenuItem
            // 
            addImageLayerToolStripMenuItem.Name = "addImageLayerToolStripMenuItem";
            addImageLayerToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            addImageLayerToolStripMenuItem.Text = "Изображение";
            addImageLayerToolStripMenuItem.Click += addImageLayerToolStripMenuItem_Click;
            // 
            // addFaceWarpMeshToolStripMenuItem
            // 
            addFaceWarpMeshToolStripMenuItem.Name = "addFaceWarpMeshToolStripMenuItem";
            addFaceWarpMeshToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            addFaceWarpMeshToolStripMenuItem.Text = "Face warp mesh";
            addFaceWarpMeshToolStripMenuItem.Click += AddFaceWarpMeshToolStripMenuItem_Click;
            // 
            // insertOrientationToolStripMenuItem
            // 
            insertOrientationToolStripMenuItem.Name = "insertOrientationToolStripMenuItem";
            insertOrientationToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            insertOrientationToolStripMenuItem.Text = "Template Orientation";
            insertOrientationToolStripMenuItem.Click += insertOrientationToolStripMenuItem_Click;
            // 
            // layerToolStripMenuItem
            // 
            layerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { dupMnuContextReloadLayer, dupMnuContextReloadAnimatedRoot, dupEditDisplacementMapToolStripMenuItem, mnuToggleFixedRatioModeToolStripMenuItem, dupEditFiltersToolStripMenuItem, toolStripSeparator3, DynamicMasksCreationSettingsMenubarItem, dupDynamicMasksApplySettingsToolStripMenuItem, dupDynamicPositionToolStripMenuItem, toolStripMenuItem1, dupEditRasterizationToolStripMenuItem, dupAddRasterizationToolStripMenuItem, dupManageRasterizationToolStripMenuItem, toolStripSeparator4, EditActiveLayerDispMapToolStripMenuItem, dupSelectLayerInPhotoshopToolStripMenuItem, mnuConvertUserImage });
            layerToolStripMenuItem.Name = "layerToolStripMenuItem";
            layerToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            layerToolStripMenuItem.Text = "Layer";
            layerToolStripMenuItem.DropDownOpening += layerToolStripMenuItem_DropDownOpening;
            // 
            // dupMnuContextReloadLayer
            // 
            dupMnuContextReloadLayer.Enabled = false;
            dupMnuContextReloadLayer.Name = "dupMnuContextReloadLayer";
            dupMnuContextReloadLayer.Size = new System.Drawing.Size(388, 22);
            dupMnuContextReloadLayer.Text = "Перечитать слой (растр, блендинг, маску)";
            dupMnuContextReloadLayer.Click += mnuContextReloadLayer_Click;
            // 
            // dupMnuContextReloadAnimatedRoot
            // 
            dupMnuContextReloadAnimatedRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { dupMnuContextReloadLayerInFrame, dupMnuContextAnimatedReloadLayer });
            dupMnuContextReloadAnimatedRoot.Enabled = false;
            dupMnuContextReloadAnimatedRoot.Name = "dupMnuContextReloadAnimatedRoot";
            dupMnuContextReloadAnimatedRoot.Size = new System.Drawing.Size(388, 22);
            dupMnuContextReloadAnimatedRoot.Text = "Перечитать слой (растр, блендинг, маску)";
            // 
            // dupMnuContextReloadLayerInFrame
            // 
            dupMnuContextReloadLayerInFrame.Name = "dupMnuContextReloadLayerInFrame";
            dupMnuContextReloadLayerInFrame.Size = new System.Drawing.Size(179, 22);
            dupMnuContextReloadLayerInFrame.Text = "In the current frame";
            dupMnuContextReloadLayerInFrame.Click += mnuContextReloadLayerInFrame_Click;
            // 
            // dupMnuContextAnimatedReloadLayer
            // 
            dupMnuContextAnimatedReloadLayer.Name = "dupMnuContextAnimatedReloadLayer";
            dupMnuContextAnimatedReloadLayer.Size = new System.Drawing.Size(179, 22);
            dupMnuContextAnimatedReloadLayer.Text = "На всех кадрах";
            dupMnuContextAnimatedReloadLayer.Click += mnuContextReloadLayer_Click;
            // 
            // dupEditDisplacementMapToolStripMenuItem
            // 
            dupEditDisplacementMapToolStripMenuItem.Enabled = false;
            dupEditDisplacementMapToolStripMenuItem.Name = "dupEditDisplacementMapToolStripMenuItem";
            dupEditDisplacementMapToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupEditDisplacementMapToolStripMenuItem.Text = "Включить режим деформаций";
            dupEditDisplacementMapToolStripMenuItem.Click += EditDisplacementMapToolStripMenuItem_Click;
            // 
            // mnuToggleFixedRatioModeToolStripMenuItem
            // 
            mnuToggleFixedRatioModeToolStripMenuItem.Enabled = false;
            mnuToggleFixedRatioModeToolStripMenuItem.Name = "mnuToggleFixedRatioModeToolStripMenuItem";
            mnuToggleFixedRatioModeToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            mnuToggleFixedRatioModeToolStripMenuItem.Text = "Включить режим фиксированного соотношения сторон";
            mnuToggleFixedRatioModeToolStripMenuItem.Click += ToggleFixedRatioModeToolStripMenuItem_Click;
            // 
            // dupEditFiltersToolStripMenuItem
            // 
            dupEditFiltersToolStripMenuItem.Enabled = false;
            dupEditFiltersToolStripMenuItem.Name = "dupEditFiltersToolStripMenuItem";
            dupEditFiltersToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupEditFiltersToolStripMenuItem.Text = "Редактировать фильтры...";
            dupEditFiltersToolStripMenuItem.Click += EditFiltersToolStripMenuItem_Click;
            // 
            // DynamicMasksCreationSettingsMenubarItem
            // 
            DynamicMasksCreationSettingsMenubarItem.Enabled = false;
            DynamicMasksCreationSettingsMenubarItem.Name = "DynamicMasksCreationSettingsMenubarItem";
            DynamicMasksCreationSettingsMenubarItem.Size = new System.Drawing.Size(388, 22);
            DynamicMasksCreationSettingsMenubarItem.Text = "Параметры генерации динамической маски...";
            DynamicMasksCreationSettingsMenubarItem.Click += DynamicMasksCreationSettingsToolStripMenuItem_Click;
            // 
            // dupDynamicMasksApplySettingsToolStripMenuItem
            // 
            dupDynamicMasksApplySettingsToolStripMenuItem.Name = "dupDynamicMasksApplySettingsToolStripMenuItem";
            dupDynamicMasksApplySettingsToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupDynamicMasksApplySettingsToolStripMenuItem.Text = "Параметры применения динамических масок...";
            dupDynamicMasksApplySettingsToolStripMenuItem.Click += DynamicMasksApplySettingsToolStripMenuItem_Click;
            // 
            // dupDynamicPositionToolStripMenuItem
            // 
            dupDynamicPositionToolStripMenuItem.Name = "dupDynamicPositionToolStripMenuItem";
            dupDynamicPositionToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupDynamicPositionToolStripMenuItem.Text = "Динамическая позиция...";
            dupDynamicPositionToolStripMenuItem.Click += DynamicPositionToolStripMenuItem_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(385, 6);
            // 
            // dupEditRasterizationToolStripMenuItem
            // 
            dupEditRasterizationToolStripMenuItem.Name = "dupEditRasterizationToolStripMenuItem";
            dupEditRasterizationToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupEditRasterizationToolStripMenuItem.Text = "dupEdit";
            // 
            // dupAddRasterizationToolStripMenuItem
            // 
            dupAddRasterizationToolStripMenuItem.Name = "dupAddRasterizationToolStripMenuItem";
            dupAddRasterizationToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupAddRasterizationToolStripMenuItem.Text = "dupAdd";
            // 
            // dupManageRasterizationToolStripMenuItem
            // 
            dupManageRasterizationToolStripMenuItem.Name = "dupManageRasterizationToolStripMenuItem";
            dupManageRasterizationToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupManageRasterizationToolStripMenuItem.Text = "dupManage";
            dupManageRasterizationToolStripMenuItem.Click += manageRasterizationToolStripMenuItem_Click;
            // 
            // EditActiveLayerDispMapToolStripMenuItem
            // 
            EditActiveLayerDispMapToolStripMenuItem.Name = "EditActiveLayerDispMapToolStripMenuItem";
            EditActiveLayerDispMapToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            EditActiveLayerDispMapToolStripMenuItem.Text = "Включить режим деформации для активного слоя";
            EditActiveLayerDispMapToolStripMenuItem.Click += EditActiveLayerDispMapToolStripMenuItem_Click;
            // 
            // dupSelectLayerInPhotoshopToolStripMenuItem
            // 
            dupSelectLayerInPhotoshopToolStripMenuItem.Name = "dupSelectLayerInPhotoshopToolStripMenuItem";
            dupSelectLayerInPhotoshopToolStripMenuItem.Size = new System.Drawing.Size(388, 22);
            dupSelectLayerInPhotoshopToolStripMenuItem.Text = "Выделить слой в Photoshop";
            dupSelectLayerInPhotoshopToolStripMenuItem.Click += selectLayerInPhotoshopToolStripMenuItem_Click;
            // 
            // mnuConvertUserImage
            // 
            mnuConvertUserImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuConvertUserImageToFrame, mnuConvertUserImageToFace, mnuConvertUserImageToFSQ, mnuConvertUserImageToFSQR });
            mnuConvertUserImage.Name = "mnuConvertUserImage";
            mnuConvertUserImage.Size = new System.Drawing.Size(388, 22);
            mnuConvertUserImage.Text = "Изменить тип области вписывания";
            // 
            // mnuConvertUserImageToFrame
            // 
            mnuConvertUserImageToFrame.Name = "mnuConvertUserImageToFrame";
            mnuConvertUserImageToFrame.Size = new System.Drawing.Size(284, 22);
            mnuConvertUserImageToFrame.Text = "На область тип \"рамка\"";
            mnuConvertUserImageToFrame.Click += mnuConvertUserImage_Click;
            // 
            // mnuConvertUserImageToFace
            // 
            mnuConvertUserImageToFace.Name = "mnuConvertUserImageToFace";
            mnuConvertUserImageToFace.Size = new System.Drawing.Size(284, 22);
            mnuConvertUserImageToFace.Text = "На область вписывания лица";
            mnuConvertUserImageToFace.Click += mnuConvertUserImage_Click;
            // 
            // mnuConvertUserImageToFSQ
            // 
            mnuConvertUserImageToFSQ.Name = "mnuConvertUserImageToFSQ";
            mnuConvertUserImageToFSQ.Size = new System.Drawing.Size(284, 22);
            mnuConvertUserImageToFSQ.Text = "На область фигуры без кадрирования";
            mnuConvertUserImageToFSQ.Click += mnuConvertUserImage_Click;
            // 
            // mnuConvertUserImageToFSQR
            // 
            mnuConvertUserImageToFSQR.Name = "mnuConvertUserImageToFSQR";
            mnuConvertUserImageToFSQR.Size = new System.Drawing.Size(284, 22);
            mnuConvertUserImageToFSQR.Text = "На область фигуры с кадрированием";
            mnuConvertUserImageToFSQR.Click += mnuConvertUserImage_Click;
            // 
            // templateToolStripMenuItem
            // 
            templateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { joinDocumentsToolStripMenuItem, splitDocumentsToolStripMenuItem, toolStripSeparator5, dupCurrentFrameToolStripMenuItem, tweenToolStripMenuItem, toolStripSeparator8, ShowLayerDependenciesMenuItem });
            templateToolStripMenuItem.Name = "templateToolStripMenuItem";
            templateToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            templateToolStripMenuItem.Text = "Template";
            // 
            // joinDocumentsToolStripMenuItem
            // 
            joinDocumentsToolStripMenuItem.Enabled = false;
            joinDocumentsToolStripMenuItem.Name = "joinDocumentsToolStripMenuItem";
            joinDocumentsToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            joinDocumentsToolStripMenuItem.Text = "Merge into a Single Document";
            joinDocumentsToolStripMenuItem.Click += joinDocumentsToolStripMenuItem_Click;
            // 
            // splitDocumentsToolStripMenuItem
            // 
            splitDocumentsToolStripMenuItem.Enabled = false;
            splitDocumentsToolStripMenuItem.Name = "splitDocumentsToolStripMenuItem";
            splitDocumentsToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            splitDocumentsToolStripMenuItem.Text = "Split into Separate Documents";
            splitDocumentsToolStripMenuItem.Click += splitDocumentsToolStripMenuItem_Click;
            // 
            // dupCurrentFrameToolStripMenuItem
            // 
            dupCurrentFrameToolStripMenuItem.Name = "dupCurrentFrameToolStripMenuItem";
            dupCurrentFrameToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            dupCurrentFrameToolStripMenuItem.Text = "Скопировать кадр";
            dupCurrentFrameToolStripMenuItem.Click += dupCurrentFrameToolStripMenuItem_Click;
            // 
            // tweenToolStripMenuItem
            // 
            tweenToolStripMenuItem.Name = "tweenToolStripMenuItem";
            tweenToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            tweenToolStripMenuItem.Text = "Создать промежуточные кадры...";
            tweenToolStripMenuItem.Click += tweenToolStripMenuItem_Click;
            // 
            // ShowLayerDependenciesMenuItem
            // 
            ShowLayerDependenciesMenuItem.Name = "ShowLayerDependenciesMenuItem";
            ShowLayerDependenciesMenuItem.Size = new System.Drawing.Size(258, 22);
            ShowLayerDependenciesMenuItem.Text = "Показать зависимости слоев";
            ShowLayerDependenciesMenuItem.Click += ShowLayerDependenciesClick;
            // 
            // settingsToolStripMenuItem
            // 
            settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { UseLocalProcessingToolStripMenuItem, mnuEditSettingsToolStripMenuItem });
            settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            settingsToolStripMenuItem.Size = new System.Drawing.Size(79, 20);
            settingsToolStripMenuItem.Text = "Настройки";
            // 
            // UseLocalProcessingToolStripMenuItem
            // 
            UseLocalProcessingToolStripMenuItem.Checked = true;
            UseLocalProcessingToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            UseLocalProcessingToolStripMenuItem.Name = "UseLocalProcessingToolStripMenuItem";
            UseLocalProcessingToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            UseLocalProcessingToolStripMenuItem.Text = "Использовать локальную обработку";
            UseLocalProcessingToolStripMenuItem.Click += UseLocalProcessingToolStripMenuItem_Click;
            // 
            // mnuEditSettingsToolStripMenuItem
            // 
            mnuEditSettingsToolStripMenuItem.Name = "mnuEditSettingsToolStripMenuItem";
            mnuEditSettingsToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            mnuEditSettingsToolStripMenuItem.Text = "Редактировать";
            mnuEditSettingsToolStripMenuItem.Click += mnuEditSettingsToolStripMenuItem_Click;
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuOpenHelpSite, toolStripHelpDownloadTestPhotos, toolStripMenuItem2, mnuAbout });
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            helpToolStripMenuItem.Text = "Справка";
            // 
            // mnuOpenHelpSite
            // 
            mnuOpenHelpSite.Name = "mnuOpenHelpSite";
            mnuOpenHelpSite.Size = new System.Drawing.Size(299, 22);
            mnuOpenHelpSite.Text = "Открыть справку (сайт)";
            mnuOpenHelpSite.Click += mnuOpenHelpSite_Click;
            // 
            // toolStripHelpDownloadTestPhotos
            // 
            toolStripHelpDownloadTestPhotos.Name = "toolStripHelpDownloadTestPhotos";
            toolStripHelpDownloadTestPhotos.Size = new System.Drawing.Size(299, 22);
            toolStripHelpDownloadTestPhotos.Text = "Скачать дополнительные тестовые фото";
            toolStripHelpDownloadTestPhotos.Click += toolStripHelpDownloadTestPhotos_Click;
            // 
            // mnuAbout
            // 
            mnuAbout.Name = "mnuAbout";
            mnuAbout.Size = new System.Drawing.Size(299, 22);
            mnuAbout.Text = "О программе";
            mnuAbout.Click += mnuAbout_Click;
            // 
            // langToolStripMenuItem
            // 
            langToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { langRuToolStripMenuItem, langEnToolStripMenuItem });
            langToolStripMenuItem.Name = "langToolStripMenuItem";
            langToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            langToolStripMenuItem.Text = "Язык: ru-RU";
            // 
            // langRuToolStripMenuItem
            // 
            langRuToolStripMenuItem.Checked = true;
            langRuToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            langRuToolStripMenuItem.Name = "langRuToolStripMenuItem";
            langRuToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            langRuToolStripMenuItem.Tag = UILanguage.Russian;
            langRuToolStripMenuItem.Text = "Русский ru-RU";
            langRuToolStripMenuItem.Click += langRuToolStripMenuItem_Click;
            // 
            // langEnToolStripMenuItem
            // 
            langEnToolStripMenuItem.Name = "langEnToolStripMenuItem";
            langEnToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            langEnToolStripMenuItem.Tag = UILanguage.English;
            langEnToolStripMenuItem.Text = "English en-US";
            langEnToolStripMenuItem.Click += langEnToolStripMenuItem_Click;
            // 
            // mnuTestServerUsed
            // 
            mnuTestServerUsed.ForeColor = System.Drawing.Color.ForestGreen;
            mnuTestServerUsed.Name = "mnuTestServerUsed";
            mnuTestServerUsed.Size = new System.Drawing.Size(104, 20);
            mnuTestServerUsed.Text = "Test server used:";
            mnuTestServerUsed.Visible = false;
            // 
            // newVersionAvailableToolStripMenuItem
            // 
            newVersionAvailableToolStripMenuItem.ForeColor = System.Drawing.Color.Red;
            newVersionAvailableToolStripMenuItem.Name = "newVersionAvailableToolStripMenuItem";
            newVersionAvailableToolStripMenuItem.Size = new System.Drawing.Size(136, 20);
            newVersionAvailableToolStripMenuItem.Text = "New version available!";
            newVersionAvailableToolStripMenuItem.Visible = false;
            newVersionAvailableToolStripMenuItem.Click += newVersionAvailableToolStripMenuItem_Click;
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new System.Drawing.Size(32, 19);
            // 
            // frmMain
            // 
            AllowDrop = true;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1456, 653);
            Controls.Add(verticalSplit);
            Controls.Add(mainMenu);
            GoogleAnalyticsScreenName = "MainForm";
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Name = "frmMain";
            Text = "Конструктор шаблонов PhotoTestTool2";
            Load += frmMain_Load;
            DragDrop += frmMain_DragDrop;
            DragEnter += frmMain_DragEnter;
            flowPanelOrientation.ResumeLayout(false);
            tablePropGridContainer.ResumeLayout(false);
            tableMain.ResumeLayout(false);
            flowPanelResultSwitch.ResumeLayout(false);
            flowPanelResultSwitch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)videoResult).EndInit();
            panelZoom.ResumeLayout(false);
            panelZoom.PerformLayout();
            tableZoom.ResumeLayout(false);
            tableTestPhotos.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelAddRemoveTestPhotos.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            contextMenuTestPhotos.ResumeLayout(false);
            panelProcess.ResumeLayout(false);
            panelProcess.PerformLayout();
            horizontalSplit.Panel1.ResumeLayout(false);
            horizontalSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)horizontalSplit).EndInit();
            horizontalSplit.ResumeLayout(false);
            tblLayers.ResumeLayout(false);
            tblLayers.PerformLayout();
            contextMenuLayers.ResumeLayout(false);
            animationPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)currentFrameNumber).EndInit();
            verticalSplit.Panel1.ResumeLayout(false);
            verticalSplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)verticalSplit).EndInit();
            verticalSplit.ResumeLayout(false);
            VerticalSplit2.Panel1.ResumeLayout(false);
            VerticalSplit2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)VerticalSplit2).EndInit();
            VerticalSplit2.ResumeLayout(false);
            mainMenu.ResumeLayout(false);
            mainMenu.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
