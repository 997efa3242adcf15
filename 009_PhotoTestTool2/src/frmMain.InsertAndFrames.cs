/*
 * Handles the main form's commands for inserting template layers, frame and orientation tools,
 * drag and drop, test-photo filtering, multi-photo processing, UI language, the recent-files menu,
 * zip export and update prompts. Most handlers follow the same path. They block drag and drop
 * through DisableDragDrop, show a modal dialog or run work under a wait cursor, and hand the real
 * work to the shared Tool object. After that they refresh the form with DropParsedTemplateData,
 * ParseEntirePSD or ResetTemplateAndUIState. MessagesOwner is the shared owner for message boxes
 * and settings providers; OpenMultiPhotoForm points it at its child form and then sets it back to
 * this form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ControlLibrary;
using Cyotek.Windows.Forms;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.MaskDependencies;
using static PhotoTestTool2.CustomUI.PreviewControl;
using PhotoTestTool2.Entities;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.DataSavers;
using PhotoTestTool2.UpdateChecker;
using PhotoTestTool2.Images;
using PhotoTestTool2.Properties;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using IOLib;
using StringResources = PhotoTestTool2.Properties.StringResources;

namespace PhotoTestTool2
{
    public sealed partial class frmMain :
        CoreUI.GoogleAnalytics.GATrackedForm,
        SystemDialogs.IParentWindowProviderWinForms,
        IErrorCollector,
        SystemDialogs.IUserInteractionProvider,
        SystemDialogs.IMessageBoxProvider,
        SystemDialogs.IFileSelectionService,
        SystemDialogs.IShowInExplorer,
        IUpdaterUiProvider,
        IImageProvider,
        IItemsProvider<TemplateImageLayerInfo>,
        IItemsProviderEx<GradientMap>,
        IItemsProvider<GradientMap>
    {
        #region Layer|Insert menu

        /// <summary>
        /// Passes the face default name as both the first and second dialog argument, plus an
        /// English and a Russian label array. Tool inserts the face layer only when the dialog
        /// returns OK, and it uses the name the user confirmed. Drag and drop stays blocked until
        /// the outer using block disposes the blocker.
        /// </summary>
        private void AddFaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                string faceDefaultName = UserImage.FaceDefaultName;
                using (var form = new InsertLayerDlg(faceDefaultName, faceDefaultName, new[] { "Face Region", "Область Вписывания Лица" }))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        Tool.InsertFaceLayer(form.LayerName);
                    }
                }
            }
        }

        /// <summary>
        /// The first argument joins the frame default name with a localized hint in parentheses.
        /// The second argument is the fixed string "SQ", and no label array is passed.
        /// </summary>
        private void addFrameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                using (var form = new InsertLayerDlg(UserImage.FrameDefaultName + " (" + StringResources.BlankTemplatePutHere + ")", "SQ", null))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        Tool.InsertFrameLayer(form.LayerName);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the sticker default name twice and a Russian and English label pair. Tool inserts
        /// the sticker layer only after OK, with the name the user entered.
        /// </summary>
        private void addStickerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                using (var form = new InsertLayerDlg(Layers.StickerDefaultName, Layers.StickerDefaultName, new[] { "Стикер", "Sticker" }))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        Tool.InsertStickerLayer(form.LayerName);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the one-argument dialog constructor with the graphic layer default name. Tool
        /// inserts the layer only when the dialog returns OK.
        /// </summary>
        private void addGraphicLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new InsertLayerDlg(Layers.GraphicLayerDefaultName))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    Tool.InsertGraphicLayer(form.LayerName);
                }
            }
        }
        
        /// <summary>
        /// Same pattern as the sticker command: default name twice, a Russian and English label
        /// pair, and insertion only after OK.
        /// </summary>
        private void addImageLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                using (var form = new InsertLayerDlg(Layers.ImageDefaultName, Layers.ImageDefaultName, new[] { "Изображение", "Image" }))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        Tool.InsertImageLayer(form.LayerName);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the face warp mesh default name and its default prefix. Tool inserts the mesh
        /// layer only when the dialog is confirmed.
        /// </summary>
        private void AddFaceWarpMeshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                using (var form = new InsertLayerDlg(Layers.FaceWarpMeshDefaultName, Layers.FaceWarpMeshDefaultPrefix))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        Tool.InsertFaceWarpMeshLayer(form.LayerName);
                    }
                }
            }
        }

        #endregion

        /*
         * Режим перетаскивания(полностью заблокировать):
         * - грид с фреймворком;
         * - грид с тестфото;
         * - основная форма.
         */

        IDisposable DisableDragDrop()
        {
            // Builds a blocker over this form and the test-photo list, which are the two drop
            // targets handled in this file. The caller must dispose the returned object, normally
            // with a using block, to end the blocked period. Returning IDisposable keeps callers
            // from depending on the blocker type.
            return new DragDropBlocker
            (
                this,
                lstTestPhotos
            );
        }

        /// <summary>
        /// Takes the dropped file and offers to open it as a project. Only when ProposeOpenProject
        /// returns true is currentForm closed, and only if one exists. Any exception is rethrown
        /// unchanged to the drag-drop caller.
        /// </summary>
        private void MyDragDrop(DragEventArgs e)
        {
            try
            {
                string droppedFile = LangUtilsWin.GetDroppedFile(e);

                if (ProposeOpenProject(droppedFile))
                {
                    if (currentForm != null) currentForm.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void MyDragEnter(DragEventArgs e)
        {
            // Starts from None, so every early return below refuses the drop.
            e.Effect = DragDropEffects.None;

            // No drop is accepted while Tool reports processing in progress.
            if (Tool.IsProcessingInProgress)
                return;

            // если есть файлы
            string[] droppedFiles = LangUtilsWin.GetDroppedFiles(e);
            // Requires exactly one dropped path. Dragging two project files gives a length of 2,
            // so the effect stays None.
            if (null != droppedFiles && 1 == droppedFiles.Length)
            {
                string file = droppedFiles[0];
                // String.Compare returns 0 for equal strings, and the invariant ignore-case
                // comparison lets ".PTTP2" match. The file must also exist on disk.
                if (0 == String.Compare(Path.GetExtension(file), ".pttp2", StringComparison.InvariantCultureIgnoreCase) &&
                    File.Exists(file))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Forwards the form's event to the shared drop logic. The test-photo list can fall back to
        /// the same logic.
        /// </summary>
        private void frmMain_DragDrop(object sender, DragEventArgs e)
        {
            MyDragDrop(e);
        }

        private void frmMain_DragEnter(object sender, DragEventArgs e)
        {
            MyDragEnter(e);
        }

        /// <summary>
        /// Accepts Copy when at least one dropped path has an extension from
        /// TestPhotosSupportedExtensions and exists on disk, and shows the drop hint label. If no
        /// path qualifies, the form's project-file rules decide. That way a single project file
        /// dragged over the list can still be accepted. When GetDroppedFiles returns null, the
        /// effect stays None and the label is left as it is.
        /// </summary>
        private void lstTestPhotos_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (Tool.IsProcessingInProgress)
                return;

            // если есть файлы
            string[] input = LangUtilsWin.GetDroppedFiles(e);
            if (null != input)
            {
                if (input.Any(file =>
                {
                    var fileExt = Path.GetExtension(file);
                    return
                        // file that can be open as a test photo
                        TestTool.TestPhotosSupportedExtensions.Any(x => string.Equals(fileExt, x, StringComparison.InvariantCultureIgnoreCase)) &&
                        File.Exists(file);
                }))
                {
                    // позволяем
                    e.Effect = DragDropEffects.Copy;
                    // The hint label is hidden again in DragLeave and at the start of DragDrop.
                    lblDropToAddTestPhotos.Visible = true;
                }
                else
                {
                    // иначе передаём обработку
                    frmMain_DragEnter(sender, e);
                }
            }
        }

        private void lstTestPhotos_DragLeave(object sender, EventArgs e)
        {
            lblDropToAddTestPhotos.Visible = false;
        }

        private void lstTestPhotos_DragDrop(object sender, DragEventArgs e)
        {
            // Hides the hint first, so it disappears even if the code below throws.
            lblDropToAddTestPhotos.Visible = false;

            try
            {
                string[] droppedFiles = LangUtilsWin.GetDroppedFiles(e);
                if (null != droppedFiles)
                {
                    // This is a deferred query. Any() evaluates it, and every later enumeration
                    // runs the extension and File.Exists checks again.
                    IEnumerable<string> photos = droppedFiles.Where(file =>
                    {
                        var fileExt = Path.GetExtension(file);
                        return
                            TestTool.TestPhotosSupportedExtensions.Any(x => string.Equals(fileExt, x, StringComparison.InvariantCultureIgnoreCase)) &&
                            File.Exists(file);
                    });
                    if (photos.Any())
                    {
                        // After loading, the selection is replaced by the last list item, which is
                        // then scrolled into view.
                        LoadTestPhotos(photos);
                        lstTestPhotos.SelectedItems.Clear();
                        // select last one
                        lstTestPhotos.Items[lstTestPhotos.Items.Count - 1].Selected = true;
                        lstTestPhotos.EnsureVisible(lstTestPhotos.Items.Count - 1);
                    }
                    else
                    {
                        // иначе передаём обработку
                        frmMain_DragDrop(sender, e);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Filtration

        /// <summary>
        /// Reacts only when the sender is the subsize checkbox. It enables the subsize combo box to
        /// match the check state, then refreshes the test images through the filtering gate.
        /// </summary>
        private void FilterBySubsizeCheckChanged(object sender, EventArgs e)
        {
            var checkbox = filterPanel.FilterMenu.filterBySubsize;

            if (sender == checkbox)
            {
                //subsizes combobox enableee on/off
                filterPanel.FilterMenu.SubsizesComboBox.Enabled = checkbox.Checked;

                RefreshTestImagesPanelOnEvent(sender, e);
            }
        }

        private void RefreshTestImagesPanelOnEvent(object sender, EventArgs e)
        {
            // Rebuilds the test-image pane only while filtering is on. Changing filter controls
            // with filtering off leaves the pane as it is.
            if (FiltrationEnabled) refreshTestImagesPane();
        }

        private void filterToolStripButton_DropDownClosed(object sender, EventArgs e)
        {
            // When the filter drop-down closes with neither the orientation filter nor the subsize
            // filter checked, the main filter checkbox is cleared. This keeps filtering from
            // staying on with no criterion.
            if (!filterPanel.FilterMenu.filterByOrientation.Checked && !filterPanel.FilterMenu.filterBySubsize.Checked)
            {
                checkBoxFilterTestPhotos.Checked = false;
            }
        }
        #endregion

        private void mnuEditSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the settings form modally; its dialog result is not used.
            using (var form = new SettingsForm())
            {
                form.ShowDialog(this);
            }
        }

        #region Process Multiple Photos

        private void UpdateMultiPhotoFormButton()
        {
            // Enables the feature only when a template is loaded and it has more than one photo
            // index. A template with one photo index disables both the main menu item and the
            // context menu item.
            bool enable = Tool.Template != null && Tool.Template.PhotoIndicesCount() > 1;

            processMultipleTestPhotosToolStripMenuItem.Enabled = enable;
            processMultipleTestPhotosContextMenuItem.Enabled = enable;
        }

        private void OpenMultiPhotoForm()
        {
            // Validation runs before anything else, and a failed validation leaves without opening
            // the form.
            if (TestTool.ValidationIsFailed(ValidateTemplateBeforeProcessing(true)))
            {
                return;
            }

            // Copies the selected list indices into a new list before the modal form opens.
            var selectedPhotos = lstTestPhotos.SelectedIndices.Cast<int>().ToList();

            using (var form = new MultiPhotoForm(Tool, selectedPhotos))
            {
                // The child form starts with the same filter state as the main form: the main
                // switch, both filter checkboxes, the subsize selection by index and the
                // orientation by its friendly name.
                form.mainFilterCheckbox.Checked = FiltrationEnabled;
                form.filterPanel.FilterMenu.filterByOrientation.Checked = filterPanel.FilterMenu.filterByOrientation.Checked;
                form.filterPanel.FilterMenu.filterBySubsize.Checked = filterPanel.FilterMenu.filterBySubsize.Checked;

                form.filterPanel.FilterMenu.SubsizesComboBox.SelectedIndex = filterPanel.FilterMenu.SubsizesComboBox.SelectedIndex;

                form.filterPanel.FilterMenu.OrientationsComboBox.SelectedItem = getSelectedOrientation().GetFriendlyName();

                // Message boxes raised while the child form is open get it as their owner.
                // MessagesOwner is set back to this form after ShowDialog returns.
                MessagesOwner = form;
                form.ShowDialog(this);
                MessagesOwner = this;
            }
        }

        private void processMultipleTestPhotosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenMultiPhotoForm();
        }

        private void processMultipleTestPhotosContextMenuItem_Click(object sender, EventArgs e)
        {
            OpenMultiPhotoForm();
        }
        #endregion

        #region tools

        private void insertOrientationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the orientation copy under a wait cursor, with a settings provider owned by
            // MessagesOwner. Only a successful result touches the UI, and the whole PSD is parsed
            // again only when the result asks for it.
            SplitJoinResult result = this.RunWithWaitCursor(() =>
            {
                return Tool.CopyTemplateOrientation(new CopyOrientationSettingsProvider(MessagesOwner));
            });
            if (result.Success)
            {
                // NOTE: dropping and not resetting UI since that would reset test photo also
                DropParsedTemplateData();
                if (result.NeedReparse)
                {
                    ParseEntirePSD();
                }
            }
        }

        private void joinDocumentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                // Same sequence as the orientation copy, except it runs inside a drag-drop block:
                // join under a wait cursor, drop parsed data on success, reparse only when
                // flagged.
                SplitJoinResult result = this.RunWithWaitCursor(() =>
                {
                    return Tool.JoinTemplateOrientations(new JoinSettingsProvider(MessagesOwner));
                });
                if (result.Success)
                {
                    DropParsedTemplateData();
                    if (result.NeedReparse)
                    {
                        ParseEntirePSD();
                    }
                }
            }
        }

        private void splitDocumentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                // Splits the template documents and then follows the same success and reparse
                // handling as the join command.
                SplitJoinResult result = this.RunWithWaitCursor(() =>
                {
                    return Tool.SplitTemplateDocuments(new SplitSettingsProvider(MessagesOwner));
                });

                if (result.Success)
                {
                    DropParsedTemplateData();
                    if (result.NeedReparse)
                    {
                        ParseEntirePSD();
                    }
                }
            }
        }

        private void InsertFigure(bool crop)
        {
            using (DisableDragDrop())
            {
                // The crop flag picks both the dialog's default name, cropped with a localized
                // suffix or plain, and the prefix, "FSQR" or "FSQ". The same flag is then passed
                // on to InsertFigureLayer.
                string name = crop ?
                    UserImage.FigureCroppedDefaultName + " " + StringResources.MainFormFigureCroppedSuffix :
                    UserImage.FigureDefaultName;

                string prefix = crop ? "FSQR" : "FSQ";
                using (var form = new InsertLayerDlg(name, prefix))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        Tool.InsertFigureLayer(form.LayerName, crop);
                    }
                }
            }
        }

        private void insertCroppedFigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertFigure(true);
        }

        private void insertUncroppedFigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertFigure(false);
        }

        private void langRuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both language menu items go through SetUILanguage, which does nothing when the
            // chosen language is already stored.
            SetUILanguage(UILanguage.Russian);
        }

        private void langEnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetUILanguage(UILanguage.English);
        }

        private void SetUILanguage(UILanguage language)
        {
            // Compares three-letter ISO names of the stored setting and the requested language.
            // Settings are written, saved and announced only when they differ. This method does
            // not change the thread culture.
            var currentLanguage = ((UILanguage) Settings.Default.Language).GetCultureInfo();
            var newLanguage = language.GetCultureInfo();

            if (currentLanguage.ThreeLetterISOLanguageName != newLanguage.ThreeLetterISOLanguageName)
            {
                Settings.Default.Language = (int) language;
                Settings.Default.Save();

                BlinkingMessageBox.Show(MessagesOwner,
                    StringResources.MainFormMenuLangChangeNeedRestartText,
                    StringResources.MainFormMenuLangChangeNeedRestartTitle);

                // Moves the check mark in the language menu to the newly stored language.
                UpdateUILanguageMenu(language);
            }
        }

        private void RestoreUILanguageFromSettings()
        {
            // A stored integer that is a defined UILanguage value becomes both the default UI
            // culture for threads that have not set their own and the current thread's UI culture.
            var requiredLangCode = Settings.Default.Language;
            if (Enum.IsDefined(typeof(UILanguage), requiredLangCode))
            {
                var requiredUiLanguage = ((UILanguage) requiredLangCode).GetCultureInfo();
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = requiredUiLanguage;
                System.Threading.Thread.CurrentThread.CurrentUICulture = requiredUiLanguage;
            }
            else
            {
                //fallback to actual UI language
                var current = UILanguageExtensions.FromCurrentCulture();
                // An undefined stored value is replaced in memory by the language of the current
                // culture.
                Settings.Default.Language = (int) current;
                // not saving settings to not cause dialog with request for new settings
            }
        }

        private void UpdateUILanguageMenu()
        {
            // Takes the language from the current UI culture instead of the settings.
            var language = UILanguageExtensions.FromCurrentCulture();
            UpdateUILanguageMenu(language);
        }

        private void UpdateUILanguageMenu(UILanguage language)
        {
            // The parent item shows the language code through a format string. Every drop-down
            // entry must be a ToolStripMenuItem with a UILanguage in its Tag, because the foreach
            // and the unboxing cast fail on anything else. The matching entry is checked, and
            // every entry is relabeled with its language description.
            langToolStripMenuItem.Text = string.Format(StringResources.MainFormMenuLangFtm1, language.GetLanguageCode());
            foreach (ToolStripMenuItem langItem in langToolStripMenuItem.DropDownItems)
            {
                var itemLanguage = (UILanguage)langItem.Tag;
                langItem.CheckState = itemLanguage == language ? CheckState.Checked : CheckState.Unchecked;
                langItem.Text = itemLanguage.GetDescription();
            }

        }
        #endregion

        private void btnReloadFrame_Click(object sender, EventArgs e)
        {
            if (Tool.Template == null || !Tool.Project.IsAnimated)
            {
                ShowErrorMessageBox(StringResources.MainFormReloadFrameNoAnimation);
            }
            ParsePSDStructureInCurrentFrame();
        }

        private void mnuReloadFrameDelays_Click(object sender, EventArgs e)
        {
            // Reloads only the frame delays, not the layer structure.
            ParseOnlyFramesDelays();
        }

        /// <summary>
        /// Keeps the layer selection across frame changes. If the selected layer has a persistent
        /// id, the new frame's layers of the same type in the selected orientation are searched for
        /// that id. For example, a layer with id 42 selected in one frame selects the same-type
        /// layer with id 42 in the next frame. Without an id or a match, sameLayer stays null and
        /// the pane refreshes with nothing preselected.
        /// </summary>
        private void currentFrameNumber_ValueChanged(object sender, EventArgs e)
        {
            // select of the same layer in next lay
            TemplateLayerInfoBase sameLayer = null;
            TemplateLayerInfoBase selectedLayer = GetSelectedTemplateLayer();
            {
                if (selectedLayer != null)
                {
                    // try using persistent id
                    if (selectedLayer.LayerPersistentId != null)
                    {
                        ulong persistentId = selectedLayer.LayerPersistentId.Value;
                        sameLayer = Tool.Template.Frames[CurrentFrameIndex].orientations[getSelectedOrientation()]
                            .EnumerateLayers(selectedLayer.LayerType)
                            .FirstOrDefault(x => x.LayerPersistentId == persistentId);
                    }
                }
            }
            refreshLayerPane(sameLayer);
        }

        private void mnuContextReloadLayerInFrame_Click(object sender, EventArgs e)
        {
            // Reparses only the selected layer, and only in the current frame.
            ParseSelectedLayerInCurrentFrame();
        }

        private void dupCurrentFrameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Duplicates the frame that the frame selector currently shows.
            DuplicateFrame(CurrentFrameIndex);
        }

        /// <summary>
        /// Tool returns two flags. When needReset is false the UI is left untouched. When a reparse
        /// is needed, only the parsed data is dropped. Otherwise the slider maximum is raised to
        /// the new frame count, and then the template and UI state are reset, processed results
        /// cleared and test images refreshed.
        /// </summary>
        private void DuplicateFrame(int frameIndex)
        {
            using (DisableDragDrop())
            {
                (bool needReset, bool needReparse) = this.RunWithWaitCursor(() =>
                {
                    return Tool.DuplicateFrame(frameIndex);
                });

                if (!needReset)
                {
                    return;
                }

                if (needReparse)
                {
                    DropParsedTemplateData();
                }
                else
                {
                    //reset slider and refresh layers list
                    currentFrameNumber.Maximum = Tool.Template.FramesCount;

                    ResetTemplateAndUIState();
                    ClearProcessedFormData();
                    refreshTestImagesPane();
                }
            }
        }

        private void tweenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DisableDragDrop())
            {
                // The tween form is not shown here. It is handed to Tool.TweenFrames with the
                // current frame index, and it is disposed once that call returns. Parsed data is
                // dropped and animation controls updated only when TweenFrames returns true.
                using (var form = new TweenForm(this) {StartPosition = FormStartPosition.CenterParent})
                {
                    if (Tool.TweenFrames(form, CurrentFrameIndex))
                    {
                        DropParsedTemplateData();
                        UpdateAnimationControls();
                    }
                }
            }
        }

        private void ShowLayerDependenciesClick(object sender, EventArgs e)
        {
            // Builds the mask and position dependency graph for the current frame in the selected
            // orientation. A template must already be loaded, because Tool.Template is
            // dereferenced directly.
            using (var masksVizualizationForm =
                MasksDependencyGraphVisualizationForm.CreateMasksAndPositionDependencyGraphVisualizationForm(
                    Tool.Template.Frames[CurrentFrameIndex].GetOrientationInfo(getSelectedOrientation())))
            {
                masksVizualizationForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Applies only to user image layers. It runs the property editor on the DetectionInfo
        /// property with the property grid's Site. A null result, or the same instance as before,
        /// changes nothing. A new instance is stored on the layer, saved into the project, and then
        /// the template and UI state are reset with false.
        /// </summary>
        private void DynamicMasksCreationSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetSelectedTemplateLayer() is TemplateUserImageInfo userImage)
            {
                var propEditor = new PropertyEditorRunner(userImage, nameof(TemplateUserImageInfo.DetectionInfo), gridLayerProps.Site, this);
                var result = (DynamicMaskCreationInfo)propEditor.Run();
                if (result != null && !ReferenceEquals(userImage.DetectionInfo, result))
                {
                    userImage.DetectionInfo = result;
                    // Note: this doesn't update mask, but it doesn't match inlined mask right now anyway.
                    // Full refresh will be made when users switch orientations, so, ignore it, it will be fixed afterwards.
                    UserImageSaver.UpdateUserImageInfo(userImage, Tool.Project);
                    // reload template
                    ResetTemplateAndUIState(false);
                }
            }
        }
        #region Recent Files

        private void emptyRecentFilesListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tool.EmptyRecentFilesList();
        }

        private void recentFilesToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only items whose Tag holds a path react. The separator and the empty-list item carry
            // no path and are ignored.
            var filePath = e.ClickedItem.Tag as string;
            if (string.IsNullOrEmpty(filePath)) return;

            //do not open project that's alredy opened
            if (Tool.Project != null && FilePathUtils.ComparePaths(filePath, Tool.Project.FilePath))
            {
                return;
            }
            // Can switch projects, invoke async so DropDown menucan be properly cleaned
            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                ProposeOpenProject(filePath);
            }));
        }

        /// <summary>
        /// Rebuilds the recent-files drop-down. Each entry gets its name as text, its path in Tag
        /// and its preview converted to a bitmap. The separator and the empty-list item are
        /// appended last. The list starts with room for the two static items and grows by the entry
        /// count, so adding never reallocates.
        /// </summary>
        private void UpdateRecentFilesMenu()
        {
            var items = new List<ToolStripItem>(2 /*emptyRecentFilesListToolStripMenuItem and toolStripSeparatorRecentFiles*/);
            RecentFiles.Entry[] entries = RecentFiles.GetEntries().ToArray();
            items.Capacity += entries.Length;
            foreach (RecentFiles.Entry entry in entries)
            {
                var item = new ToolStripMenuItem(entry.name);
                item.AutoSize = true;
                item.Tag = entry.path;
                item.Image = entry.GetPreview().ToBitmap();
                // Mono draws a drop-down item's text at a fixed place, which a picture in its own size covers.
                item.ImageScaling = Type.GetType("Mono.Runtime") != null ? ToolStripItemImageScaling.SizeToFit : ToolStripItemImageScaling.None;

                items.Add(item);
            }

            // Counted before the two static items are added, so this is the number of history
            // entries. Zero entries disable both the menu and the empty-list command, and three
            // entries enable them.
            recentFilesToolStripMenuItem.Enabled = items.Count > 0;
            emptyRecentFilesListToolStripMenuItem.Enabled = items.Count > 0;
            items.Add(toolStripSeparatorRecentFiles);
            items.Add(emptyRecentFilesListToolStripMenuItem);

            // Mono lays the drop-down out on each item Clear removes, measuring the disposed images.
            recentFilesToolStripMenuItem.DropDown.SuspendLayout();
            //there're static items, dispose only images
            foreach(ToolStripItem oldItem in recentFilesToolStripMenuItem.DropDownItems)
            {
                // Each old image is disposed before the items are cleared, because the new items
                // carry freshly converted bitmaps.
                if(oldItem.Image != null)
                {
                    oldItem.Image.Dispose();
                }
            }

            recentFilesToolStripMenuItem.DropDownItems.Clear();
            // it is faster to add all items _after_ menu is cleared
            recentFilesToolStripMenuItem.DropDownItems.AddRange(items.ToArray());
            recentFilesToolStripMenuItem.DropDown.ResumeLayout();
        }
        #endregion

        /// <summary>
        /// When disposing is true, releases the objects this form holds, including Tool.
        /// Null-conditional calls let the method run even if some fields were never assigned. The
        /// base class is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                userInteractionProvider?.Dispose();
                components?.Dispose();
                Tool?.Dispose();
                processingErrorsCollector?.Dispose();
                lblDropToAddTestPhotos?.Dispose();
                currentForm?.Dispose();
                picPreviewPreviousImage?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Catches Ctrl with the main keyboard's plus or minus key before child controls see it,
        /// and returns true to mark the key as handled. Equality is exact, so Ctrl+Shift+plus and
        /// the numpad Add key fall through to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // zoom in
            if (keyData == (Keys.Control | Keys.Oemplus))
            {
                trackBarZoom.ZoomIn();
                return true;
            }

            // zoom out
            if (keyData == (Keys.Control | Keys.OemMinus))
            {
                trackBarZoom.ZoomOut();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Layer menu

        /// <summary>
        /// PrepareMenu runs only when at least one layer is selected in the layer list.
        /// </summary>
        private void layerToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (lstLayers.SelectedItems.Count > 0)
            {
                PrepareMenu();
            }
        }
        #endregion
        
        /// <summary>
        /// Exports only when validation does not fail, and the export runs under a wait cursor. The
        /// three handlers below differ only in the preview mode: none, from file, or placeholder.
        /// </summary>
        void ExportTemplateToZip(ZipExporter.PreviewGeneration previewGeneration)
        {
            if (!TestTool.ValidationIsFailed(ValidateTemplateBeforeProcessing(true)))
            {
                this.RunWithWaitCursor(() =>
                {
                    Tool.ExportTemplateToZip(previewGeneration);
                });
            }
        }

        private void ExportTemplateAsZip(object sender, EventArgs e)
        {
            ExportTemplateToZip(ZipExporter.PreviewGeneration.None);
        }

        private void ExportTemplateAsZipWithPreviewFromFile(object sender, EventArgs e)
        {
            ExportTemplateToZip(ZipExporter.PreviewGeneration.UseFile);
        }

        private void ExportTemplateAsZipWithPreviewUseStubs(object sender, EventArgs e)
        {
            ExportTemplateToZip(ZipExporter.PreviewGeneration.UsePlaceholder);
        }

        #region Layers view

        /// <summary>
        /// The column follows the list width minus 20; a 300-pixel list gives a 280-pixel column.
        /// </summary>
        void UpdateLayersViewColumnWidth()
        {
            // sorry for magic number
            columnHeader1.Width = lstLayers.Width - 20;
        }

        private void lstLayers_Resize(object sender, EventArgs e)
        {
            UpdateLayersViewColumnWidth();
        }
        #endregion

        private void selectLayerInPhotoshopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The external application is activated by process name only when Tool reports that
            // the layer selection succeeded.
            if (Tool.SelectLayerInPhotoshop(GetSelectedTemplateLayer()))
            {
                LangUtilsWin.ActivateApplicationByProcessName("Photoshop");
            }
        }
        
        #region IUpdaterUiProvider
        /// <summary>
        /// Shows the update dialog owned by MessagesOwner. OK maps to Yes and Cancel to Cancel. Any
        /// other dialog result throws InvalidOperationException, with that result in the message.
        /// </summary>
        public SystemDialogs.UserResponse ShowUpdateDialog(UpdateInfo info)
        {
            using (var updateDialog = new UpdateDialog(info))
            {
                var updateDialogResult = updateDialog.ShowDialog(MessagesOwner);
                switch (updateDialogResult)
                {
                    case DialogResult.OK:
                        return SystemDialogs.UserResponse.Yes;
                    case DialogResult.Cancel:
                        return SystemDialogs.UserResponse.Cancel;
                    default:
                        throw new InvalidOperationException("Unsupported return value for update dialog: "+updateDialogResult);
                }
            }
        }

        public void OpenUrlInBrowser(Uri url)
        {
            // Passes the URI's absolute string form to the system hyperlink opener.
            SysLib.SystemUtils.OpenHyperlink(url.AbsoluteUri);
        }

        public Version GetAppVersion()
        {
            // Reports the version of the entry assembly, not of the assembly holding this form.
            return Assembly.GetEntryAssembly().GetName().Version;
        }

        private void newVersionAvailableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to the update checker, which shows the dialog through this provider.
            updateChecker.ShowUpdateDialog();
        }
        #endregion

        private void PicProcessingResultClick(object sender, EventArgs e)
        {
            // A Ctrl click that is not part of a pan switches between the current and the previous
            // result. ModifierKeys must equal Control exactly. Each branch returns right after
            // switching, so the second check cannot flip the view straight back.
            if (!currentResultPlot.IsPanning && ModifierKeys == Keys.Control)
            {
                //Switch zoomed images
                if (radioShowResult.Checked)
                {
                    radioShowPreviousResult.Checked = true;
                    return;
                }

                if (radioShowPreviousResult.Checked)
                {
                    radioShowResult.Checked = true;
                    return;
                }
            }
        }
        
        #region IErrorCollector
        /// <summary>
        /// Both IErrorCollector members forward through InvokeIfRequired. Calls that arrive from
        /// the image-processing thread then reach processingErrorsCollector on the form's thread.
        /// </summary>
        public void ReportError(string message)
        {
            //executed in ImageProcessingThread
            InvokeIfRequired(() => processingErrorsCollector.ReportError(message));
        }

        public void Reset()
        {
            //executed in ImageProcessingThread
            InvokeIfRequired(() => processingErrorsCollector.Reset());
        }

        #endregion

        /// <summary>
        /// One handler serves four convert menu items, and the sender's identity picks the target
        /// user image type. An unknown sender throws InvalidOperationException. A
        /// UserImageConverterException from the conversion becomes an error box, and other
        /// exceptions propagate.
        /// </summary>
        private void mnuConvertUserImage_Click(object sender, EventArgs e)
        {
            if (GetSelectedTemplateLayer() is TemplateUserImageInfo userImage)
            {
                UserImage.UserImageType type;
                if (sender == mnuConvertUserImageToFace)
                    type = UserImage.UserImageType.Face;
                else if (sender == mnuConvertUserImageToFrame)
                    type = UserImage.UserImageType.Frame;
                else if (sender == mnuConvertUserImageToFSQ)
                    type = UserImage.UserImageType.FigureUncropped;
                else if (sender == mnuConvertUserImageToFSQR)
                    type = UserImage.UserImageType.FigureCropped;
                else
                    throw new InvalidOperationException("Unsupported convert target");

                try
                {
                    Tool.ConvertUserImageType(userImage, type);
                }
                catch(UserImageConverterException ex)
                {
                    ShowErrorMessageBox(ex.Message);
                }
            }
        }

        /// <summary>
        /// Explicit interface member, so it is reachable only through IImageProvider. It returns
        /// Tool's test image collection as it is.
        /// </summary>
        IEnumerable<ImageWithThumbnail> IImageProvider.GetImages()
        {
            return Tool.TestImages;
        }
    }

}
