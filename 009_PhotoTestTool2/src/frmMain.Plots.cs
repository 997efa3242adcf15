/*
 * Drives the main form's result preview and keeps menus and captions in step with the loaded
 * project. SetCurrentPlot makes either the picture or the video plot the current plot and
 * re-applies the zoom. The trackbar and the zoom-mode control push zoom into that plot, and the
 * plots' zoom events push it back to the trackbar once InitProcessingResultPlots has subscribed
 * them; DeInitProcessingResultPlots undoes that subscription. The Update* methods read
 * Tool.Project and Tool.Template to enable menu items, and the selection handler and
 * LoadPreviewImage overloads route test photos and layers into the preview.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ControlLibrary;
using ZoomModesControl = ControlLibrary.ZoomModesControl;
using CoreUI.GoogleAnalytics;
using CoreUI.Windows;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using static PhotoTestTool2.CustomUI.PreviewControl;
using PhotoTestTool2.Images;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.OrientationManager;
using SystemDialogs;
using Timer = System.Windows.Forms.Timer;
using PhotoTestTool2.UpdateChecker;

namespace PhotoTestTool2
{
	public sealed partial class frmMain : GATrackedForm, IParentWindowProviderWinForms, IErrorCollector, IUserInteractionProvider,
		IMessageBoxProvider, IFileSelectionService, IShowInExplorer, IUpdaterUiProvider, IImageProvider, IItemsProvider<TemplateImageLayerInfo>,
		IItemsProviderEx<GradientMap>
	{
		/// <summary>
		/// Fills every caption, tooltip and menu text from StringResources. Several items are
		/// assigned twice, and the later assignment is the one shown. For example,
		/// DynamicMasksCreationSettingsMenubarItem ends with the generation-settings string set
		/// near the end of the menu block, not the display-name string set above it.
		/// </summary>
		private void LocalizeComponent()
		{
			this.btnReload.Text = StringResources.MainFormParsePSD;

			this.radioVertical.Text = StringResources.MainFormOrientationVertical;
			this.radioHorizontal.Text = StringResources.MainFormOrientationHorizontal;
			this.radioSquare.Text = StringResources.MainFormOrientationSquare;
			this.radioStories.Text = StringResources.MainFormOrientationStories;
			this.radioUniversal.Text = StringResources.MainFormOrientationUniversal;

			this.btnReloadFrame.Text = StringResources.MainFormButtonReparseFrame;

			this.zoomModesControl1.Captions.FitButtonText = StringResources.MainFormButtonFit;
			this.zoomModesControl1.Captions.PhoneButtonText = StringResources.MainFormZoomAsMobileText;
			this.zoomModesControl1.Captions.PhoneButtonTooltip = StringResources.MainFormZoomAsMobileTooltipText;

			this.radioShowResult.Text = StringResources.MainFormShowResult;
			this.radioShowSource.Text = StringResources.MainFormShowLayersAndTestPhotos;
			this.radioShowPreviousResult.Text = StringResources.MainFormShowPreviousResult;

			this.cancelButton.Text = StringResources.FormButtonCancel;

			this.btnAddTestPhoto.Text = StringResources.FormButtonAdd;
			this.btnRemoveTestPhoto.Text = StringResources.FormButtonDelete;
			this.checkBoxFilterTestPhotos.Text = StringResources.MainFormCheckFilterPhotos;
			this.processMultipleTestPhotosContextMenuItem.Text = StringResources.MainFormMenuItemProcessMultiplePhotos;

			this.btnExportResults.Text = StringResources.MainFormButtonExportResults;
			this.btnProcessAll.Text = StringResources.MainFormButtonProcessAll;
			this.btnProcessSelected.Text = StringResources.MainFormButtonProcessSelected;
			// A chained assignment, so all four reload items (plain and animated-root, plus their
			// dup copies) get the same text.
			this.mnuContextReloadLayer.Text =
				this.mnuContextReloadAnimatedRoot.Text = 
				this.dupMnuContextReloadLayer.Text =
				this.dupMnuContextReloadAnimatedRoot.Text = StringResources.MainFormMenuItemReloadLayer;
			this.mnuContextReloadLayerInFrame.Text = this.dupMnuContextReloadLayerInFrame.Text = StringResources.MainFormMenuItemReloadLayerInCurrentFrame;
			this.mnuContextAnimatedReloadLayer.Text = this.dupMnuContextAnimatedReloadLayer.Text = StringResources.MainFormMenuItemReloadLayerInAllFrames;
			this.DynamicMasksApplySettingsToolStripMenuItem.Text = this.dupDynamicMasksApplySettingsToolStripMenuItem.Text = StringResources.MainFormLayerMenuDynamiMaskApplySettingsMenuitem;
			this.DynamicMasksCreationSettingsToolStripMenuItem.Text =
				this.DynamicMasksCreationSettingsMenubarItem.Text =
					StringResources.UserImageDynamicMaskGenerationSettingsDisplayName;
			this.EditFiltersToolStripMenuItem.Text = dupEditFiltersToolStripMenuItem.Text = StringResources.MainFormMenuItemEditFilters;
			this.filterToolStripButton.ToolTipText = StringResources.MainFormButtonFilterSettings;

			this.fileToolStripMenuItem.Text = StringResources.MainFormMenuItemFile;
			this.CreateToolStripMenuItem.Text = StringResources.MainFormMenuItemCreateProject;
			this.openToolStripMenuItem.Text = StringResources.MainFormMenuItemOpenProject;
			this.saveToolStripMenuItem.Text = StringResources.MainFormMenuItemSaveProject;
			this.saveAsToolStripMenuItem.Text = StringResources.MainFormMenuItemSaveAsProject;
			this.changeProjectToolStripMenuItem.Text = StringResources.MainFormMenuItemEditProject;
			this.recentFilesToolStripMenuItem.Text = StringResources.RecentProjects;
			this.emptyRecentFilesListToolStripMenuItem.Text = StringResources.MainFormRecentFilesClear;
			this.refreshCurrentToolStripMenuItem.Text = StringResources.MainFormParsePSD;
			this.mnuReloadCurrentFrame.Text = StringResources.MainFormReloadCurrentFrameMenuItem;
			this.mnuReloadFrameDelays.Text = StringResources.MainFormReloadFramesDelaysMenuItem;
			this.exportTemplateAsZipMenuItem.Text = StringResources.MainFormMenuItemExportAsZip;
			this.exportTemplateAsZipWithPreviewMenuItem.Text = StringResources.MainFormMenuItemExportAsZipWithPreview;
			this.exportTemplateAsZipWithPreviewUseStubsMenu.Text = StringResources.MainFormMenuItemExportAsZipWithPreviewUseStubs;
			this.exportTemplateAsZipWithPreviewFromFileMenu.Text = StringResources.MainFormMenuItemExportAsZipWithPreviewFromFile;
			this.processMultipleTestPhotosToolStripMenuItem.Text = StringResources.MainFormMenuItemProcessMultiplePhotos;
			this.mnuExit.Text = StringResources.MainFormMenuItemQuit;

			this.insertToolStripMenuItem.Text = StringResources.MainFormMenuItemInsert;
			this.addFrameToolStripMenuItem.Text = StringResources.MainFormMenuItemFrameRegion;
			this.AddFaceToolStripMenuItem.Text = StringResources.MainFormMenuItemFaceRegion;
			this.insertCroppedFigureToolStripMenuItem.Text =
				StringResources.MainFormMenuItemFigureRegionCropped;
			this.insertUncroppedFigureToolStripMenuItem.Text =
				StringResources.MainFormMenuItemFigureRegionCanvasSize;
			this.addStickerToolStripMenuItem.Text = StringResources.MainFormMenuItemSticker;
			this.addGraphicLayerToolStripMenuItem.Text = StringResources.MainFormMenuItemGraphicLayer;
			this.addImageLayerToolStripMenuItem.Text = StringResources.ImageLayerName;
			this.addFaceWarpMeshToolStripMenuItem.Text = StringResources.LayerTypeNameFaceWarpMesh;
			this.insertOrientationToolStripMenuItem.Text = StringResources.MainFormMenuItemTemplateOrientation;
			this.layerToolStripMenuItem.Text = StringResources.MainFormMenuItemLayer;
			this.mnuContextReloadLayer.Text = this.dupMnuContextReloadLayer.Text = StringResources.MainFormMenuItemReloadLayer;
			this.mnuContextReloadAnimatedRoot.Text = this.dupMnuContextReloadAnimatedRoot.Text = StringResources.MainFormMenuItemReloadLayer;
			this.mnuContextReloadLayerInFrame.Text = this.dupMnuContextReloadLayerInFrame.Text = StringResources.MainFormMenuItemReloadLayerInCurrentFrame;
			this.mnuContextAnimatedReloadLayer.Text = this.dupMnuContextAnimatedReloadLayer.Text = StringResources.MainFormMenuItemReloadLayerInAllFrames;
			this.dupEditDisplacementMapToolStripMenuItem.Text = StringResources.MainFormMenuItemEnableDM;
			this.mnuToggleFixedRatioModeToolStripMenuItem.Text = StringResources.MainFormMenuItemEnableFixedRatio;
			this.dupEditFiltersToolStripMenuItem.Text = StringResources.MainFormMenuItemEditFilters;
			this.DynamicMasksCreationSettingsMenubarItem.Text = StringResources.MainFormLayerMenuDynamiMaskGenerationSettingsMenuitem;
			this.dupDynamicMasksApplySettingsToolStripMenuItem.Text = StringResources.MainFormLayerMenuDynamiMaskApplySettingsMenuitem;
			this.dupDynamicPositionToolStripMenuItem.Text = StringResources.MainFormMenuItemDynamicPosition;
			this.EditActiveLayerDispMapToolStripMenuItem.Text = StringResources.MainFormMenuItemEnableDistortion4AL;

			this.templateToolStripMenuItem.Text = StringResources.MainFormMenuItemTemplate;
			this.joinDocumentsToolStripMenuItem.Text = StringResources.MainFormMenuItemJoin;
			this.splitDocumentsToolStripMenuItem.Text = StringResources.MainFormMenuItemSplitOrientation;
			this.dupCurrentFrameToolStripMenuItem.Text = StringResources.MainFormMenuItemDupFrame;
			this.tweenToolStripMenuItem.Text = StringResources.MainFormMenuItemTweenFrames;
			this.ShowLayerDependenciesMenuItem.Text = StringResources.MainFormMenuItemDependenciesScheme;

			this.settingsToolStripMenuItem.Text = StringResources.MainFormMenuItemSettings;
			this.UseLocalProcessingToolStripMenuItem.Text = StringResources.MainFormMenuItemUseLocalProcessing;
			this.mnuEditSettingsToolStripMenuItem.Text = StringResources.MainFormMenuSettingsEdit;

			this.helpToolStripMenuItem.Text = StringResources.MainFormMenuItemHelp;
			this.mnuOpenHelpSite.Text = StringResources.MainFormMenuItemOpenOnlineHelp;
			this.toolStripHelpDownloadTestPhotos.Text = StringResources.MainFormMenuItemDownloadAdditionalPhotos;
			this.mnuAbout.Text = StringResources.MainFormMenuItemAbout;

			this.insertFigureToolStripMenuItem.Text = StringResources.MainFormMenuItemFigureRegion;

			this.manageRasterizationToolStripMenuItem.Text = this.dupManageRasterizationToolStripMenuItem.Text = StringResources.ManageRasterizations;
			this.addRasterizationToolStripMenuItem.Text = this.dupAddRasterizationToolStripMenuItem.Text = StringResources.RasterizationManagerForm_AddRasterization;
			this.editRasterizationToolStripMenuItem.Text = this.dupEditRasterizationToolStripMenuItem.Text = StringResources.EditRasterization;
			this.selectLayerInPhotoshopToolStripMenuItem.Text = this.dupSelectLayerInPhotoshopToolStripMenuItem.Text = StringResources.SelectLayerInPhotoshop;

			this.mnuConvertUserImage.Text = StringResources.MainForm_LocalizeComponent_ChangeUserPhotoRegionTypeTo;
			this.mnuConvertUserImageToFace.Text = StringResources.MainForm_LocalizeComponent_ChangeUserPhotoRegionTypeToFace;
			this.mnuConvertUserImageToFrame.Text = StringResources.MainForm_LocalizeComponent_ChangeUserPhotoRegionTypeToFrame;
			this.mnuConvertUserImageToFSQ.Text = StringResources.MainForm_LocalizeComponent_ChangeUserPhotoRegionTypeToFigure;
			this.mnuConvertUserImageToFSQR.Text = StringResources.MainForm_LocalizeComponent_ChangeUserPhotoRegionTypeToFigureCropped;
			this.newVersionAvailableToolStripMenuItem.Text = StringResources.NewVersionAvailableToolstripMenuText;
			this.lblDropToAddTestPhotos.Text = StringResources.MainFormDropToAddTestPhotoLabelText;
		}

		/// <summary>
		/// Makes the picture or video plot the current plot. Blank and Picture both use
		/// pictureResult, and any other enum value leaves currentResultPlot as it was. A missing
		/// plot control throws ArgumentException rather than leaving no current plot.
		/// </summary>
		private void SetCurrentPlot(PlotResult result, object source = null, object tag = null)
		{
			IResultPlot previousPlot = this.currentResultPlot;
			switch (result)
			{
				// Blank shows a stub text: the result stub in either result mode, otherwise the
				// image stub, but only when the plot holds no result. Source and Tag are cleared
				// here, then overwritten below with the passed arguments, which default to null.
				case PlotResult.Blank:
					if (this.pictureResult != null)
					{
						this.currentResultPlot = this.pictureResult;
						if (this.radioShowResult.Checked || this.radioShowPreviousResult.Checked)
						{
							this.currentResultPlot.Text = StringResources.MainFormResultPreviewStub;
						}
						else if (!this.currentResultPlot.HasResult())
						{
							this.currentResultPlot.Text = StringResources.MainFormImagePreviewStub;
						}
						this.currentResultPlot.Source = null;
						this.currentResultPlot.Tag = null;
					}
					else
					{
						throw new ArgumentException("Plot undefined");
					}
					break;
				case PlotResult.Picture:
					if (this.pictureResult != null)
					{
						this.currentResultPlot = this.pictureResult;
					}
					else
					{
						throw new ArgumentException("Plot undefined");
					}
					break;
				case PlotResult.Video:
					if (this.videoResult != null)
					{
						this.currentResultPlot = this.videoResult;
					}
					else
					{
						throw new ArgumentException("Plot undefined");
					}
					break;
			}

			// Zoom controls are usable only when both a source and a tag were passed, so a Blank
			// call with defaults greys them out.
			this.panelZoom.Enabled = (tag != null) && (source != null);

			// The new plot starts displaying before the zoom is applied and before the previous
			// plot is stopped, so one plot is always active during the switch.
			currentResultPlot.StartDisplay();
			currentResultPlot.Tag = tag;

			// Re-applies the user's zoom to the new plot. A fixed mode (fit, 1:1 or phone) is
			// replayed; otherwise the trackbar value is used, which also resets the mode to None.
			if (this.zoomModesControl1.FixZoomMode)
			{
				this.zoomModesControl1_ZoomModeChanged(this, EventArgs.Empty);
			}
			else
			{
				this.trackBarZoom_Scroll(this, EventArgs.Empty);
			}
			// Source is assigned after zooming, so the zoom settings are already in place when the
			// plot receives its content.
			currentResultPlot.Source = source;

			// The old plot is stopped and emptied only when it is a different control.
			// Re-selecting the same plot keeps the Source and Tag just set.
			if ((previousPlot != null) && (previousPlot != currentResultPlot))
			{
				previousPlot.StopDisplay();
				previousPlot.Source = null;
				previousPlot.Tag = null;
			}
		}

		/// <summary>
		/// Scales a pixel size by the screen DPI relative to 96. For example, at 144 DPI the scale
		/// is 1.5, so 10 becomes 15. Math.Round rounds halves to even, so at 120 DPI 5 * 1.25 =
		/// 6.25 becomes 6.
		/// </summary>
		private int getDpiAwareValue(int value)
		{
			return (int)Math.Round(value * this.getDisplayItemsScale());
		}

		private float getDisplayItemsScale()
		{
			// Uses the larger of the horizontal and vertical DPI, so non-square DPI scales up
			// rather than down.
			Graphics g = this.CreateGraphics();
			return Math.Max(g.DpiX, g.DpiY) / 96F;
		}

		/// <summary>
		/// Applies the trackbar value as the plot's zoom. 100 is the value the 1:1 mode uses. Any
		/// manual zoom cancels the active fit, 1:1 or phone mode by setting the mode to None.
		/// </summary>
		private void trackBarZoom_Scroll(object sender, EventArgs e)
		{
			this.currentResultPlot.Zoom(this.trackBarZoom.Value);
			this.zoomModesControl1.ZoomMode = ZoomModesControl.ZoomModes.None;
		}

		/// <summary>
		/// Maps the selected zoom mode onto the current plot. SetPixelRatio is a fixed zoom of 100.
		/// None has no case, so it leaves the zoom untouched.
		/// </summary>
		private void zoomModesControl1_ZoomModeChanged(object sender, EventArgs e)
		{
			switch (this.zoomModesControl1.ZoomMode)
			{
				case ZoomModesControl.ZoomModes.Fit:
					this.currentResultPlot.ZoomToFit();
					break;
				case ZoomModesControl.ZoomModes.SetPixelRatio:
					this.currentResultPlot.Zoom(100);
					break;
				case ZoomModesControl.ZoomModes.PhoneBorder:
					this.currentResultPlot.ZoomAsPhone();
					break;
			}
		}

		/// <summary>
		/// Unsubscribes both plots from the zoom-changed handler and must pair with
		/// InitProcessingResultPlots. Removal with a new delegate works because delegates compare
		/// equal by target and method.
		/// </summary>
		private void DeInitProcessingResultPlots()
		{
			IResultPlot plot1 = this.videoResult;
			IResultPlot plot2 = this.pictureResult;
			plot1.PlotZoomChanged -= new EventHandler<ControlLibrary.PttEventArgs.ZoomChangedArgs>(this.ProcessingResultPlot_ZoomChanged);
			plot2.PlotZoomChanged -= new EventHandler<ControlLibrary.PttEventArgs.ZoomChangedArgs>(this.ProcessingResultPlot_ZoomChanged);
		}

		/// <summary>
		/// Subscribes both the video and the picture plot, so whichever plot changes its own zoom
		/// (for example by wheel or fit) updates the trackbar.
		/// </summary>
		private void InitProcessingResultPlots()
		{
			IResultPlot plot1 = this.videoResult;
			IResultPlot plot2 = this.pictureResult;
			plot1.PlotZoomChanged += new EventHandler<ControlLibrary.PttEventArgs.ZoomChangedArgs>(this.ProcessingResultPlot_ZoomChanged);
			plot2.PlotZoomChanged += new EventHandler<ControlLibrary.PttEventArgs.ZoomChangedArgs>(this.ProcessingResultPlot_ZoomChanged);
		}

		/// <summary>
		/// Mirrors the plot's zoom onto the trackbar, capped at the trackbar maximum. For example,
		/// a zoom of 800 with a maximum of 400 shows 400. Senders that are not IResultPlot are
		/// ignored.
		/// </summary>
		private void ProcessingResultPlot_ZoomChanged(object sender, ControlLibrary.PttEventArgs.ZoomChangedArgs e)
		{
			if (sender is IResultPlot plot)
			{
				this.trackBarZoom.Value = Math.Min(plot.ZoomValue, this.trackBarZoom.Maximum);
			}
		}

		/// <summary>
		/// Reacts to a plot's preview change by caching the picture plot's current image and
		/// refreshing the stub text. Senders that are not IResultPlot are ignored.
		/// </summary>
		private void ImageResultPlot_PreviewChanged(object sender, EventArgs e)
		{
			if (!(sender is IResultPlot plot))
			{
				return;
			}

			// When the sender's Source is not the cached image, the cached image is disposed and
			// replaced by pictureResult.Image. The image comes from the picture plot, whichever
			// plot raised the event.
			if (!object.Equals(this.picPreviewPreviousImage, plot.Source))
			{
				ImageUtils.DisposeImage(this.picPreviewPreviousImage);
				this.picPreviewPreviousImage = this.pictureResult.Image;
			}

			// In either result mode the result stub shows until a result exists; in source mode
			// the image stub shows instead. An empty Text hides the stub once the plot has a
			// result.
			if (this.radioShowResult.Checked || this.radioShowPreviousResult.Checked)
			{
				if (!plot.HasResult())
				{
					plot.Text = StringResources.MainFormResultPreviewStub;
				}
				else
				{
					plot.Text = string.Empty;
				}
			}
			else
			{
				if (!plot.HasResult())
				{
					plot.Text = StringResources.MainFormImagePreviewStub;
				}
				else
				{
					plot.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Shows an error box owned by MessagesOwner, marshalled to the UI thread when called from
		/// another thread. A null caption falls back to the standard error title.
		/// </summary>
		internal void ShowErrorMessageBox(string message,
			string caption = null)
		{
			this.InvokeIfRequired(() => BlinkingMessageBox.Show(
				this.MessagesOwner
				, message
				, caption ?? StringResources.MBTitleError
				, MessageBoxButtons.OK
				, MessageBoxIcon.Error));
		}

		/// <summary>
		/// Asks a question on the caller's thread and returns the chosen button. With showCancel
		/// the choices are Yes/No/Cancel; without it they are OK/Cancel. Callers must therefore
		/// check for Yes or OK depending on the flag. A null caption uses the confirm title.
		/// </summary>
		private DialogResult ShowConfirmMessageBox(string message,
			string caption = null,
			bool showCancel = true)
		{
			MessageBoxButtons buttons = showCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.OKCancel;
			return BlinkingMessageBox.Show(
				this.MessagesOwner
				, message
				, caption ?? StringResources.MBTitleConfirm
				, buttons
				, MessageBoxIcon.Question);
		}

		/// <summary>
		/// The product version, or "2" when Application.ProductVersion is null or empty, so the
		/// window title always carries a version.
		/// </summary>
		private static string VersionString
		{
			get
			{
				var result = Application.ProductVersion;
				if (string.IsNullOrEmpty(result))
				{
					result = "2"; //this shouldn't normally happen
				}

				return result;
			}
		}

		private void UpdateTitle()
		{
			// The title text is built by Tool from the version string.
			this.Text = Tool.GenerateMainWindowName(VersionString);
		}

		/// <summary>
		/// Join and split are enabled only for a non-empty project with a loaded template. Each
		/// action needs both the project and the template checks from TemplateOrientationManager to
		/// pass.
		/// </summary>
		private void UpdateTemplateSplitJoinMenu()
		{
			var template = Tool.Template;
			var project = Tool.Project;
			if (!project.IsEmpty && (template != null))
			{
				this.joinDocumentsToolStripMenuItem.Enabled =
					TemplateOrientationManager.CanJoinProject(project)
					&& TemplateOrientationManager.CanJoinTemplate(template);
				this.splitDocumentsToolStripMenuItem.Enabled =
					TemplateOrientationManager.CanSplitProject(project)
					&& TemplateOrientationManager.CanSplitTemplate(template);
			}
			else
			{
				this.joinDocumentsToolStripMenuItem.Enabled = false;
				this.splitDocumentsToolStripMenuItem.Enabled = false;
			}
		}

		private void UpdateLayerDependenciesMenu()
		{
			// The dependencies scheme needs a loaded template.
			this.ShowLayerDependenciesMenuItem.Enabled = Tool.Template != null;
		}

		/// <summary>
		/// Refreshes everything that depends on the current project. Save As is enabled exactly
		/// when Save is, which requires a non-null, non-empty project.
		/// </summary>
		private void UpdateUIOnProjectChange()
		{
			this.UpdateTitle();
			this.UpdateTemplateSplitJoinMenu();
			this.UpdateLayerDependenciesMenu();
			this.saveToolStripMenuItem.Enabled = (Tool.Project != null) && !Tool.Project.IsEmpty;
			this.saveAsToolStripMenuItem.Enabled = this.saveToolStripMenuItem.Enabled;
		}

		/// <summary>
		/// Shows or hides the animation controls. The layers table must have exactly four row
		/// styles, since row 1 is the animation row that is resized; any other count throws.
		/// </summary>
		private void UpdateAnimationControls()
		{
			if (this.tblLayers.RowStyles.Count != 4)
			{
				throw new Exception("Check UpdateAnimationControls function");
			}

			var template = Tool.Template;
			// For an animated project with a template, the animation row gets its fixed height,
			// the frame counter's maximum becomes the template's frame count, and the
			// animated-root reload items replace the plain reload items.
			if (Tool.Project.IsAnimated && template != null)
			{
				this.tblLayers.RowStyles[1].Height = AnimationControlsRowHeight;
				this.animationPanel.Enabled = true;
				this.currentFrameNumber.Maximum = template.FramesCount;
				this.dupCurrentFrameToolStripMenuItem.Enabled = true;
				this.tweenToolStripMenuItem.Enabled = true;
				this.mnuContextReloadAnimatedRoot.Visible = true;
				this.mnuContextReloadLayer.Visible = false;
				this.dupMnuContextReloadAnimatedRoot.Visible = true;
				this.dupMnuContextReloadLayer.Visible = false;
				this.btnReloadFrame.Enabled = true;
				this.mnuReloadCurrentFrame.Enabled = true;
				this.mnuReloadFrameDelays.Enabled = true;
			}
			else
			{
				// Collapsing the row to height 0 hides the animation controls without removing
				// them.
				this.tblLayers.RowStyles[1].Height = 0;
				this.animationPanel.Enabled = false;
				// Value is reset to 1 before Maximum shrinks to 1, so the counter ends on frame 1.
				this.currentFrameNumber.Value = 1;
				this.currentFrameNumber.Maximum = 1;
				this.dupCurrentFrameToolStripMenuItem.Enabled = false;
				this.tweenToolStripMenuItem.Enabled = false;
				this.mnuContextReloadAnimatedRoot.Visible = false;
				this.mnuContextReloadLayer.Visible = true;
				this.dupMnuContextReloadAnimatedRoot.Visible = false;
				this.dupMnuContextReloadLayer.Visible = true;
				this.btnReloadFrame.Enabled = false;
				this.mnuReloadCurrentFrame.Enabled = false;
				this.mnuReloadFrameDelays.Enabled = false;
			}
		}

		/// <summary>
		/// Converts the one-based frame counter to a zero-based index. For example, a counter
		/// showing 3 gives index 2.
		/// </summary>
		public int CurrentFrameIndex
		{
			get
			{
				//FrameIndex is zero-based, but control is one-based
				return (int) this.currentFrameNumber.Value - 1;
			}
		}

		/// <summary>
		/// Syncs buttons and the preview with the test-photo selection. The preview uses only the
		/// first selected item, and its Tag is read as TestImageInfo, giving null when it is some
		/// other type.
		/// </summary>
		private void lstTestImages_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lstTestPhotos.SelectedIndices.Count > 0)
			{
				// The layer selection is cleared only when the test-photo list has focus, so a
				// selection made in code keeps the selected layers.
				if (this.lstTestPhotos.Focused)
				{
					this.lstLayers.SelectedIndices.Clear();
				}
				this.btnRemoveTestPhoto.Enabled = true;
				this.btnProcessSelected.Enabled = true;
				this.radioShowResult.Enabled = true;
				this.radioShowPreviousResult.Enabled = true;
				var imageInfo = this.lstTestPhotos.SelectedItems[0].Tag as TestImageInfo;
				this.SetTestImageForPreview(imageInfo, false);
			}
			else
			{
				// With nothing selected the preview is emptied. The result radio buttons keep
				// whatever enabled state they had.
				this.btnRemoveTestPhoto.Enabled = false;
				this.btnProcessSelected.Enabled = false;
				this.SetTestImageForPreview(null, false);
			}
		}

		/// <returns><c>true</c>, if image pushed into plot editor</returns>
		private bool LoadPreviewImage(TemplateLayerInfoBase layerInfo)
		{
			// Previews a template layer from its PNG file under the layer name. It uses a
			// transformer built from the layer's own settings.
			return this.LoadPreviewImage(
				layerInfo.LayerPngPath,
				layerInfo,
				layerInfo.Name,
				ImageTransformationUtils.CreateTransformer<Image>(layerInfo));
		}

		/// <summary>
		/// Previews a test photo through its ImageWithThumbnail path. The file name is the display
		/// name, and no transformer is used, so the photo is shown untransformed.
		/// </summary>
		private bool LoadPreviewImage(TestImageInfo imageInfo)
		{
			return this.LoadPreviewImage(
				((ImageWithThumbnail)imageInfo).Path,
				imageInfo,
				Path.GetFileName(((ImageWithThumbnail)imageInfo).Path),
				null);
		}

	}
}
