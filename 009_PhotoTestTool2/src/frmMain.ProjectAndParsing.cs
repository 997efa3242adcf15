/*
 * Handles the main form's project lifecycle (create, open, save, export, close), parsing of the
 * template PSD at several scopes, template validation before processing, and edits to the selected
 * layer's settings. Most actions hand the real work to `Tool` and then refresh the form. Every
 * parse entry point ends in `ParsePSD` through `RunWithWaitCursor`, with a different set of three
 * flags. Layer edits are saved through the saver classes and then followed by
 * `ResetTemplateAndUIState(false)`. Creating, opening and closing a project first run the
 * unsaved-project prompt, and a Cancel there stops the action.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PhotoTestTool2.CustomUI;
using static PhotoTestTool2.CustomUI.PreviewControl;
using PhotoTestTool2.GoogleAnalytics;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.DataSavers;
using PhotoTestTool2.UpdateChecker;
using PhotoTestTool2.Core;
using static PhotoTestTool2.Core.TestTool;
using PhotoTestTool2.Properties;
using PhotoTestTool2.Project;
using SystemDialogs;
using SysLib;
using PhotoTestTool2.Methods;
using TemplateParser = PhotoTestTool2.TemplateExport.TemplateParser;
using SharedInstallPathValidation;

namespace PhotoTestTool2
{
    public sealed partial class frmMain : CoreUI.GoogleAnalytics.GATrackedForm, IParentWindowProviderWinForms, IErrorCollector, IUserInteractionProvider, IMessageBoxProvider, IFileSelectionService, IShowInExplorer, IUpdaterUiProvider, IImageProvider, IItemsProvider<TemplateImageLayerInfo>, IItemsProviderEx<GradientMap>, IItemsProvider<GradientMap>
    {
        /// <summary>
        /// Handles a processing update for one item and reads only the first test image in it, so
        /// `testImages` must not be empty. The result is shown only when that image is the selected
        /// photo or when nothing is selected, so a user looking at another photo keeps their
        /// selection.
        /// </summary>
        private void OnTPLDisplayElement(TPLProcessingInfo<TestImageInfo> tplProcInfo, CancellationToken token)
        { 
            var ti = tplProcInfo.procInfo.testImages[0];

            if (tplProcInfo.state == TPLProcessingState.Processed)
            {
                // Example: with photo B selected and photo A finished, the test fails and the view
                // stays on B; with no selection, A gets selected and shown.
                if ((lstTestPhotos.SelectedItems.Count > 0 && lstTestPhotos.SelectedItems[0].Tag == ti) ||
                    lstTestPhotos.SelectedItems.Count == 0)
                {
                    showProcessedResult(ti);
                }
                // Export becomes available for any processed image, even one whose result was not
                // shown.
                btnExportResults.Enabled = true;
            }
        }

        #region File

        /// <summary>
        /// Switches the preview to result mode, then selects the one list item whose `Tag` is this
        /// same object. The search stops at the first match. If no item matches, the list is left
        /// with nothing selected.
        /// </summary>
        private void showProcessedResult(TestImageInfo testImageInfo)
        {
            radioShowResult.Checked = true;
            lstTestPhotos.Focus();
            // Clearing first means that after the loop only the matching item is selected.
            lstTestPhotos.SelectedIndices.Clear();

            foreach (ListViewItem item in lstTestPhotos.Items)
            {
                // `Tag` is an object, so `==` compares references, not image contents.
                if (item.Tag == testImageInfo)
                {
                    lstTestPhotos.SelectedIndices.Add(item.Index);
                    return;
                }
            }
        }

        private void btnResultToggle_CheckedChanged(object sender, EventArgs e)
        {
            // `CheckedChanged` fires on the button being unchecked as well as the one being
            // checked; reacting only to the checked one updates the preview once per toggle.
            if (((RadioButton)sender).Checked)
                UpdatePreviewImage();
        }

        private void createProjectMenuItem_Click(object sender, EventArgs e)
        {
            // Only Cancel stops here; any other answer to the save prompt goes on to create the
            // project.
            if (Tool.ProposeProjectSaveIfNotSaved() == UserResponse.Cancel) return;
            CreateProject();
        }

        /// <summary>
        /// Вызывает диалог создания проекта и создает новый проект. Диалог создания проекта открывается с его нейтральными настройками.
        /// </summary>
        /// <returns>Возвращает true, если проект создан (нажата кнопка OK). При нажатии кнопки отмены возвращает false.</returns>
        private bool CreateProject()
        {
            // Returns false on a dialog cancel, or when `Tool.CreateProject` reports failure. The
            // dialog is disposed by `using` after its options have been read.
            using (var dlg = new NewProjectDlg(this.Tool))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return false;

                bool result = false;
                // The result is set inside the callback; if the callback never runs, `result`
                // stays false.
                Tool.ExecuteWithPsApplication(
                    (Photoshop.Application application) =>
                    {
                        result = Tool.CreateProject(application, dlg.ProjectOptions);
                    });
                return result;
            }
        }

        private void openProjectMenuItem_Click(object sender, EventArgs e)
        {
            ProposeOpenProject();
        }

        /// <summary>
        /// With a null or empty path, asks for a project file; otherwise opens the given path
        /// directly. Returns false when the save prompt is cancelled or the file dialog is
        /// dismissed, and otherwise returns what `Tool.OpenProject` returns.
        /// </summary>
        private bool ProposeOpenProject(string filePath = null)
        {
            if (Tool.ProposeProjectSaveIfNotSaved() == UserResponse.Cancel)
                return false;

            if (string.IsNullOrEmpty(filePath))
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    // Limits the dialog to files with the `.pttp2` extension.
                    dlg.Filter = "Photo Test Tool Projects | *.pttp2";
                    dlg.Multiselect = false;
                    // Makes the dialog put the process's current directory back after it closes.
                    dlg.RestoreDirectory = true;

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        return Tool.OpenProject(dlg.FileName);
                    }
                }
            }
            else
            {
                return Tool.OpenProject(filePath);
            }

            // Reached only when the file dialog was dismissed without OK.
            return false;
        }
        /// <summary>
        /// Resets the display after the template data goes away: rebuilds the layer pane, blanks
        /// the plot, and clears the processed state of every photo.
        /// </summary>
        private void ClearPsdFormData()
        {
            refreshLayerPane();
            SetCurrentPlot(PlotResult.Blank);
            ClearProcessedFormData();
        }

        private void ClearProcessedFormData()
        {
            // The plot is blanked only while it shows a current or previous result; other preview
            // modes keep what they show. Results are reset for all test images in every case.
            if (radioShowResult.Checked || radioShowPreviousResult.Checked)
                SetCurrentPlot(PlotResult.Blank);

            foreach (TestImageInfo ti in Tool.TestImages)
                ti.ResetProcessedResults();
        }

        /// <summary>
        /// Clears the template and its cached parse data. Until a full reparse, `Tool.Template`
        /// stays null, so `ParseOnlyFramesDelays` and the delays-only path of `ParsePSD` refuse to
        /// run.
        /// </summary>
        private void DropParsedTemplateData()
        {
            Tool.Template = null;
            SerializableTemplateInfo.ClearCachedTemplateData(Tool.Project);
        }

        private void saveToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // `UpdateTitle` runs after `SaveProject`, so the title is built from the state the
            // save left.
            InvokeIfRequired(delegate
            {
                Tool.SaveProject(SaveMode.Save);
                UpdateTitle();
            });
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InvokeIfRequired(delegate
            {
                Tool.SaveProject(SaveMode.SaveAs);
                UpdateTitle();
            });
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Sets the form result to OK before closing; `frmMain_FormClosing` can still cancel
            // the close.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnExportResults_Click(object sender, EventArgs e)
        {
            // Any exception from creating the exporter or from the export is shown in a message
            // box instead of being thrown on.
            try
            {
                ExportResults();
            }
            catch (Exception exc)
            {
                ShowErrorMessageBox(exc.Message);
            }
        }

        /// <summary>
        /// The exporter is built on the first export and reused on later calls. The project's
        /// `ResultsPath` changes only when `Export` returns true.
        /// </summary>
        void ExportResults()
        {
            if (resultExporter == null)
            {
                resultExporter = new ResultExporter(userInteractionProvider, Tool.Project);
            }

            if (resultExporter.Export(Tool.TestImages))
                Tool.Project.ResultsPath = resultExporter.ExportPath;
        }

        #endregion

        /// <summary>
        /// Rebuilds the layer context menu for the single selected layer. All four rasterization
        /// drop-downs are emptied each time so their entries do not pile up over repeated openings.
        /// Only sprite layers get entries, and the edit items are enabled only when their drop-down
        /// ended up non-empty.
        /// </summary>
        void PrepareMenu()
        {
            editRasterizationToolStripMenuItem.DropDownItems.Clear();
            dupEditRasterizationToolStripMenuItem.DropDownItems.Clear();
            addRasterizationToolStripMenuItem.DropDownItems.Clear();
            dupAddRasterizationToolStripMenuItem.DropDownItems.Clear();

            // Relies on `contextMenuLayers_Opening` having confirmed exactly one selected item
            // with a non-null `Tag`.
            TemplateLayerInfoBase layer = lstLayers.SelectedItems[0].Tag as TemplateLayerInfoBase;
            if (layer is TemplateSpriteInfo)
            {
                UpdateRasterizationMenu(layer);
                editRasterizationToolStripMenuItem.Enabled = editRasterizationToolStripMenuItem.DropDownItems.Count > 0;
                dupEditRasterizationToolStripMenuItem.Enabled = dupEditRasterizationToolStripMenuItem.DropDownItems.Count > 0;
            }
        }

        /// <summary>
        /// Cancels the menu unless exactly one item with a `Tag` is selected. This is the
        /// precondition that lets `PrepareMenu` read `SelectedItems[0]`.
        /// </summary>
        private void contextMenuLayers_Opening(object sender, CancelEventArgs e)
        {
            if (lstLayers.SelectedItems.Count != 1)
            {
                e.Cancel = true;
                return;
            }

            var selectedItem = lstLayers.SelectedItems[0];
            if (selectedItem == null || selectedItem.Tag == null)
            {
                e.Cancel = true;
                return;
            }

            PrepareMenu();
        }

        private void contextMenuLayers_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {

        }

        private void lstLayers_DoubleClick(object sender, EventArgs e)
        {
            // Goes through the menu handler, so the same `Enabled` guard and the user-image-only
            // check apply to double-clicks.
            EditFiltersToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Callback passed to `Tool.ValidateTemplateBeforeProcessing`. It returns true only when
        /// the user picks the continue-anyway command. An empty instruction message shows nothing
        /// and returns false.
        /// </summary>
        private bool ShowValidationErrorDialog(string message, string instructionMessage)
        {
            bool continueProcessing = false;

            if (string.IsNullOrEmpty(instructionMessage) == false)
            { 
                var unexpectedResultButton = new TaskDialogCommandLinkButton(StringResources.MainFormDlgContinueAnyway, StringResources.MainFormDlgUnexpectedResult);
                var dontProcessButton = new TaskDialogCommandLinkButton(StringResources.MainFormDlgDontProcessPhoto);

                // Cancel and the don't-process command both lead to false; only
                // `unexpectedResultButton` counts as going on.
                var page = new TaskDialogPage
                {
                    Buttons = [TaskDialogButton.Cancel, unexpectedResultButton, dontProcessButton],
                    Verification = new TaskDialogVerificationCheckBox(StringResources.MainFormDlgCheckIgnoreValidationErrors),
                    Footnote = new TaskDialogFootnote 
                    { 
                        Text = $"<a href=\"{StringResources.MainFormMultiPhotoHelpLink}\">{StringResources.MainFormMultiPhotoHelp}</a>",
                        Icon = TaskDialogIcon.Information
                    },
                    Caption = StringResources.MBTitleError,
                    Heading = instructionMessage,
                    Text = message,
                    Icon = TaskDialogIcon.Error,
                    AllowCancel = true,
                    EnableLinks = true
                };

                // The footnote holds an anchor, and `EnableLinks` is what makes it clickable. The
                // handler opens the link's href.
                page.LinkClicked += (sender, e) =>
                {
                    SysLib.SystemUtils.OpenHyperlink(e.LinkHref);
                };

                // `ShowDialog` returns the button that was clicked, and it is compared by
                // reference with the command-link instance made above.
                continueProcessing = TaskDialog.ShowDialog(this, page, TaskDialogStartupLocation.CenterOwner) == unexpectedResultButton;
                // The "ignore" checkbox takes effect only together with continue. It turns off
                // validation for the rest of the session, the same way a passing validation does.
                if (continueProcessing && page.Verification.Checked)
                    shouldValidateTemplateBeforeProcessing = false; 
            }

            return continueProcessing;
        }

        /// <summary>
        /// Validates only while `shouldValidateTemplateBeforeProcessing` is set, and returns OK
        /// without checking once it has been cleared. An OK result clears the flag. A non-OK result
        /// leaves it set, so the next attempt validates again, unless the dialog's checkbox cleared
        /// it.
        /// </summary>
        private ValidationResult ValidateTemplateBeforeProcessing(bool allFrames)
        {
            ValidationResult valres = ValidationResult.OK;

            if (shouldValidateTemplateBeforeProcessing)
            {
                valres = this.RunWithWaitCursor(() =>
                {
                    return Tool.ValidateTemplateBeforeProcessing(ShowValidationErrorDialog, allFrames, CurrentFrameIndex);
                });

                if (valres == ValidationResult.OK) // Don't validate anymore this processing session
                    shouldValidateTemplateBeforeProcessing = false;
            }

            return valres;
        }

        /// <summary>
        /// Central parse routine. The wrappers below pass (all layers, all frames, delays only) as:
        /// entire PSD (T,T,F), structure in current frame (T,F,F), frame delays (F,T,T), selected
        /// layer (F,T,F), selected layer in current frame (F,F,F). Single-layer parses reject masks
        /// and displacement maps. When `Succeded` is false nothing is updated and no "done" event
        /// or message follows.
        /// </summary>
        private void ParsePSD(bool parseAllLayers, bool parseAllFrames, bool parseOnlyFramesDelays)
        {
            GA.ParseEvent.Send("begin", $"parseAllLayers: {parseAllLayers}, parseAllFrames: {parseAllFrames}, parseOnlyFramesDelays: {parseOnlyFramesDelays}");
            // Drag-and-drop stays off for the whole parse and is turned back on when the `using`
            // ends, early returns included.
            using (DisableDragDrop())
            {
                TemplateLayerInfoBase layer = null;

                // A layer is needed only for single-layer parses; a full or delays-only parse
                // passes null.
                if (parseAllLayers == false && parseOnlyFramesDelays == false)
                {
                    layer = GetSelectedTemplateLayer();
                    if (layer == null)
                    {
                        ShowErrorMessageBox(StringResources.MainFormMBNoSelectedLayer);
                        return;
                    }

                    if (layer is TemplateMaskInfo)
                    {
                        ShowErrorMessageBox(StringResources.MainFormMBMaskReparse);
                        return;
                    }

                    if (layer is TemplateDisplacementMapInfo)
                    {
                        ShowErrorMessageBox(StringResources.MainFormMBDMReparse);
                        return;
                    }
                }
                
                // A delays-only parse updates an existing template, so a template must already
                // have been parsed.
                if (parseOnlyFramesDelays && Tool.Template == null)
                {
                    ShowErrorMessageBox(StringResources.MainFormMBReloadPSDFirst);
                    return;
                }

                PSDParseResult result = Tool.ParsePSD(parseAllLayers, parseAllFrames, parseOnlyFramesDelays, layer, CurrentFrameIndex);
                if (result.Succeded)
                {
                    // A full reset happens only for a structural parse of all layers; delays-only
                    // and single-layer parses do a partial one.
                    ResetTemplateAndUIState(parseAllLayers && !parseOnlyFramesDelays);
                    // Animation controls are refreshed only on the entire-PSD path (T,T,F).
                    if (parseAllFrames && parseAllLayers && !parseOnlyFramesDelays)
                    {
                        UpdateAnimationControls();
                    }

                    // A full structural parse drops the whole thumbnail cache. Otherwise only the
                    // thumbnails of the reparsed layers and their related layers are invalidated.
                    if (parseAllLayers && !parseOnlyFramesDelays)
                    {
                        thumbnailCache.Invalidate();
                    }
                    else
                    {
                        // Update thumbnails for all affected layers, because result orientation may be changed
                        foreach (TemplateLayerInfoBase info in result.ReparsedLayersInfo.Values.SelectMany(r => r.relatedLayers).Where(x => x.LayerPngPath != null).ToList())
                        {
                            // Each layer is invalidated at two sizes, for the layer list and for
                            // the dynamic-mask editor. Layers with a null `LayerPngPath` are
                            // filtered out earlier.
                            thumbnailCache.Invalidate(info.LayerPngPath, imgListLayers.ImageSize, info.Orientation);
                            thumbnailCache.Invalidate(info.LayerPngPath, DynamicMaskUIEditorForm.ImageSize, info.Orientation);
                        }
                    }

                    TemplateLayerInfoBase updatedLayer = null;
                    TemplateParser.ReparseLayerInfo reparseInfo;
                    // Reparse info is keyed by frame index. Only the current frame's reparsed
                    // layer goes to `refreshLayerPane`, and it is null when that frame has no
                    // entry.
                    if (result.ReparsedLayersInfo.TryGetValue(CurrentFrameIndex, out reparseInfo) && reparseInfo != null)
                        updatedLayer = reparseInfo.reparsedLayerInfo;

                    refreshLayerPane(updatedLayer);
                    UpdateTemplateSplitJoinMenu();
                    UpdateLayerDependenciesMenu();
                    GA.ParseEvent.Send("done");
                    CustomUI.BlinkingMessageBox.Show(this, StringResources.MainFormMBParsePSDDone);
                }
            }
        }

        private void mnuContextReloadLayer_Click(object sender, EventArgs e)
        {
            ParseSelectedLayer();
        }
        
        private void ParseEntirePSD()
        {
            // The trailing arguments map in order to `parseAllLayers`, `parseAllFrames` and
            // `parseOnlyFramesDelays`.
            this.RunWithWaitCursor(ParsePSD, true, true, false);
        }
        
        private void ParsePSDStructureInCurrentFrame()
        {
            this.RunWithWaitCursor(ParsePSD, true, false, false);
        }

        /// <summary>
        /// Both checks run before the wait cursor, so a missing template or a non-animated project
        /// is reported without starting a parse.
        /// </summary>
        private void ParseOnlyFramesDelays()
        {
            if (Tool.Template == null)
            {
                ShowErrorMessageBox(StringResources.MainFormMBReloadPSDFirst);
                return;
            }

            if (Tool.Project.IsAnimated == false)
            {
                ShowErrorMessageBox(StringResources.MainFormReloadFrameNoAnimation);
                return;
            }

            this.RunWithWaitCursor(ParsePSD, false, true, true);
        }

        private void ParseSelectedLayer()
        {
            this.RunWithWaitCursor(ParsePSD, false, true, false);
        }

        private void ParseSelectedLayerInCurrentFrame()
        {
            this.RunWithWaitCursor(ParsePSD, false, false, false);
        }

        #region Form closing

        /// <summary>
        /// A Cancel at the save prompt keeps the form open. Any other answer lets closing go on.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Tool.ProposeProjectSaveIfNotSaved() == UserResponse.Cancel)
                e.Cancel = true;
        }

        /// <summary>
        /// Cleanup after the form closes. `CollectionChanged` is read through the type name, so it
        /// is a static event; removing the handlers stops those events from holding this form.
        /// Errors are shown rather than thrown.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                MethodCollectionEditorV2.CollectionChanged -= MethodCollectionEditorV2_CollectionChanged;
                RasterizationManagerForm.CollectionChanged -= MethodCollectionEditorV2_CollectionChanged;

                DeInitProcessingResultPlots();

                imgListTestPhotos.Images.Clear();
                imgListLayers.Images.Clear();

                // The previous-result preview image may never have been created, so it is checked
                // for null before disposing.
                if (picPreviewPreviousImage is not null)
                    picPreviewPreviousImage.Dispose();
            }
            catch (Exception exc)
            {
                ShowErrorMessageBox(exc.Message);
            }
        }

        #endregion

        #region Test Photos

        private void lstTestPhotos_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every item one at a time.
            if (e.Control && e.KeyCode == Keys.A)
            {
                foreach (ListViewItem item in lstTestPhotos.Items)
                    item.Selected = true;
            }
        }

        private void lstTestPhotos_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete is handled on key up and reuses the remove button's handler, passing that
            // button as the sender.
            if (e.KeyCode == Keys.Delete)
                btnRmTestPhoto_Click(btnRemoveTestPhoto, new EventArgs());
        }

        #endregion

        #region Help

        private void mnuOpenHelpSite_Click(object sender, EventArgs e)
        {
            SystemUtils.OpenHyperlink(StringResources.MainFormHelpMenuMainLink);
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            using (frmAbout frmAboutDlg = new frmAbout())
                frmAboutDlg.ShowDialog(this);
        }
        #endregion

        /// <summary>
        /// Does nothing while the menu item is disabled or the selected layer is not a dynamic-mask
        /// target. A new value is applied only when the editor returns a non-null object that is a
        /// different instance from the current one. It is then saved for graphic and user-image
        /// layers, and a layer reload may be offered.
        /// </summary>
        private void DynamicMasksApplySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DynamicMasksApplySettingsToolStripMenuItem.Enabled == false)
                return;

            TemplateLayerInfoBase layer = GetSelectedTemplateLayer();
            IDynamicMaskTarget target = layer as IDynamicMaskTarget;
            if (target == null)
                return;

            var editor = new PropertyEditorRunner(target, nameof(IDynamicMaskTarget.DynamicMask), this.gridLayerProps.Site, this);
            var result = (DynamicMaskApplyInfo)editor.Run();
            // A reference check: if the editor hands back the same instance, nothing below runs.
            if (result != null && !ReferenceEquals(target.DynamicMask, result))
            {
                var oldVal = target.DynamicMask;
                target.DynamicMask = result;

                // Only these two layer types are saved to the project; other types keep the new
                // value in memory only.
                switch (layer.LayerType)
                {
                    case TemplateLayerType.GraphicLayer:
                        GraphicLayerSaver.UpdateGraphicLayerInfo(target as TemplateLayerInfo, this.Tool.Project);
                        break;
                    case TemplateLayerType.UserImageLayer:
                        UserImageSaver.UpdateUserImageInfo(target as TemplateUserImageInfo, this.Tool.Project);
                        break;
                }

                ResetTemplateAndUIState(false);
                // `oldVal` was captured before being overwritten, so an `IgnorePSDMask` change can
                // still be detected.
                SuggestLayerReloadAfterDynamicMaskSettingsChanged(oldVal, result);
            }
        }

        /// <summary>
        /// Same apply-and-save pattern as the dynamic-mask handler, but for `DynamicPosition` and
        /// without offering a reload.
        /// </summary>
        private void DynamicPositionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateLayerInfoBase layer = GetSelectedTemplateLayer();
            IDynamicPositionTarget target = layer as IDynamicPositionTarget;
            if (target == null)
                return;

            var editor = new PropertyEditorRunner(target, nameof(IDynamicPositionTarget.DynamicPosition), this.gridLayerProps.Site, this);
            var result = (DynamicPositionMaskInfo)editor.Run();
            if (result != null && !ReferenceEquals(target.DynamicPosition, result))
            {
                var oldVal = target.DynamicPosition;
                target.DynamicPosition = result;

                switch (layer.LayerType)
                {
                    case TemplateLayerType.GraphicLayer:
                        GraphicLayerSaver.UpdateGraphicLayerInfo(target as TemplateLayerInfo, this.Tool.Project);
                        break;
                    case TemplateLayerType.UserImageLayer:
                        UserImageSaver.UpdateUserImageInfo(target as TemplateUserImageInfo, this.Tool.Project);
                        break;
                }

                ResetTemplateAndUIState(false);
            }
        }

        /// <summary>
        /// Opens the editor on the `MethodsList` of user-image layers only; the editor's return
        /// value is not used here.
        /// </summary>
        private void EditFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (EditFiltersToolStripMenuItem.Enabled == false)
                return;

            TemplateLayerInfoBase layer = GetSelectedTemplateLayer();
            if (layer != null && layer is TemplateUserImageInfo)
            {
                var editor = new PropertyEditorRunner(layer, nameof(TemplateUserImageInfo.MethodsList), this.gridLayerProps.Site, this);
                editor.Run();
            }
        }

        /// <summary>
        /// `EditProject` returns flags for what to refresh. Parsed data is dropped before the
        /// filter update and the reset, so those steps already see a null template. A failed edit
        /// changes nothing in the UI.
        /// </summary>
        private void changeProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var editProjectDlg = new EditProjectDlg(this.Tool, this.Tool.Project, this.Tool.Template))
            {
                editProjectDlg.Owner = this;
                PhotoTestTool2.Core.IEditProjectUI.EditProjectResult res = this.Tool.EditProject(editProjectDlg);
                if (res.Success == false)
                    return;

                if (res.ShouldDropParsedTemplateData)
                    DropParsedTemplateData();

                UpdateFilter();
                if (res.ShouldResetTemplateAndUIState)
                    ResetTemplateAndUIState();
                
                refreshTestImagesPane();
                UpdateAnimationControls();
            }   
        }
        
        /// <summary>
        /// Returns null unless exactly one item is selected and its `Tag` is a
        /// `TemplateLayerInfoBase`.
        /// </summary>
        public TemplateLayerInfoBase GetSelectedTemplateLayer()
        {
            if (this.lstLayers.SelectedItems.Count == 1)
            {
                var selectedItem = lstLayers.SelectedItems[0];
                if (selectedItem == null || selectedItem.Tag == null)
                {
                    return null;
                }
                return selectedItem.Tag as TemplateLayerInfoBase;
            }
            return null;
        }

        /// <summary>
        /// Opens a fixed external help page about playing actions.
        /// </summary>
        private void OpenRetryLaterHelp()
        {
            SystemUtils.OpenHyperlink("https://helpx.adobe.com/photoshop/using/playing-actions.html");
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The button is disabled only when cancelling was accepted. Otherwise an error is
            // shown and the button stays enabled for another try.
            bool res = Tool.CancelProcessing();
            if (res)
            {
                cancelButton.Enabled = false;
            }
            else
            {
                ShowErrorMessageBox(StringResources.CantCancelErrorMessage);
            }
        }

        /// <summary>
        /// The filter toolbar button follows the checkbox. Turning filtering on with no criterion
        /// selected checks the orientation criterion, so an active filter always has at least one.
        /// </summary>
        private void checkBoxFilterTestPhotos_CheckedChanged(object sender, EventArgs e)
        {
            refreshTestImagesPane();
            filterToolStripButton.Enabled = checkBoxFilterTestPhotos.Checked;

            if (checkBoxFilterTestPhotos.Checked && !filterPanel.FilterMenu.filterByOrientation.Checked && !filterPanel.FilterMenu.filterBySubsize.Checked)
                filterPanel.FilterMenu.filterByOrientation.Checked = true;
        }

        #region Event sink of the layer properties propertygrid
        /// <summary>
        /// Runs on every property-grid edit of a template layer. User-image layers are saved, the
        /// template data is copied to the project, and the preview is redrawn. Graphic layers are
        /// only saved. A `DynamicMask` change may offer a reload. A partial UI reset follows for
        /// any layer.
        /// </summary>
        private void gridLayerProps_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            var grid = s as PropertyGrid;

            var proj = this.Tool.Project;
            if (grid.SelectedObject is TemplateLayerInfoBase)
            {
                // `PropertyDescriptor` may be null, and then `propName` is null and matches none
                // of the names checked below.
                var propName = e.ChangedItem.PropertyDescriptor?.Name;
                var userImageInfo = grid.SelectedObject as TemplateUserImageInfo;
                if (userImageInfo != null)
                {
                    UserImageSaver.UpdateUserImageInfo(userImageInfo, proj);
                    UpdateMultiPhotoFormButton();
                    Tool.CopyDataFromTemplateToProject();

                    // The `ImageIndex` check comes after the save, so the grid refresh reads the
                    // saved state.
                    if (propName == nameof(TemplateUserImageInfo.ImageIndex)) // Layer is replaced
                    {
                        // Reload thumbnail image
                        grid.Refresh();
                    }
                    else if (propName == nameof(TemplateUserImageInfo.LocalMask))
                    {
                        ProjectMethodSaver.UpdateMethodsInfo(userImageInfo, proj);
                    }

                    UpdatePreviewImage();
                }
                else if (grid.SelectedObject is TemplateLayerInfo glrInfo)
                {
                    GraphicLayerSaver.UpdateGraphicLayerInfo(glrInfo, proj);
                }

                if (grid.SelectedObject is IDynamicMaskTarget && propName == nameof(IDynamicMaskTarget.DynamicMask))
                {
                    HandleDynamicMaskSettingsChange(e);
                }

                ResetTemplateAndUIState(false);
            }
        }

        /// <summary>
        /// Both values are cast directly, so the changed property must hold a
        /// `DynamicMaskApplyInfo` on both sides.
        /// </summary>
        private void HandleDynamicMaskSettingsChange(PropertyValueChangedEventArgs e)
        {
            DynamicMaskApplyInfo oldVal = (DynamicMaskApplyInfo)e.OldValue;
            DynamicMaskApplyInfo newVal = (DynamicMaskApplyInfo)e.ChangedItem.Value;
            SuggestLayerReloadAfterDynamicMaskSettingsChanged(oldVal, newVal);
        }

        /// <summary>
        /// Returns true only when `IgnorePSDMask` differs and the user confirms, which reparses the
        /// selected layer in the current frame. Example: old false, new true → the prompt appears;
        /// OK → reparse, true. If the values are equal, no prompt is shown and false is returned.
        /// </summary>
        private bool SuggestLayerReloadAfterDynamicMaskSettingsChanged(DynamicMaskApplyInfo oldVal, DynamicMaskApplyInfo newVal)
        {
            // Suggest to reload layer if ignore psd mask setting was changed
            if (oldVal.IgnorePSDMask != newVal.IgnorePSDMask)
            {
                string msg = string.Format(StringResources.SuggestLayerReloadAfterDynamicMaskSettingsChangedFmt,
                                           StringResources.DynamicMaskEditorIgnorePsMask);
                if (ShowConfirmMessageBox(msg, showCancel: false) == DialogResult.OK)
                {
                    ParseSelectedLayerInCurrentFrame();
                    return true;
                }
            }

            return false;
        }

        #endregion

        private void UseLocalProcessingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (UseLocalProcessingToolStripMenuItem.Checked)
                UseLocalProcessingToolStripMenuItem.Checked = false;
            else
                UseLocalProcessingToolStripMenuItem.Checked = true;
            // The flipped check state is pushed to processing first, then the template upload
            // state is reset.
            Tool.Processing.UseLocalProcessing = UseLocalProcessingToolStripMenuItem.Checked;
            ResetTemplateUploadState();
        }

        private void toolStripHelpDownloadTestPhotos_Click(object sender, EventArgs e)
        {
            SystemUtils.OpenHyperlink(StringResources.MainFormHelpMenuAdditinalPhotosLink);
        }

        private void EditActiveLayerDispMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Tool.EditActiveLayerDisplacementMap();
        }

        private void EditDisplacementMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // `userImageInfo` is null when the selection is not a user-image layer, and it is
            // passed to `Tool` as it is.
            var userImageInfo = GetSelectedTemplateLayer() as TemplateUserImageInfo;
            this.Tool.EditDisplacementMap(userImageInfo);
        }

        private void ToggleFixedRatioModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as above: a non-user-image selection passes null to `ToggleFixedRatioMode`.
            var userImageInfo = GetSelectedTemplateLayer() as TemplateUserImageInfo;
            this.Tool.ToggleFixedRatioMode(userImageInfo);
        }
    }
}
