/*
 * Builds and wires up the main window: it creates the controls, then a TestTool that reports back
 * through events, then a thumbnail cache, an update checker and a custom Site for the layer
 * property grid. The form implements many provider interfaces, so it passes itself into each
 * helper it creates: the interaction provider, the error collector, TestTool, the update checker
 * and the grid Site. The order matters. CreateCache reads Tool.Project, so it only runs after the
 * TestTool construction succeeds. If that construction fails with a file or access error, the
 * constructor stops early and the form closes as soon as it loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.Properties;
using PhotoTestTool2.Core.UI;
using static PhotoTestTool2.CustomUI.PreviewControl;
using PhotoTestTool2.Core;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.Methods.Reflection;
using ControlLibrary;
using ControlLibrary.Windows;
using SystemDialogs;
using PhotoTestTool2.UpdateChecker;
using Path = System.IO.Path;
using CoreUI.GoogleAnalytics;

#nullable enable

namespace PhotoTestTool2
{
    public sealed partial class frmMain : GATrackedForm, IParentWindowProviderWinForms, IErrorCollector, IUserInteractionProvider, IMessageBoxProvider, IFileSelectionService, IShowInExplorer, IUpdaterUiProvider, IImageProvider, IItemsProvider<TemplateImageLayerInfo>, IItemsProviderEx<GradientMap>
    {
        /// <summary>
        /// Wraps this form as the parent window for dialogs; the constructor also hands it to
        /// MethodFactory.UserInteractionProvider.
        /// </summary>
        private readonly UserInteractionProviderWinForms userInteractionProvider;
        /// <summary>
        /// Built with this form passed as its owner during construction.
        /// </summary>
        private readonly ProcessingErrorCollector processingErrorsCollector;
        /// <summary>
        /// Assigned an empty list in the constructor, but only when TestTool was created without a
        /// caught exception.
        /// </summary>
        private List<TemplateLayerInfoBase> layersImagesInfo;
        private ResultExporter? resultExporter = null;
        /// <summary>
        /// Command-line arguments, stored exactly as received before anything else runs in the
        /// constructor.
        /// </summary>
        private readonly string[] applicationArgs;
        private TemplateOrientation orientationMask;
        /// <summary>
        /// Created by CreateCache in a "cache" subfolder of the project's DataBasePath; unassigned
        /// if the constructor returned early.
        /// </summary>
        private ThumbnailCache thumbnailCache;
        /// <summary>
        /// Set to this form in the constructor.
        /// </summary>
        private IWin32Window MessagesOwner;
        /// <summary>
        /// 27 logical units passed through getDpiAwareValue once at construction; readonly, so it
        /// does not follow later DPI changes.
        /// </summary>
        private readonly int AnimationControlsRowHeight;
        /// <summary>
        /// Read live from the checkbox on each access, so no cached copy can go stale.
        /// </summary>
        private bool FiltrationEnabled => checkBoxFilterTestPhotos.Checked;
        private Form? currentForm;
        /// <summary>
        /// Starts hidden and is placed in the middle of lstTestPhotos by the constructor;
        /// AnchorStyles.None keeps it at the same relative position when the list resizes.
        /// </summary>
        private readonly Label lblDropToAddTestPhotos = new Label
        {
            AutoSize = true,
            Anchor = AnchorStyles.None,
            BorderStyle = BorderStyle.Fixed3D,
            TextAlign = ContentAlignment.MiddleCenter,
            Visible = false,
        };
        private IResultPlot? currentResultPlot;
        private readonly UpdateChecker.UpdateChecker updateChecker;
        private Image? picPreviewPreviousImage;

        /// <summary>
        /// Designer-held component container and controls, all created by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer? components;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.ListView lstLayers;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CreateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshCurrentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ImageList imgListLayers;
        private System.Windows.Forms.ImageList imgListTestPhotos;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.RadioButton radioSquare;
        private System.Windows.Forms.RadioButton radioStories;
        private System.Windows.Forms.RadioButton radioHorizontal;
        private System.Windows.Forms.RadioButton radioVertical;
        private System.Windows.Forms.RadioButton radioUniversal;
        private System.Windows.Forms.Button btnProcessAll;
        private System.Windows.Forms.Button btnProcessSelected;
        private System.Windows.Forms.Button btnAddTestPhoto;
        private System.Windows.Forms.PropertyGrid gridLayerProps;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnRemoveTestPhoto;
        private System.Windows.Forms.Panel panelAddRemoveTestPhotos;
        private System.Windows.Forms.RadioButton radioShowSource;
        private System.Windows.Forms.Label lblSplitter3;
        private System.Windows.Forms.RadioButton radioShowResult;
        private ControlLibrary.ZoomControl trackBarZoom;
        private PhotoTestTool2.CustomUI.PictureResultPlot pictureResult;
        private ControlLibrary.VideoResultPlot videoResult;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.Button btnExportResults;
        private System.Windows.Forms.ContextMenuStrip contextMenuLayers;
        private System.Windows.Forms.ToolStripMenuItem mnuContextReloadLayer;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenHelpSite;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.ToolStripMenuItem EditFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeProjectToolStripMenuItem;
        private PhotoTestTool2.CustomListView lstTestPhotos;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox checkBoxFilterTestPhotos;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UseLocalProcessingToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTipCheckBoxFilterTestPhotos;
        private System.Windows.Forms.ToolStripMenuItem toolStripHelpDownloadTestPhotos;
        private System.Windows.Forms.ToolStripMenuItem dupMnuContextReloadLayer;
        private System.Windows.Forms.ToolStripMenuItem dupEditFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dupEditDisplacementMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFrameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddFaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addStickerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditActiveLayerDispMapToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private PhotoTestTool2.CustomUI.ToolStripFilters filterPanel;
        private System.Windows.Forms.ToolStripDropDownButton filterToolStripButton;
        private ControlLibrary.MenuStripEx mainMenu;
        private PhotoTestTool2.CustomUI.ToolStripEx toolStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuEditSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addGraphicLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processMultipleTestPhotosToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableZoom;
        private System.Windows.Forms.Panel panelZoom;
        private System.Windows.Forms.ContextMenuStrip contextMenuTestPhotos;
        private System.Windows.Forms.ToolStripMenuItem processMultipleTestPhotosContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertOrientationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem joinDocumentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitDocumentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertCroppedFigureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertUncroppedFigureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DynamicMasksApplySettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dupDynamicMasksApplySettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem langToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem langRuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem langEnToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTipAsPhone;
        private System.Windows.Forms.Panel animationPanel;
        private System.Windows.Forms.Button btnReloadFrame;
        private System.Windows.Forms.NumericUpDown currentFrameNumber;
        private System.Windows.Forms.TableLayoutPanel tblLayers;
        private System.Windows.Forms.ToolStripMenuItem dupCurrentFrameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuReloadCurrentFrame;
        private System.Windows.Forms.ToolStripMenuItem mnuContextReloadAnimatedRoot;
        private System.Windows.Forms.ToolStripMenuItem mnuContextReloadLayerInFrame;
        private System.Windows.Forms.ToolStripMenuItem mnuContextAnimatedReloadLayer;
        private System.Windows.Forms.ToolStripMenuItem dupMnuContextReloadAnimatedRoot;
        private System.Windows.Forms.ToolStripMenuItem dupMnuContextReloadLayerInFrame;
        private System.Windows.Forms.ToolStripMenuItem dupMnuContextAnimatedReloadLayer;
        private System.Windows.Forms.ToolStripMenuItem tweenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DynamicMasksCreationSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DynamicMasksCreationSettingsMenubarItem;
        private System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emptyRecentFilesListToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorRecentFiles;
        private System.Windows.Forms.ToolStripMenuItem editRasterizationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRasterizationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageRasterizationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dupEditRasterizationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dupAddRasterizationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dupManageRasterizationToolStripMenuItem;
        private ControlLibrary.ZoomModesControl.ZoomModesControl zoomModesControl1;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem exportTemplateAsZipWithPreviewMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem insertFigureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addImageLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dupSelectLayerInPhotoshopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectLayerInPhotoshopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newVersionAvailableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dupDynamicPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuReloadFrameDelays;
        private System.Windows.Forms.RadioButton radioShowPreviousResult;
        private System.Windows.Forms.Label lblSplitter4;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertUserImage;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertUserImageToFrame;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertUserImageToFace;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertUserImageToFSQ;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertUserImageToFSQR;
        private System.Windows.Forms.ToolStripMenuItem mnuTestServerUsed;
        private System.Windows.Forms.ToolStripMenuItem exportTemplateAsZipMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportTemplateAsZipWithPreviewFromFileMenu;
        private System.Windows.Forms.ToolStripMenuItem exportTemplateAsZipWithPreviewUseStubsMenu;
        private System.Windows.Forms.ToolStripMenuItem addFaceWarpMeshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowLayerDependenciesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnuToggleFixedRatioModeToolStripMenuItem;
        private System.Windows.Forms.SplitContainer verticalSplit;
        private System.Windows.Forms.SplitContainer VerticalSplit2;
        private System.Windows.Forms.SplitContainer horizontalSplit;
        private System.Windows.Forms.Label lblSplitter1;
        private System.Windows.Forms.Label lblSplitter5;

        /// <summary>
        /// True when the orientation filter menu item is unchecked, meaning no orientation is
        /// filtered out; it is re-read on every access.
        /// </summary>
        bool ProcessAllOrientations => !filterPanel.FilterMenu.filterByOrientation.Checked;
        /// <summary>
        /// Assigned only in the constructor; it stays unassigned if TestTool's constructor throws
        /// one of the two caught exceptions.
        /// </summary>
        public TestTool Tool { get; }

        /// <summary>
        /// Defaults to true for every new form.
        /// </summary>
        bool shouldValidateTemplateBeforeProcessing = true;


        /// <summary>
        /// Constructs the window in a fixed order: first language and controls, then helpers, then
        /// TestTool, then the cache and the other objects that depend on it.
        /// </summary>
        public frmMain(string[] args)
        {
            applicationArgs = args;
            // Runs before InitializeComponent and LocalizeComponent, ahead of any control
            // creation.
            RestoreUILanguageFromSettings();
            InitializeComponent();
            // Must follow InitializeComponent because it resizes image lists and a splitter that
            // only exist after it.
            HandleHighDpi();
            // The cast picks the IParentWindowProviderWinForms view of this form for the
            // provider's constructor.
            userInteractionProvider = new UserInteractionProviderWinForms((IParentWindowProviderWinForms)this);
            processingErrorsCollector = new ProcessingErrorCollector(this);
            // Centers the label inside the list's client area; for example, a 400-wide list and a
            // 120-wide label give Left = (400 - 120) / 2 = 140.
            lblDropToAddTestPhotos.Left = (lstTestPhotos.ClientSize.Width - lblDropToAddTestPhotos.ClientSize.Width) / 2;
            lblDropToAddTestPhotos.Top = (lstTestPhotos.ClientSize.Height - lblDropToAddTestPhotos.ClientSize.Height) / 2;
            // Adding the label to the list's own Controls makes it a child drawn on top of the
            // list instead of beside it.
            lstTestPhotos.Controls.Add(lblDropToAddTestPhotos);
            LocalizeComponent();
            lstTestPhotos.ShowItemToolTips = true;

            // The form cannot close itself while it is still being constructed. This handler shows
            // the error, removes the normal frmMain_Load handler and subscribes one that closes
            // the form on Load. Removing a handler that was never added has no effect.
            Action<Exception> FatalErrorInTestTool = (Exception e) =>
            {
                ShowErrorMessageBox(e.Message, null);
                this.Load -= new System.EventHandler(this.frmMain_Load);
                this.Load += (_, __) => this.Close();
            };

            // Only IOException and UnauthorizedAccessException are caught here; any other
            // exception from TestTool propagates out of the constructor.
            try
            {
                // TestTool gets this form as its host and a RestoreDocumentsWin that is also tied
                // to this form.
                Tool = new TestTool(this, new CustomUI.RestoreDocumentsWin(this));
                // Subscribed right after construction, so events raised inside TestTool's own
                // constructor are not seen here.
                Tool.PropertyChanged += new PropertyChangedEventHandler(testTool_PropertyChanged);
                Tool.TPLDisplayElement += new TestTool.TPLDisplayElementHandler(OnTPLDisplayElement);
                Tool.ProcessingFinished += new TestTool.ProcessingFinishedHandler(AfterProcessing);
                Tool.ProcessingSettingsChanged += TestTool_ProcessingSettingsChanged;

            }
            catch (IOException e)
            {
                FatalErrorInTestTool(e);
                // Returning leaves thumbnailCache, updateChecker, layersImagesInfo and the plots
                // unset. Load then closes the form before they are used.
                return;
            }
            catch (UnauthorizedAccessException e)
            {
                FatalErrorInTestTool(e);
                return;
            }

            // Depends on Tool being assigned, because it reads Tool.Project for the cache path and
            // the grid Site.
            CreateCache();
            updateChecker = new UpdateChecker.UpdateChecker(this);
            // Registers the form's interaction provider with MethodFactory's shared
            // UserInteractionProvider.
            MethodFactory.UserInteractionProvider.SetTarget(userInteractionProvider);
            MessagesOwner = this;
            layersImagesInfo = new List<TemplateLayerInfoBase>();
            AnimationControlsRowHeight = getDpiAwareValue(27);

            // The plots are initialized before SetCurrentPlot selects the picture plot as the
            // starting one.
            InitProcessingResultPlots();
            SetCurrentPlot(PlotResult.Picture, null, null);
            // Copies the saved fixed-zoom setting into the control once; later changes arrive
            // through SettingsChanged.
            zoomModesControl1.FixZoomMode = PhotoTestTool2.Properties.Settings.Default.FixZoomModeEnabled;
            // подпишемся, чтобы можно было отслеживать изменения в настройках в текущем сессии
            PhotoTestTool2.Properties.Settings.Default.PropertyChanged += SettingsChanged;
            // Zoom controls start disabled.
            panelZoom.Enabled = false;

            // TypeDescriptor.AddAttributes applies to the Color type for the whole process, so
            // every PropertyGrid gets this editor and PttColorConverter for Color values. Color?
            // receives the editor but not the converter.
            TypeDescriptor.AddAttributes(typeof(Color), new EditorAttribute(typeof(PropertyGridColorEditor), typeof(System.Drawing.Design.UITypeEditor)));
            TypeDescriptor.AddAttributes(typeof(Color), new TypeConverterAttribute(typeof(PttColorConverter)));
            TypeDescriptor.AddAttributes(typeof(Color?), new EditorAttribute(typeof(PropertyGridColorEditor), typeof(System.Drawing.Design.UITypeEditor)));
        }

        /// <summary>
        /// Scales both image lists from logical to device units with LogicalToDeviceUnits. For
        /// example, 64x64 thumbnails on a 150% display become 96x96. It then resets the layer list
        /// and the horizontal splitter.
        /// </summary>
        private void HandleHighDpi()
        {
            imgListTestPhotos.ImageSize = this.LogicalToDeviceUnits(imgListTestPhotos.ImageSize);
            imgListLayers.ImageSize = this.LogicalToDeviceUnits(imgListLayers.ImageSize);

            // Collapses the layer list's height to zero, then puts the horizontal splitter at half
            // the container height; for example, 600 gives 300.
            lstLayers.Height = 0;
            horizontalSplit.SplitterDistance = horizontalSplit.Height / 2;
        }

        /// <summary>
        /// Runs when TestTool reports changed processing settings. It resets the template and UI
        /// state, then updates the test-server menu item.
        /// </summary>
        private void TestTool_ProcessingSettingsChanged(object sender, EventArgs e)
        {
            ResetTemplateAndUIState(true);
            // The item is visible only while the session setting says to use the test processing
            // host. Its text is a localized prefix followed by the host name from the saved
            // settings.
            mnuTestServerUsed.Visible = Properties.SessionSettings.Default.UseTestProcessingHost;
            mnuTestServerUsed.Text = StringResources.frmMainMnuTestServerUsedText + Properties.Settings.Default.TestProcessingHost;
        }

        /// <summary>
        /// Handles changes to the saved settings made during the session. It reacts only to
        /// FixZoomModeEnabled, whose name nameof turns into the string "FixZoomModeEnabled", and
        /// ignores every other property.
        /// </summary>
        private void SettingsChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PhotoTestTool2.Properties.Settings.FixZoomModeEnabled)) 
                zoomModesControl1.FixZoomMode = PhotoTestTool2.Properties.Settings.Default.FixZoomModeEnabled;
        }

        /// <summary>
        /// Creates the thumbnail cache under the project's database path and replaces the property
        /// grid's Site. The new Site is built from this form, passed three times, the cache, the
        /// grid, the project and the grid's name. It must run after Tool is assigned.
        /// </summary>
        private void CreateCache()
        {
            thumbnailCache = new ThumbnailCache(Path.Combine(Tool.Project.DataBasePath, "cache"));

            var site = new CustomSite(this, this, this, thumbnailCache, this.gridLayerProps, Tool.Project, this.gridLayerProps.Name);
            // Replacing the Site gives the grid and its editors the objects collected in
            // CustomSite in place of the designer-assigned site.
            this.gridLayerProps.Site = site;
        }
    }
}
