/*
 * Drives the main form's preview pane, its test-photo list, its orientation radio buttons and its
 * startup sequence. The object shown in the preview is kept in currentResultPlot.Tag. The
 * SetXxxForPreview and UpdatePreviewImage methods compare against that tag, then load either the
 * source image or a processed result, depending on which radio button is checked.
 * refreshTestImagesPane rebuilds the photo list through the orientation and subsize filters, which
 * UpdateFilter keeps in sync with the project's subsizes. frmMain_Load runs every check and
 * initialization step behind a splash screen, and only then queues the greeting dialog.
 * testTool_PropertyChanged maps tool property names to the matching UI refreshes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using ControlLibrary;
using CoreUI.GoogleAnalytics;
using CoreUI.Windows;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.GoogleAnalytics;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using PhotoTestTool2.UpdateChecker;
using Photoshop;
using SixLabors.ImageSharp;
using SystemDialogs;
using Image = System.Drawing.Image;
using Size = SixLabors.ImageSharp.Size;
using PhotoshopInterop.Windows;

namespace PhotoTestTool2
{
	public sealed partial class frmMain : GATrackedForm, IParentWindowProviderWinForms, IErrorCollector
	{
		/// <summary>
		/// Picks the current or the previous processed result. When its path is unset or it is a
		/// video, the path string goes straight to SetCurrentPlot as Video or Picture content.
		/// Otherwise the file is loaded as a picture, and the source file's name is used in any
		/// error message. Returns false only when that load fails with an IOException.
		/// </summary>
		private bool LoadProcessedImage(TestImageInfo imageInfo, bool previous = false)
		{
			// && binds tighter than ||, so this reads as (current wanted and current unset) or
			// (previous wanted and previous unset).
			var isProcessedImagePathUnset = !previous && !imageInfo.ProcessedImagePathSet || previous && !imageInfo.PreviousProcessedImagePathSet;
			(string processedImagePath, bool isVideo) = previous ? (imageInfo.PreviousProcessedImagePath, imageInfo.PreviousProcessedImageIsVideo)
				: (imageInfo.ProcessedImagePath, imageInfo.ProcessedImageIsVideo);

			if (isProcessedImagePathUnset || isVideo)
			{
				this.SetCurrentPlot(isVideo ? PlotResult.Video : PlotResult.Picture, processedImagePath, imageInfo);

				return true;
			}
			else
			{
				return this.LoadPreviewImage(processedImagePath, imageInfo, Path.GetFileName(imageInfo.Path));
			}
		}

		/// <summary>
		/// Loads the file, optionally passes it through the transformer, and shows the result with
		/// the given tag, so later calls can tell what is on screen. Only IOException is caught and
		/// turned into a message built from name, path and the exception text. Any other exception
		/// propagates to the caller.
		/// </summary>
		private bool LoadPreviewImage(string path, object tag, string name, IImageTransformer<Image> imgTransformer = null)
		{
			try
			{
				Image img = ImageUtils.LocklessLoadImage(path);
				if (imgTransformer != null)
				{
					img = imgTransformer.Transform(img);
				}

				SetCurrentPlot(PlotResult.Picture, img, tag);

				return true;
			}
			catch (IOException e)
			{
				ShowErrorMessageBox(string.Format(Properties.StringResources.MainFormMBFailed2LoadPreviewFmt3, name, path, e.Message));

				return false;
			}
		}

		/// <summary>
		/// Does nothing if this layer is already the plot's tag. In source mode it loads the
		/// layer's image through the layer overload. In result modes it only retags the plot. A
		/// null layer blanks the preview only when a layer is currently shown, so a displayed test
		/// image is left alone.
		/// </summary>
		private void SetLayerForPreview(PhotoTestTool2.TemplateExport.TemplateLayerInfoBase layerInfo)
		{
			if (!ReferenceEquals(currentResultPlot.Tag, layerInfo))
			{
				if (layerInfo != null)
				{
					if (radioShowSource.Checked)
					{
						this.LoadPreviewImage(layerInfo);
					}
					else if (radioShowResult.Checked || radioShowPreviousResult.Checked)
					{
						// Only the tag changes here; the picture already on screen stays until
						// something reloads it.
						this.currentResultPlot.Tag = layerInfo;
					}
				}
				else
				{
					//removes previous image from the preview
					if (currentResultPlot.Tag is PhotoTestTool2.TemplateExport.TemplateLayerInfoBase)
					{
						this.SetCurrentPlot(PlotResult.Blank, null, null);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors SetLayerForPreview for test images. Whether the previous or the current result
		/// is loaded is taken from radioShowPreviousResult, not from the prev argument.
		/// </summary>
		private void SetTestImageForPreview(TestImageInfo imageInfo, bool prev = false)
		{
			if (!ReferenceEquals(currentResultPlot.Tag, imageInfo))
			{
				if (imageInfo != null)
				{
					if (radioShowSource.Checked)
					{
						this.LoadPreviewImage(imageInfo);
					}
					else if (radioShowResult.Checked || radioShowPreviousResult.Checked)
					{
						this.LoadProcessedImage(imageInfo, this.radioShowPreviousResult.Checked);
					}
				}
				else
				{
					//removes previous image from the preview
					if (currentResultPlot.Tag is TestImageInfo)
					{
						this.SetCurrentPlot(PlotResult.Blank, null, null);
					}
				}
			}
		}

		/// <summary>
		/// Reloads whatever the plot's tag refers to, but only while that object is still selected
		/// in its list view; otherwise the preview is left as it is. A tag of any other type, null
		/// included, blanks the plot.
		/// </summary>
		private void UpdatePreviewImage()
		{
			object selectedInPreview = this.currentResultPlot.Tag;

			if (selectedInPreview is TemplateExport.TemplateLayerInfoBase layer)
			{
				// The layer branch ignores the source/result radio buttons and always reloads
				// through the layer overload.
				bool isSelected = this.lstLayers.Items.Cast<ListViewItem>().Any(i => ReferenceEquals(i.Tag, layer) && i.Selected == true);

				if (isSelected)
				{
					this.LoadPreviewImage(layer);

					return;
				}
			}
			else
			{
				if (selectedInPreview is TestImageInfo image)
				{
					// test image may have it's state changed by processing the template
					// so that the image is not applicable to some layers
					// therefore, if the image is not selected in this very moment then the preview update is skipped

					if (radioShowSource.Checked)
					{
						bool isSelected = this.lstTestPhotos.Items.Cast<ListViewItem>().Any(i => ReferenceEquals(i.Tag, image) && i.Selected == true);

						if (isSelected)
						{
							LoadPreviewImage(image);

							return;
						}
					}
					else if (radioShowResult.Checked || radioShowPreviousResult.Checked)
					{
						bool isSelected = this.lstTestPhotos.Items.Cast<ListViewItem>().Any(i => ReferenceEquals(i.Tag, image) && i.Selected == true);

						if (isSelected)
						{
							LoadProcessedImage(image, this.radioShowPreviousResult.Checked);
						}
					}
				}
				else
				{
					SetCurrentPlot(PlotResult.Blank, null, null);
				}
			}
		}

		/// <summary>
		/// Builds a filter such as "Image files|*.jpg;*.png|All files|*.*" from the supported
		/// extensions, so the extensions ".jpg" and ".png" become "*.jpg;*.png". Several files can
		/// be picked at once, and the dialog is disposed by the using block.
		/// </summary>
		private void btnAddTestPhoto_Click(object sender, System.EventArgs e)
		{
			using (var openFileDialog = new OpenFileDialog())
			{
				var nonexhaustiveFilter = $"Image files|{string.Join(';', PhotoTestTool2.Core.TestTool.TestPhotosSupportedExtensions.Select(ext => "*" + ext))}|All files|*.*";

				openFileDialog.Filter = nonexhaustiveFilter;

				openFileDialog.Multiselect = true;

				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.LoadTestPhotos(openFileDialog.FileNames);
				}
			}
		}

		/// <summary>
		/// Runs under the wait cursor and asks the tool for thumbnails sized like the image list's
		/// images. The list is rebuilt only when at least one photo actually loaded.
		/// </summary>
		void LoadTestPhotos(IEnumerable<string> fileNames)
		{
			this.RunWithWaitCursor(() =>
			{
				// Converts the System.Drawing size into the ImageSharp Size that the using alias
				// names here.
				var requestedPreviewSize = new Size(this.imgListTestPhotos.ImageSize.Width, this.imgListTestPhotos.ImageSize.Height);

				var loadedCount = this.Tool.LoadTestPhotos(fileNames, requestedPreviewSize);

				if (loadedCount > 0)
				{
					this.refreshTestImagesPane();
				}
			});
		}

		/// <summary>
		/// Stores each button's orientation in its Tag, so SwitchToFirstAvailableOrientation can
		/// turn a button back into an enum value. This has to run before that method, which
		/// frmMain_Load ensures.
		/// </summary>
		private void initOrientationRadioTags()
		{
			radioHorizontal.Tag = TemplateExport.TemplateOrientation.Horizontal;
			radioVertical.Tag = TemplateExport.TemplateOrientation.Vertical;
			radioSquare.Tag = TemplateExport.TemplateOrientation.Square;
			radioStories.Tag = TemplateExport.TemplateOrientation.Strip;
			radioUniversal.Tag = TemplateExport.TemplateOrientation.Universal;
		}

		/// <summary>
		/// Buttons are tested in a fixed order, and the first checked one wins. If none is checked
		/// the result is Universal, the same as when Universal itself is checked.
		/// </summary>
		private TemplateExport.TemplateOrientation getSelectedOrientation()
		{
			if (radioHorizontal.Checked)
			{
				return TemplateExport.TemplateOrientation.Horizontal;
			}
			if (radioVertical.Checked)
			{
				return TemplateExport.TemplateOrientation.Vertical;
			}
			if (radioSquare.Checked)
			{
				return TemplateExport.TemplateOrientation.Square;
			}
			if (radioStories.Checked)
			{
				return TemplateExport.TemplateOrientation.Strip;
			}
			if (radioUniversal.Checked)
			{
				return TemplateExport.TemplateOrientation.Universal;
			}
			return TemplateExport.TemplateOrientation.Universal;
		}

		/// <summary>
		/// Keeps the enabled buttons in the order Horizontal, Vertical, Square, Stories, Universal.
		/// If the requested orientation's button is among them, the value is returned unchanged.
		/// Otherwise the first enabled button is checked and its orientation returned. Example:
		/// Horizontal requested but disabled, with Vertical and Universal enabled, gives Vertical.
		/// With nothing enabled, the input comes back untouched.
		/// </summary>
		private TemplateExport.TemplateOrientation SwitchToFirstAvailableOrientation(TemplateExport.TemplateOrientation selectedOrientation)
		{
			var rbtnList = new[] { radioHorizontal, radioVertical, radioSquare, radioStories, radioUniversal }.
				Where(x => x.Enabled).
				ToList();

			// There is no enabled orientation
			if (rbtnList.Count == 0)
			{
				return selectedOrientation;
			}

			// Unboxing the Tag needs initOrientationRadioTags to have run, because unboxing a null
			// Tag to the enum throws NullReferenceException.
			var idx = rbtnList.FindIndex(x => (TemplateExport.TemplateOrientation)x.Tag == selectedOrientation);
			var isSelectedOrientationEnabled = idx != -1;

			if (!isSelectedOrientationEnabled)
			{
				var firstEnabledRadioButton = rbtnList.First();

				// Setting Checked can raise this button's CheckedChanged event before the method
				// returns.
				firstEnabledRadioButton.Checked = true;

				selectedOrientation = (TemplateExport.TemplateOrientation)firstEnabledRadioButton.Tag;
			}

			return selectedOrientation;
		}

		/// <summary>
		/// Allowed only when the layer list is empty or holds just the null-tagged placeholder; in
		/// every other case it throws. It then adds a grey placeholder item with no tag and gives
		/// the property grid an empty handler.
		/// </summary>
		private void makeEmptyLayersListView()
		{
			if (lstLayers.Items.Count > 0 &&
				!(lstLayers.Items.Count == 1 && lstLayers.Items[0].Tag == null))
			{
				throw new System.Exception("list is not empty");
			}


			var item = new ListViewItem(Properties.StringResources.MainFormNoLayersPSD)
			{
				ForeColor = SystemColors.GrayText
			};

			lstLayers.Items.Add(item);
			gridLayerProps.SelectedObject = new EmptyPropertyGridHandler();
		}

		/// <summary>
		/// A failed Photoshop check, component check or path check sends its analytics, calls Exit
		/// and returns. The finally block still closes the splash, but the closing "success" event
		/// and the greeting are skipped. On success, the main window is set up, a project is
		/// opened, and the UI is refreshed from the loaded state.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			GA.StartupEvent.Send("startup");

			using (var splashScreen = new SplashScreen())
			{
				try
				{
					// Initial initialization: photoshop check, updates check
					splashScreen.Show(this);

					splashScreen.SetStatus(Properties.StringResources.MainFormSplashStatusPhotoshop);
					// Messages raised during startup are owned by the splash, which sits in front
					// of the still-hidden main window.
					this.MessagesOwner = splashScreen;

					// Not awaited: the call returns at its first incomplete await and startup
					// carries on. ConfigureAwait(true) brings the continuation back to the UI
					// thread, where the menu item can be shown.
					this.CheckForUpdates();

					if (this.Tool.CheckPhotoshop(() => splashScreen.Activate()) == false)
					{
						ApplicationExtensions.Exit();
						return;
					}

					splashScreen.SetStatus(Properties.StringResources.MainFormSplashStatusPhotoshopComponents);

					// Check Photoshop accessibility
					if (PS.AllInstancesCanBeCreated() == false)
					{
						var exceptionMessage = "Can't instantiate some parts of Photoshop in AllInstancesCanBeCreated";

						GA.StartupEvent.Send("exception", "When trying to get Photoshop", exceptionMessage);
						ShowErrorMessageBox(Properties.StringResources.MainFormMBCantInstantiateComponent);
						GA.SendException(exceptionMessage, true);
						ApplicationExtensions.Exit();

						return;
					}

					// Check current path for bad charactes
					if (WorkerPathValid(out var givenWorkerPath) == false)
					{
						// The path checked is the directory of the running executable.
						var exceptionMessage = "Worker path is invalid";

						GA.StartupEvent.Send("exception", "Worker path is invalid.");
						ShowErrorMessageBox(string.Format(Properties.StringResources.MainFormMBWorkerPathIsInvalidFmt, givenWorkerPath));
						GA.SendException(exceptionMessage, givenWorkerPath, true);
						ApplicationExtensions.Exit();

						return;
					}

					// Main window initialization
					splashScreen.SetStatus(Properties.StringResources.MainFormSplashStatusMainWindow);

					lstTestPhotos.StartTimer();

					initOrientationRadioTags();
					makeEmptyLayersListView();

					// Load mock test image
					splashScreen.SetStatus(Properties.StringResources.MainFormSplashStatusTestPhotos);
					// Default photos are loaded before the orientation buttons' enabled state is
					// computed.
					this.Tool.LoadDefaultTestPhotos(new Size(this.imgListTestPhotos.ImageSize.Width, this.imgListTestPhotos.ImageSize.Height));
					SetOrientationButtonsEnableState();

					// Both are static events of those editor types, and both go to the same
					// handler.
					PhotoTestTool2.Methods.MethodCollectionEditorV2.CollectionChanged += this.MethodCollectionEditorV2_CollectionChanged;
					PhotoTestTool2.CustomUI.RasterizationManagerForm.CollectionChanged += this.MethodCollectionEditorV2_CollectionChanged;

					this.FormClosing += frmMain_FormClosing;
					this.FormClosed += frmMain_FormClosed;

					// Load PSD / Project
					splashScreen.SetStatus(Properties.StringResources.MainFormSplashStatusProject);

					// The first command-line argument, if any, is opened as a project; otherwise
					// the tool tries the project that belongs to the active PSD.
					if (applicationArgs.Length > 0)
					{
						Tool.OpenProject(applicationArgs[0]);
					}
					else
					{
						Tool.TryToOpenProjectForActivePSD();
					}

					// Last minute preparations
					splashScreen.SetStatus(Properties.StringResources.MainFormSplashStatusFinalPreparations);

					SendStartupStats();

					toolStrip1.Renderer = new CustomUI.ToolStripRenderer();
					// Mono's system renderer draws no ticks in the menus, and each drop-down keeps its own renderer.
					if (Type.GetType("Mono.Runtime") != null)
					{
						foreach (ToolStripMenuItem menu in mainMenu.Items.OfType<ToolStripMenuItem>())
						{
							menu.DropDown.RenderMode = ToolStripRenderMode.Professional;
						}
					}

					// Filter defaults: orientation filtering on, subsize filtering off, with its
					// combo box disabled to match.
					filterPanel.FilterMenu.filterByOrientation.Checked = true;
					filterPanel.FilterMenu.filterBySubsize.Checked = false;
					filterPanel.FilterMenu.SubsizesComboBox.Enabled = false;

					// do not close the menu when clicking inside the filterPanel
					filterPanel.FilterMenu.filterByOrientation.CheckedChanged += this.RefreshTestImagesPanelOnEvent;
					filterPanel.FilterMenu.filterBySubsize.CheckedChanged += this.FilterBySubsizeCheckChanged;
					filterPanel.FilterMenu.SubsizesComboBox.SelectedIndexChanged += this.RefreshTestImagesPanelOnEvent;
					// Cancel is assigned on every closing attempt, so the drop-down stays open
					// exactly while the filter menu reports IsDroppedDown.
					filterToolStripButton.DropDown.Closing += (a, args) => args.Cancel = this.filterPanel.FilterMenu.IsDroppedDown;
					UpdateAnimationControls();
					UpdateFilter();

					// The refreshes run after the project and test photos are loaded, so they read
					// the final state.
					UpdateUIOnProjectChange();
					refreshTestImagesPane();
					UpdateUILanguageMenu();
					UpdateUIOnLayerSelectionChange();
					UpdateRecentFilesMenu();
					UpdateLayersViewColumnWidth();
					currentResultPlot.Text = Properties.StringResources.MainFormImagePreviewStub;
					// The saved default is copied to the menu item first, and the processing flag
					// is then taken from the menu item.
					UseLocalProcessingToolStripMenuItem.Checked = Properties.Settings.Default.UseLocalProcessingByDefault;
					Tool.Processing.UseLocalProcessing = UseLocalProcessingToolStripMenuItem.Checked;
				}
				finally
				{
					// Runs on every exit path, early returns included, giving message ownership
					// back to the main form before the splash closes.
					this.MessagesOwner = this;
					splashScreen.Close();
					this.Activate();
				}
			}
			// Reached only when no early return happened. BeginInvoke queues the greeting, so it
			// runs after Load returns and the message loop picks it up.
			GA.StartupEvent.Send("success");

			// Only after splash screen is dismissed

			this.BeginInvoke(new MethodInvoker(ShowGreetingsFormIfNeeded));
		}

		/// <summary>
		/// The menu item is shown only when a version comes back; on null nothing changes.
		/// </summary>
		private async Task CheckForUpdates()
		{
			var version = await this.updateChecker.CheckForUpdatesAsync(false).ConfigureAwait(true);

			if (version is not null)
			{
				this.newVersionAvailableToolStripMenuItem.Visible = true;
			}
		}

		/// <summary>
		/// The directory is returned through the out parameter even when the check fails, so the
		/// error message can show it.
		/// </summary>
		private bool WorkerPathValid(out string workerPath)
		{
			var givenWorkerPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			workerPath = givenWorkerPath;

			return SharedInstallPathValidation.SharedPathLogic.InstallPathValid(givenWorkerPath);
		}

		/// <summary>
		/// Shown only for a temporary project and while the "do not show" setting is off.
		/// Photoshop's open documents are counted first, which may start a new Photoshop instance;
		/// any exception there silently skips the greeting. Open and create close it only when they
		/// succeed; parsing a PSD always closes it.
		/// </summary>
		private void ShowGreetingsFormIfNeeded()
		{
			var project = this.Tool.Project;
			var set = Properties.Settings.Default;

			if (project.IsTemporary == false)
			{
				return;
			}

			if (set.DoNotShowGreetingsForm == true)
			{
				return;
			}

			// The using declaration disposes the form at method exit, so the return inside the
			// catch disposes it too.
			using var greeting = new GreetingsForm();

			var documentsCount = 0;

			try
			{
				PsAppStore.BorrowApplication(shouldStartNewInstanceIfNotStarted: true, application =>
				{
					documentsCount = application.Documents.Count;
				});
			}
			catch (Exception)
			{
				return;
			}

			// currentForm is set only once the greeting is really going to be shown, and is
			// cleared after the dialog ends.
			this.currentForm = greeting;

			greeting.StartPosition = FormStartPosition.CenterParent;

			greeting.openProjectButton.Click += (a, b) =>
			{
				if (ProposeOpenProject() == true)
				{
					greeting.Close();
				}
			};

			greeting.createProjectButton.Click += (a, b) =>
			{
				if (CreateProject() == true)
				{
					greeting.Close();
				}
			};

			greeting.parsePSDButton.Click += (a, b) =>
			{
				btnReload_Click(a, b);
				greeting.Close();
			};

			greeting.OpenRecent += (a, b) =>
			{
				var path = b.FilePath;

				if (string.IsNullOrEmpty(path))
				{
					return;
				}

				// project was captured when the method began, so a recent entry naming the open
				// project's file, ignoring case, is skipped without setting Success.
				if (project is not null && path.Equals(project.FilePath, StringComparison.OrdinalIgnoreCase))
				{
					return;
				}

				b.Success = ProposeOpenProject(path);

				if (b.Success == true)
				{
					greeting.Close();
				}
			};

			greeting.DragEnter += (a, b) => MyDragEnter(b);
			greeting.DragDrop += (a, b) => MyDragDrop(b);

			// PSD parsing is offered only when Photoshop has at least one open document.
			greeting.parsePSDButton.Enabled = documentsCount > 0;
			greeting.AllowDrop = true;

			this.MessagesOwner = greeting;
			greeting.ShowDialog(this);
			this.MessagesOwner = this;
			// Mono reports this form's controls disabled while the greeting is modal, so a project
			// opened from it found no enabled orientation; its layers are listed again now.
			refreshLayerPane();

			// The opt-out is saved only when the user ticked it; otherwise the greeting can appear
			// again at the next start.
			if (greeting.DoNotShowAgain == true)
			{
				set.DoNotShowGreetingsForm = true;
				set.Save();
			}

			this.currentForm = null;
		}

		/// <summary>
		/// RecentFiles matches exactly. Any name starting with "Project", such as
		/// "Project.Subsizes", updates the UI when a project exists. The cache and exporter are
		/// rebuilt only for "Project" itself (the length check passes only for that name) or
		/// "Project.FilePath". A null PropertyName reaches StartsWith and throws.
		/// </summary>
		void testTool_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if ("RecentFiles".Equals(e.PropertyName, StringComparison.Ordinal))
			{
				UpdateRecentFilesMenu();
			}
			else if (e.PropertyName.StartsWith("Project", StringComparison.Ordinal))
			{
				if (this.Tool.Project != null)
				{
					if (e.PropertyName.Length <= "Project".Length || e.PropertyName == "Project.FilePath")
					{
						CreateCache();

						this.resultExporter = new ResultExporter(this.userInteractionProvider, this.Tool.Project);
					}

					UpdateUIOnProjectChange();
				}
			}
			else if ("Template".Equals(e.PropertyName, StringComparison.Ordinal))
			{
				// On a template change, PSD form data is cleared and the menus and layer pane are
				// rebuilt. Then the filter, the photo list and the state of every test image are
				// reset, in that order.
				ClearPsdFormData();
				UpdateAnimationControls();
				UpdateTemplateSplitJoinMenu();
				UpdateLayerDependenciesMenu();
				refreshLayerPane(null);
				this.UpdateFilter();
				refreshTestImagesPane();
				ResetTemplateAndUIState(true);
				UpdateMultiPhotoFormButton();
			}
		}

		/// <summary>
		/// StartNew with an async lambda yields a Task&lt;Task&gt;; nothing awaits either one, and
		/// any failure of the hit is swallowed inside the lambda.
		/// </summary>
		private static void SendStartupStats()
		{
			Task.Factory.StartNew(async () =>
			{
				try
				{
					await HitInformerStats.SendHit(6380);
				}
				catch (Exception)
				{
				}
			});
		}

		/// <summary>
		/// The frame index is read before the reset and used after it. Only images relevant to the
		/// selected orientation are reset. Each user image's methods are written into the project,
		/// then sprites are refreshed for that frame and the selected layer without animations, and
		/// the preview is reloaded.
		/// </summary>
		private void HandleMethodListChangedByEditor(IEnumerable<TemplateExport.TemplateUserImageInfo> userImages)
		{
			var frameIndexForReload = this.CurrentFrameIndex;
			ResetTemplateAndUIState(allOrientations: false);

			foreach (var userImageInfo in userImages)
			{
				TemplateExport.DataSavers.ProjectMethodSaver.UpdateMethodsInfo(userImageInfo, this.Tool.Project);
			}
			
			this.Tool.UpdateSpritesInResources(getAnimations: false,
				frame: this.Tool.Template.Frames[frameIndexForReload], layer: GetSelectedTemplateLayer());

			UpdatePreviewImage();
		}

		void MethodCollectionEditorV2_CollectionChanged(object sender, MethodCollectionChangedArgs e)
		{
			this.HandleMethodListChangedByEditor(e.UserImages);
		}

		/// <summary>
		/// Remembers the first selected image, then clears and refills the list inside
		/// BeginUpdate/EndUpdate. With filtering off, every image is listed. Otherwise an image
		/// must pass the orientation test (all orientations, a matching orientation, or Universal
		/// selected) and the subsize test (filter off, or the selected size equals the image's
		/// computed subsize). Selection is restored by reference.
		/// </summary>
		void refreshTestImagesPane()
		{
			int selectedIndex = -1;
			TestImageInfo selectedImage = null;

			if (this.lstTestPhotos.SelectedItems.Count > 0)
			{
				selectedImage = this.lstTestPhotos.SelectedItems[0].Tag as TestImageInfo;
			}

			this.lstTestPhotos.BeginUpdate();
			this.lstTestPhotos.Items.Clear();

			var project = Tool.Project;
			var orientation = this.getSelectedOrientation();
			var selectedSubsize = this.filterPanel.FilterMenu.SubsizesComboBox.SelectedItem as PhotoTestTool2.Core.TestTool.SubsizeInfo;
			var filteredBySubsize = this.filterPanel.FilterMenu.filterBySubsize.Checked;
			var projectSubsizesEnabled = project != null && project.Subsizes.Enabled && project.Subsizes.Count > 0;
			var newIndex = 0;

			foreach (var image in this.Tool.TestImages)
			{
				// A negative subsize means the image matches none of them, and the tooltip then
				// shows the original-size label.
				var smallerSubsize = this.Tool.GetSubsize(image.Width, image.Height);

				if (this.FiltrationEnabled == false || ((this.ProcessAllOrientations || image.Orientation == orientation || orientation == TemplateExport.TemplateOrientation.Universal) && (!filteredBySubsize || selectedSubsize.size == smallerSubsize)))
				{
					var fileInfo = new FileInfo(image.Path);
					var imgKey = image.Path;
					// Thumbnails are keyed by full path and added only once, so list entries with
					// equal paths share one thumbnail.
					ListViewItem item = this.lstTestPhotos.Items.Add(new ListViewItem(fileInfo.Name, imgKey));

					if (this.imgListTestPhotos.Images.ContainsKey(imgKey) == false)
					{
						this.imgListTestPhotos.Images.Add(imgKey, image.Thumbnail.ToBitmap());
					}

					if (projectSubsizesEnabled == false)
					{
						// With subsizes off the tooltip is only the dimensions, for example
						// "1200x800".
						item.ToolTipText = $"{image.Width}x{image.Height}";
					}
					else
					{
						if (smallerSubsize < 0)
						{
							item.ToolTipText = $"{image.Width}x{image.Height} ({Properties.StringResources.MainFormOriginalSize})";
						}
						else
						{
							item.ToolTipText = $"{image.Width}x{image.Height} ({Properties.StringResources.MainFormSubsize}: {smallerSubsize})";
						}
					}

					item.Tag = image;

					if (image == selectedImage)
					{
						selectedIndex = newIndex;
					}

					++newIndex;
				}
			}

			this.lstTestPhotos.EndUpdate();

			// No item is selected at this point, so Process Selected starts disabled; Process All
			// needs at least one listed photo.
			this.btnProcessSelected.Enabled = false;

			if (this.lstTestPhotos.Items.Count == 0)
			{
				this.btnProcessAll.Enabled = false;
				this.btnRemoveTestPhoto.Enabled = false;
				this.SetCurrentPlot(PlotResult.Blank, null, null);
			}
			else
			{
				this.btnProcessAll.Enabled = true;
			}

			this.RefreshExportResultsButton();

			if (selectedIndex >= 0)
			{
				this.lstTestPhotos.Items[selectedIndex].Selected = true;
				this.lstTestPhotos.Items[selectedIndex].Focused = true;
			}

			// The preview is reset before UpdatePreviewImage reads the plot's tag.
			this.SetCurrentPlot(PlotResult.Picture, null, null);
			this.UpdatePreviewImage();
		}

		void RefreshExportResultsButton()
		{
			btnExportResults.Enabled = Tool.AnyImageProcessed();

		}

		/// <summary>
		/// Confirms with the selected count before removing anything. Each chosen image is removed
		/// from the tool, its thumbnail dropped by path key, and the image disposed. Only the
		/// tool's collection changes inside the loop, so SelectedItems stays stable until the list
		/// is rebuilt.
		/// </summary>
		private void btnRmTestPhoto_Click(object sender, System.EventArgs e)
		{
			if (lstTestPhotos.SelectedIndices.Count == 0)
			{
				return;
			}

			var question = string.Format(Properties.StringResources.MainFormMBDeletePhotosFmt1, this.lstTestPhotos.SelectedIndices.Count);
			var answer = CustomUI.BlinkingMessageBox.Show(this, question, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			if (answer == DialogResult.Cancel)
			{
				return;
			}

			foreach (var myObject in this.lstTestPhotos.SelectedItems)
			{
				var item = (ListViewItem)myObject;
				TestImageInfo image = item.Tag as TestImageInfo;

				Tool.TestImages.Remove(image);
				this.imgListTestPhotos.Images.RemoveByKey(image.Path);
				image.Dispose();
			}

			this.refreshTestImagesPane();

			this.lstTestPhotos.SelectedIndices.Clear();
		}

		/// <summary>
		/// Rebuilds the subsize combo from the project. "Original" leads only when subsizes exist,
		/// and the old choice is matched by size value, since every item is new. Example: sizes 800
		/// and 400 with 400 chosen gives Original, 800, 400, with 400 selected again. If the old
		/// size is gone, the first item is chosen.
		/// </summary>
		void UpdateFilter()
		{
			var cb = filterPanel.FilterMenu.SubsizesComboBox;
			var oldSelectedSubsize = cb.SelectedItem as PhotoTestTool2.Core.TestTool.SubsizeInfo;
			PhotoTestTool2.Core.TestTool.SubsizeInfo newSelectedSubsize = null;

			cb.Items.Clear();

			var project = Tool.Project;

			if (project != null && project.Subsizes.Enabled == true)
			{
				if (project.Subsizes.Count > 0)
				{
					cb.Items.Add(PhotoTestTool2.Core.TestTool.SubsizeInfo.OriginalSubsize);
				}

				foreach (var size in project.Subsizes)
				{
					var elem = new PhotoTestTool2.Core.TestTool.SubsizeInfo()
					{
						size = size
					};

					cb.Items.Add(elem);

					if (oldSelectedSubsize != null && oldSelectedSubsize.size == size)
					{
						newSelectedSubsize = elem;
					}
				}
			}

			var filterMenu = filterPanel.FilterMenu;

			filterMenu.filterBySubsize.Enabled = cb.Items.Count > 0;
			// &= clears Checked whenever the checkbox became disabled, and leaves it alone
			// otherwise.
			filterMenu.filterBySubsize.Checked &= filterMenu.filterBySubsize.Enabled;
			cb.Enabled = filterMenu.filterBySubsize.Enabled && filterMenu.filterBySubsize.Checked;

			if (newSelectedSubsize == null && cb.Items.Count > 0)
			{
				cb.SelectedIndex = 0;
			}
			else
			{
				// Reached with a match or with an empty combo; in the empty case the selection is
				// cleared to null.
				cb.SelectedItem = newSelectedSubsize;
			}
		}

		/// <summary>
		/// The PSD is parsed first, so the filter and the multi-photo button see the new template.
		/// </summary>
		private void btnReload_Click(object sender, System.EventArgs e)
		{
			this.ParseEntirePSD();
			this.UpdateFilter();
			UpdateMultiPhotoFormButton();
		}

		private void ResetTemplateAndUIState(bool allOrientations = true)
		{
			ResetTemplateUploadState();
			ResetTestImagesState(allOrientations);
		}

		/// <summary>
		/// Both flags make the next processing run upload and validate the template again.
		/// </summary>
		private void ResetTemplateUploadState()
		{
			this.Tool.Processing.ShouldUploadTemplateAgain = true;
			this.shouldValidateTemplateBeforeProcessing = true;
		}

		/// <summary>
		/// An image is reset when every orientation is requested, when it matches the selected
		/// orientation, when Universal is selected, or when its orientation is not a flag in
		/// orientationMask. A reset image returns to the default view state and is allowed to push
		/// again; the export button is then re-evaluated.
		/// </summary>
		private void ResetTestImagesState(bool allOrientations)
		{
			var selectedOrientation = this.getSelectedOrientation();

			foreach (var image in this.Tool.TestImages)
			{
				if (allOrientations || image.Orientation == selectedOrientation || selectedOrientation == TemplateExport.TemplateOrientation.Universal || !orientationMask.HasFlag(image.Orientation))
				{
					// If the template after processing was loaded, then it can override images states for these layers
					// we need to set the state to state_default to make sure allowed layers will be run for corresponding
					// test images
					image.ViewState = TestImageInfo.State.Default;
					image.PushAllowed = true;
				}
			}

			this.RefreshExportResultsButton();
		}

	}
}
