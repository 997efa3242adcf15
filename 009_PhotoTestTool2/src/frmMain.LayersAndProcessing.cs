/*
 * Drives the layers pane and test-image processing of the main form. `refreshLayerPane` first
 * enables the orientation radio buttons that the template has documents for. It then rebuilds
 * `orientationMask` from those buttons and loads the current frame's layers into
 * `layersImagesInfo`. Finally it fills `lstLayers` and `imgListLayers` with thumbnails and
 * reapplies the layer selection. Selection changes go through `UpdateUIOnLayerSelectionChange`,
 * which sets menu states, the preview and the property grid for the single selected layer.
 * Processing validates the template, hands filtered test images to `Tool` and locks the UI with
 * `manageControls(false)`; `AfterProcessing` unlocks it on the UI thread and reports errors.
 */
using CoreUI;
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Core;
using PhotoTestTool2.Entities;
using PhotoTestTool2.GoogleAnalytics;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.UpdateChecker;
using SixLabors.ImageSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;
using System.ComponentModel.Design;
using ImageSharpImage = SixLabors.ImageSharp.Image;

namespace PhotoTestTool2
{
    public sealed partial class frmMain : GATrackedForm,
        SystemDialogs.IParentWindowProviderWinForms,
        IErrorCollector,
        SystemDialogs.IUserInteractionProvider,
        SystemDialogs.IMessageBoxProvider,
        SystemDialogs.IFileSelectionService,
        SystemDialogs.IShowInExplorer,
        UpdateChecker.IUpdaterUiProvider,
        CustomUI.PreviewControl.IImageProvider,
        CustomUI.IItemsProvider<TemplateImageLayerInfo>,
        CustomUI.IItemsProviderEx<GradientMap>,
        CustomUI.IItemsProvider<GradientMap>
    {
        /// <summary>
        /// Rebuilds `orientationMask` as the bitwise OR of the `Tag` orientations of the enabled
        /// radio buttons. It therefore depends on `SetOrientationButtonsEnableState` having run
        /// first. For example, with only the vertical and square buttons enabled, the mask becomes
        /// Vertical|Square.
        /// </summary>
        private void UpdateOrientationMask()
        {
            // Starts from zero so that orientations disabled since the last call drop out of the
            // mask.
            orientationMask = 0;
            foreach (var c in new[] { radioVertical, radioHorizontal, radioSquare, radioStories, radioUniversal })
            {
                if (c.Enabled)
                {
                    // Each button's `Tag` must hold a `TemplateOrientation`, otherwise this cast
                    // throws.
                    orientationMask |= (TemplateOrientation)c.Tag;
                }
            }
        }
        private void SetOrientationButtonsEnableState()
        {
            void UpdateOrientationButton(RadioButton x, List<TemplateOrientation> orientations)
            {
                // A button is enabled and shown only when its tagged orientation is a key in the
                // template's `Documents`.
                var enable = !(orientations.FindIndex(y => y == (TemplateOrientation)x.Tag) == -1);
                x.Enabled = enable;
                x.Visible = enable;

                // When the control just before the button in its parent's `Controls` collection is
                // a `Label`, and the button sits at index 2 or later, that label is shown or
                // hidden along with the button.
                int i = x.Parent.Controls.IndexOf(x);
                if (i > 1 && x.Parent.Controls[i - 1] is Label label)
                {
                    label.Visible = enable;
                }
            }

            // With no template loaded the list is empty, so all five buttons end up disabled and
            // hidden.
            var orientations = Tool.Template != null
                ? Tool.Template.Documents.Keys.ToList()
                : [];
            UpdateOrientationButton(radioVertical, orientations);
            UpdateOrientationButton(radioHorizontal, orientations);
            UpdateOrientationButton(radioSquare, orientations);
            UpdateOrientationButton(radioStories, orientations);
            UpdateOrientationButton(radioUniversal, orientations);
        }

        private void UpdateLayersImagesInfo()
        {
            // Cleared before the null check so that a missing template leaves the list empty.
            // Otherwise the list is replaced by the layers of the current frame in the selected
            // orientation.
            layersImagesInfo.Clear();
            if (Tool.Template == null)
                return;
            layersImagesInfo = Tool.Template.GetLayers(CurrentFrameIndex, getSelectedOrientation());
        }

        private void refreshLayerPane(TemplateLayerInfoBase focusedLayer = null)
        {
            // Order matters: button enable state feeds the mask, and both must be settled before
            // an orientation is chosen and layers are loaded for it.
            SetOrientationButtonsEnableState();
            UpdateOrientationMask();
            TemplateOrientation orientation = getSelectedOrientation();
            // Thumbnails below are rendered for the orientation returned here.
            orientation = SwitchToFirstAvailableOrientation(orientation);
            UpdateLayersImagesInfo();
            // The image list is rebuilt from scratch because item image indices are counted from
            // zero by `j`.
            imgListLayers.Images.Clear();

            // `EndUpdate` sits in the `finally` block so the list view resumes painting after the
            // early return for an empty template or after an exception.
            lstLayers.BeginUpdate();
            try
            {
                lstLayers.Items.Clear();
                if (lstLayers.SelectedIndices.Count > 0)
                {
                    lstLayers.SelectedIndices.Clear();
                }

                // With no layers, the placeholder view is shown and the method returns.
                // `refreshTestImagesPane` and the selection update below are then skipped.
                if (layersImagesInfo.Count == 0)
                {
                    makeEmptyLayersListView();
                    return;
                }

                // Displacement maps and basis layers stay in `layersImagesInfo` but get no row in
                // the list.
                Func<TemplateLayerInfoBase, bool> needHideLayer = x =>
                {
                    return x is TemplateDisplacementMapInfo || x is TemplateBasisLayerInfo;
                };

                // `j` advances only when an item is created, so a layer whose thumbnail throws
                // `FileNotFoundException` consumes no index. With layers A, missing B and C, A
                // gets image 0 and C gets image 1.
                var j = 0;
                var layersToBeShown = layersImagesInfo.FindAll(x => !needHideLayer(x));

                foreach (TemplateLayerInfoBase i in layersToBeShown)
                {
                    try
                    {
                        // The image list key is the layer PNG path; `UpdateRasterizationMenu`
                        // later resolves menu icons through the same key via `ImageKey`.
                        string key = i.LayerPngPath;
                        Image thumbnail = thumbnailCache.GetThumbnailImage(i.LayerPngPath, imgListLayers.ImageSize, orientation);
                        imgListLayers.Images.Add(key, thumbnail);
                        ListViewItem item = new ListViewItem(i.Name, j++)
                        {
                            Tag = i
                        };
                        lstLayers.Items.Add(item);
                    }
                    catch (FileNotFoundException)
                    {
                        // A missing layer image is reported and skipped, and the loop goes on with
                        // the remaining layers.
                        ShowErrorMessageBox(
                            "Can't load image for layer: " + i.Name + "\nImage not found: " + i.LayerPngPath);
                    }
                }
                lstLayers.ListViewItemSorter = new LayersListItemSorter();

                //Find focused Layer
                if (focusedLayer != null)
                {
                    // Counts the rows before the one whose `Tag` is the focused layer, compared by
                    // reference. If the layer is not listed, the count equals `Items.Count` and
                    // nothing is selected.
                    var itemsNum = lstLayers.Items.Cast<ListViewItem>().Select(x => x.Tag as TemplateLayerInfoBase)
                        .TakeWhile(x => x != focusedLayer).Count();
                    if (itemsNum < lstLayers.Items.Count)
                    {
                        lstLayers.Items[itemsNum].Selected = true;
                        lstLayers.Items[itemsNum].Focused = true;
                    }
                }

                //layer changes - update test images preview
                refreshTestImagesPane();
                // Called even when nothing was reselected, which puts menus and the property grid
                // into their no-selection state.
                UpdateUIOnLayerSelectionChange();
            }
            finally
            {
                lstLayers.EndUpdate();
            }
        }

        private void lstLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUIOnLayerSelectionChange();
        }

        /// <summary>
        /// Precondition: `Tool.Template` is loaded and the current frame has an entry for the
        /// selected orientation, since the dictionary indexer throws otherwise. For each user
        /// image, taken in reverse order, paired items are built: one set for the menu bar entries
        /// and one for the `dup` entries. Each item's `Tag` carries the user image so the click
        /// handlers can find it.
        /// </summary>
        private void UpdateRasterizationMenu(TemplateLayerInfoBase info)
        {
            TemplateOrientation orientation = getSelectedOrientation();
            var images = Tool.Template.Frames[CurrentFrameIndex]
                .orientations[orientation].UserImages.Reverse();
            foreach (TemplateUserImageInfo ui in images)
            {
                ToolStripMenuItem uiMenu = new ToolStripMenuItem(ui.Name);
                ToolStripMenuItem dupUiMenu = new ToolStripMenuItem(ui.Name);

                ToolStripMenuItem newRasterizationMenuitem = new ToolStripMenuItem(ui.Name);
                ToolStripMenuItem dupNewRasterizationMenuitem = new ToolStripMenuItem(ui.Name);
                // Set only when the user image has a rasterization method bound to the given
                // layer. It decides whether the user image appears under the edit submenus.
                bool haveRasters = false;


                newRasterizationMenuitem.Click += addRasterization_Clicked;
                dupNewRasterizationMenuitem.Click += addRasterization_Clicked;

                foreach (var i in new[] {newRasterizationMenuitem, dupNewRasterizationMenuitem, uiMenu, dupUiMenu } )
                {
                    i.Tag = ui;
                    // Icons come from `imgListLayers` by the user image's PNG path, which works
                    // once the owner's `ImageList` is assigned further down.
                    i.ImageKey = ui.LayerPngPath;
                    i.ImageScaling = ToolStripItemImageScaling.None;
                }

                foreach (SQMethodBase m in ui.MethodsList)
                {
                    ToolStripItem subMenuitem = uiMenu.DropDownItems.Add(m.FriendlyName);
                    ToolStripItem dupSubMenuitem = uiMenu.DropDownItems.Add(m.FriendlyName);
                    // Rasterization entries are labelled with their sprite's name in quotes. Only
                    // those whose `Sprite` is the passed layer are enabled and wired to
                    // `editRasterization_Clicked`, with the method in `Tag`. Every other method is
                    // listed but disabled.
                    if (m is SQMethodRasterization method)
                    {
                        var active = method.Sprite == info;
                        subMenuitem.Enabled = active;
                        dupSubMenuitem.Enabled = active;
                        subMenuitem.Text += " \"" + (method.Sprite).Name + "\"";
                        dupSubMenuitem.Text = subMenuitem.Text;
                        if (active)
                        {
                            subMenuitem.Tag = m;
                            dupSubMenuitem.Tag = m;
                            subMenuitem.Click += editRasterization_Clicked;
                            dupSubMenuitem.Click += editRasterization_Clicked;
                            haveRasters = true;
                        }
                    }
                    else
                    {
                        subMenuitem.Enabled = false;
                        dupSubMenuitem.Enabled = false;
                    }

                    uiMenu.DropDownItems.Add(subMenuitem);
                    dupUiMenu.DropDownItems.Add(dupSubMenuitem);
                }

                // The edit submenus receive a user image only when it has at least one active
                // rasterization. The add submenus receive every user image.
                if (haveRasters)
                {
                    editRasterizationToolStripMenuItem.DropDownItems.Add(uiMenu);
                    dupEditRasterizationToolStripMenuItem.DropDownItems.Add(dupUiMenu);

                    // `Owner` is set once the item is added to a drop-down, so the `ImageList` is
                    // assigned after adding.
                    uiMenu.Owner.ImageList = imgListLayers;

                    dupUiMenu.Owner.ImageList = imgListLayers;
                }

                addRasterizationToolStripMenuItem.DropDownItems.Add(newRasterizationMenuitem);
                dupAddRasterizationToolStripMenuItem.DropDownItems.Add(dupNewRasterizationMenuitem);

                newRasterizationMenuitem.Owner.ImageList = imgListLayers;
                dupNewRasterizationMenuitem.Owner.ImageList = imgListLayers;
            }
        }

        /// <summary>
        /// Does the full per-layer setup only when exactly one row is selected and it carries a
        /// `Tag`; zero or several selected rows take the disabling branch. With one untagged row,
        /// only the rasterization entries at the end are updated, all set to false.
        /// </summary>
        private void UpdateUIOnLayerSelectionChange()
        {
            var haveUserImageRasterizations = false;
            if (lstLayers.SelectedIndices.Count == 1)
            {
                if (lstLayers.Focused) // MSDN very ugly: need to track dublicate item focus rather that IndexChanged event
                    // may be layer is selected by code but its not owns focus, must not reset selected test images
                {
                    lstTestPhotos.SelectedIndices.Clear();
                }

                if (lstLayers.SelectedItems[0].Tag != null)
                {
                    dupMnuContextReloadLayer.Enabled = true;
                    mnuContextReloadLayer.Enabled = true;

                    dupMnuContextReloadAnimatedRoot.Enabled = true;
                    mnuContextReloadAnimatedRoot.Enabled = true;

                    // Selecting a layer forces the source view; result views are disabled because
                    // the preview shows a layer, not a processed test image.
                    radioShowSource.Checked = true;
                    radioShowResult.Enabled = false;
                    radioShowPreviousResult.Enabled = false;
                    dupSelectLayerInPhotoshopToolStripMenuItem.Enabled = true;

                    TemplateLayerInfoBase selectedLayer = lstLayers.SelectedItems[0].Tag as TemplateLayerInfoBase;
                    // Rasterization menus apply only to sprite layers, so this flag drives the
                    // block at the end of the method.
                    haveUserImageRasterizations = selectedLayer is TemplateSpriteInfo;
                    bool isUserImage = selectedLayer is TemplateUserImageInfo;

                    // The text is reset to the enable label first, and switched to the disable
                    // label only when the user image already has a displacement map.
                    dupEditDisplacementMapToolStripMenuItem.Text = StringResources.MainFormMenuItemEnableDM;
                    if (isUserImage &&
                        (selectedLayer as TemplateUserImageInfo).DisplacementMap != null)
                    {
                        dupEditDisplacementMapToolStripMenuItem.Text = StringResources.MainFormMenuItemDisableDM;
                    }

                    mnuToggleFixedRatioModeToolStripMenuItem.Text = StringResources.MainFormMenuItemEnableFixedRatio;
                    if (isUserImage)
                    {
                        var userImage = selectedLayer as TemplateUserImageInfo;
                        // The toggle reads "disable" when the user image's type is already a
                        // fixed-ratio type.
                        if (userImage != null && UserImage.IsFixedRatioType(userImage.UserImageType))
                        {
                            mnuToggleFixedRatioModeToolStripMenuItem.Text =
                                StringResources.MainFormMenuItemDisableFixedRatio;
                        }
                    }

                    EditFiltersToolStripMenuItem.Visible = isUserImage;
                    EditFiltersToolStripMenuItem.Enabled = isUserImage;
                    dupEditFiltersToolStripMenuItem.Enabled = isUserImage;
                    dupEditDisplacementMapToolStripMenuItem.Enabled = isUserImage;
                    mnuToggleFixedRatioModeToolStripMenuItem.Enabled = isUserImage;
                    DynamicMasksCreationSettingsToolStripMenuItem.Enabled = isUserImage;
                    DynamicMasksCreationSettingsToolStripMenuItem.Visible = isUserImage;
                    DynamicMasksCreationSettingsMenubarItem.Enabled = isUserImage;
                    mnuConvertUserImage.Enabled = isUserImage;
                    // Receives null for layers that are not user images, and then returns without
                    // changing the individual convert items. Their parent menu is disabled on the
                    // line above.
                    SetConvertMenuitemsEnabledState(selectedLayer as TemplateUserImageInfo);

                    bool isDynMaskTarget = selectedLayer is IDynamicMaskTarget;
                    DynamicMasksApplySettingsToolStripMenuItem.Enabled = isDynMaskTarget;
                    DynamicMasksApplySettingsToolStripMenuItem.Visible = isDynMaskTarget;
                    dupDynamicMasksApplySettingsToolStripMenuItem.Enabled = isDynMaskTarget;

                    bool isDynPosTarget = selectedLayer is IDynamicPositionTarget;
                    dupDynamicPositionToolStripMenuItem.Enabled = isDynPosTarget;

                    SetLayerForPreview(selectedLayer);

                    gridLayerProps.SelectedObject = (lstLayers.SelectedItems[0].Tag as TemplateLayerInfoBase);
                }
            }
            else
            {
                SetLayerForPreview(null);

                dupMnuContextReloadLayer.Enabled = false;
                mnuContextReloadLayer.Enabled = false;

                dupMnuContextReloadAnimatedRoot.Enabled = false;
                mnuContextReloadAnimatedRoot.Enabled = false;

                dupEditFiltersToolStripMenuItem.Enabled = false;
                dupEditDisplacementMapToolStripMenuItem.Enabled = false;
                mnuToggleFixedRatioModeToolStripMenuItem.Enabled = false;
                DynamicMasksApplySettingsToolStripMenuItem.Enabled = false;
                DynamicMasksApplySettingsToolStripMenuItem.Visible = false;
                dupDynamicMasksApplySettingsToolStripMenuItem.Enabled = false;
                DynamicMasksCreationSettingsToolStripMenuItem.Enabled = false;
                DynamicMasksCreationSettingsToolStripMenuItem.Visible = false;
                DynamicMasksCreationSettingsMenubarItem.Enabled = false;
                mnuConvertUserImage.Enabled = false;
                dupDynamicPositionToolStripMenuItem.Enabled = false;
                dupSelectLayerInPhotoshopToolStripMenuItem.Enabled = false;

                // A placeholder object is shown rather than leaving the previous layer's
                // properties visible.
                gridLayerProps.SelectedObject = new EmptyPropertyGridHandler();
            }

            // The edit entry also needs drop-down items, which exist only if
            // `UpdateRasterizationMenu` found an active rasterization.
            editRasterizationToolStripMenuItem.Enabled = haveUserImageRasterizations &&
                                                         editRasterizationToolStripMenuItem.DropDownItems.Count > 0;
            editRasterizationToolStripMenuItem.Visible = haveUserImageRasterizations;
            dupEditRasterizationToolStripMenuItem.Enabled = haveUserImageRasterizations &&
                                                            dupEditRasterizationToolStripMenuItem.DropDownItems.Count >
                                                            0;
            addRasterizationToolStripMenuItem.Enabled = haveUserImageRasterizations;
            addRasterizationToolStripMenuItem.Visible = haveUserImageRasterizations;
            dupAddRasterizationToolStripMenuItem.Enabled = haveUserImageRasterizations;
            manageRasterizationToolStripMenuItem.Enabled = haveUserImageRasterizations;
            manageRasterizationToolStripMenuItem.Visible = haveUserImageRasterizations;
            dupManageRasterizationToolStripMenuItem.Enabled = haveUserImageRasterizations;
        }

        /// <summary>
        /// Enables all four conversion targets, then disables the one matching the current type.
        /// Flags are checked in this order: MOVING, FOREGROUND without REFERENCE, FOREGROUND with
        /// REFERENCE, FACE; the first match returns. For FOREGROUND|REFERENCE, the MOVING and
        /// FOREGROUND-only checks fail, so only FSQR is disabled. A type with both MOVING and FACE
        /// disables only Frame.
        /// </summary>
        private void SetConvertMenuitemsEnabledState(TemplateUserImageInfo selectedUserImage)
        {
            if (selectedUserImage == null)
                return;
            foreach (ToolStripMenuItem item in new[]
                     {
                         mnuConvertUserImageToFace, mnuConvertUserImageToFrame, mnuConvertUserImageToFSQ,
                         mnuConvertUserImageToFSQR
                     })
            {
                item.Enabled = true;
            }

            if (selectedUserImage.UserImageType.HasFlag(UserImage.UserImageType.MOVING))
            {
                mnuConvertUserImageToFrame.Enabled = false;
                return;
            }

            if (selectedUserImage.UserImageType.HasFlag(UserImage.UserImageType.FOREGROUND) &&
                !selectedUserImage.UserImageType.HasFlag(UserImage.UserImageType.REFERENCE))
            {
                mnuConvertUserImageToFSQ.Enabled = false;
                return;
            }

            if (selectedUserImage.UserImageType.HasFlag(UserImage.UserImageType.FOREGROUND) &&
                selectedUserImage.UserImageType.HasFlag(UserImage.UserImageType.REFERENCE))
            {
                mnuConvertUserImageToFSQR.Enabled = false;
                return;
            }

            if (selectedUserImage.UserImageType.HasFlag(UserImage.UserImageType.FACE))
            {
                mnuConvertUserImageToFace.Enabled = false;
            }
        }

        /// <summary>
        /// Handler for the add entries, whose `Tag` is a user image. It opens the collection editor
        /// on that image's `MethodsList` for the selected sprite, in New mode.
        /// </summary>
        private void addRasterization_Clicked(object sender, EventArgs e)
        {
            ToolStripMenuItem client = sender as ToolStripMenuItem;
            TemplateLayerInfoBase selectedLayer = GetSelectedTemplateLayer();

            if (selectedLayer is TemplateSpriteInfo && client.Tag is TemplateUserImageInfo)
            {
                CustomUI.PropertyEditorRunner runner = new CustomUI.PropertyEditorRunner(
                    client.Tag,
                    nameof(TemplateUserImageInfo.MethodsList),
                    gridLayerProps.Site, this);

                // The startup service is registered before `Run` so the collection editor can pick
                // up which sprite and action to start with.
                runner.AddService(typeof(CustomUI.CollectionEditor.IStartupService<SQMethodBase>),
                    new RasterizationService(
                        client.Tag as TemplateUserImageInfo,
                        selectedLayer as TemplateSpriteInfo,
                        null,
                        RasterizationService.StartupAction.New));
                runner.Run();
            }
        }

        /// <summary>
        /// The clicked entry's `Tag` is the rasterization method. Its `OwnerItem` is the user image
        /// submenu, whose `Tag` holds the user image. Both must match, and a sprite must be
        /// selected, for the editor to open in Edit mode.
        /// </summary>
        private void editRasterization_Clicked(object sender, EventArgs e)
        {
            ToolStripMenuItem client = sender as ToolStripMenuItem;
            ToolStripItem parentMenuItem = client.OwnerItem;
            TemplateLayerInfoBase selectedLayer = GetSelectedTemplateLayer();

            if (selectedLayer is TemplateSpriteInfo && parentMenuItem.Tag is TemplateUserImageInfo &&
                client.Tag is SQMethodRasterization)
            {
                CustomUI.PropertyEditorRunner runner = new CustomUI.PropertyEditorRunner(
                    parentMenuItem.Tag,
                    nameof(TemplateUserImageInfo.MethodsList),
                    gridLayerProps.Site, this);

                runner.AddService(typeof(CustomUI.CollectionEditor.IStartupService<SQMethodBase>),
                    new RasterizationService(
                        parentMenuItem.Tag as TemplateUserImageInfo,
                        selectedLayer as TemplateSpriteInfo,
                        client.Tag as SQMethodRasterization,
                        RasterizationService.StartupAction.Edit));
                runner.Run();
            }
        }

        /// <summary>
        /// Opens the property editor on the sprite's `EditorRunnerField`; the handler does nothing
        /// when the selection is not a sprite.
        /// </summary>
        private void manageRasterizationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateSpriteInfo selectedLayer = GetSelectedTemplateLayer() as TemplateSpriteInfo;
            if (selectedLayer != null)
            {
                CustomUI.PropertyEditorRunner runner = new CustomUI.PropertyEditorRunner(
                    selectedLayer,
                    nameof(TemplateSpriteInfo.EditorRunnerField),
                    gridLayerProps.Site, this);

                runner.Run();
            }
        }

        private void radioOrientation_CheckedChanged(object sender, EventArgs e)
        {
            // `CheckedChanged` fires on both the button being cleared and the one being set; this
            // guard makes the pane refresh once per switch.
            if ((sender as RadioButton).Checked)
            {
                refreshLayerPane();
            }
        }

        /// <summary>
        /// Completion callback of processing, possibly raised off the UI thread, so its work is
        /// queued through `InvokeIfRequired`. It re-enables the controls, then sends an error event
        /// and shows a message box, or sends a success event.
        /// </summary>
        private void AfterProcessing(AggregateException ae)
        {
            InvokeIfRequired(delegate
            {
                manageControls(true);
                btnProcessAll.Enabled = true;

                if (ae != null)
                {
                    string message = ae.ToErrorMessage();
                    // The caption is built from a fixed task name.
                    string caption = String.Format(StringResources.MainFormMBTaskErrorTitleFmt1, "DEBUG_TASK");
                    GA.ProcessingEvent.Send("error", "after processing", message);
                    ShowErrorMessageBox(message, caption);
                }
                else
                {
                    GA.ProcessingEvent.Send("finish success");
                }
            });
        }

        /// <summary>
        /// Every item must be a `ListViewItem` whose `Tag` is a `TestImageInfo`, or the casts
        /// throw. Without `force`, only images in the VALID or RELOAD_REQUIRED state are passed.
        /// The filter is deferred until `Tool.ProcessTestImages` enumerates it. The returned flag
        /// is treated by callers as "processing started".
        /// </summary>
        private bool processTestImages(IEnumerable items, bool force = false)
        {
            // Sent before filtering, so it is recorded even if no image qualifies.
            GA.ProcessingEvent.Send("begin");

            IEnumerable<TestImageInfo> images = items.Cast<ListViewItem>()
                .Select(item => item.Tag)
                .Cast<TestImageInfo>()
                .Where(x => x.ViewState == TestImageInfo.State.VALID ||
                            x.ViewState == TestImageInfo.State.RELOAD_REQUIRED ||
                            force);

            return Tool.ProcessTestImages(images);
        }


        /// <summary>
        /// With `finished` false, locks file, insert, settings, layer and template menus, reload
        /// buttons and the property grid, and shows the cancel button. With `finished` true,
        /// restores them. Save items are disabled while running and are not re-enabled here;
        /// `UpdateUIOnProjectChange` is called instead.
        /// </summary>
        private void manageControls(bool finished)
        {
            fileToolStripMenuItem.Enabled = finished;
            CreateToolStripMenuItem.Enabled = finished;
            openToolStripMenuItem.Enabled = finished;
            changeProjectToolStripMenuItem.Enabled = finished;
            refreshCurrentToolStripMenuItem.Enabled = finished;
            mnuExit.Enabled = finished;

            insertToolStripMenuItem.Enabled = finished;
            addGraphicLayerToolStripMenuItem.Enabled = finished;

            settingsToolStripMenuItem.Enabled = finished;
            layerToolStripMenuItem.Enabled = finished;
            templateToolStripMenuItem.Enabled = finished;
            langToolStripMenuItem.Enabled = finished;

            btnReload.Enabled = finished;
            btnReloadFrame.Enabled = finished;
            contextMenuLayers.Enabled = finished;
            gridLayerProps.Enabled = finished;

            // The context entry follows its menu bar counterpart, so it stays disabled after
            // processing if that counterpart is disabled.
            processMultipleTestPhotosContextMenuItem.Enabled = finished && processMultipleTestPhotosToolStripMenuItem.Enabled;

            cancelButton.Visible = !finished;
            // Re-enabled on each call so the cancel button is clickable at the start of every run,
            // whatever its earlier state.
            cancelButton.Enabled = true;
            
            if (!finished)
            {
                saveToolStripMenuItem.Enabled = false;
                saveAsToolStripMenuItem.Enabled = false;
                return;
            }

            UpdateUIOnProjectChange();
        }

        private void btnProcessAll_Click(object sender, EventArgs e)
        {
            // Processing starts only after template validation passes. All listed test images are
            // offered, without `force`, so images in other states are skipped.
            if (Core.TestTool.ValidationIsFailed(ValidateTemplateBeforeProcessing(true)))
                return;
            bool processing = processTestImages(lstTestPhotos.Items);

            if (processing)
            {
                manageControls(false);
                // This button is re-enabled in `AfterProcessing`, not by `manageControls`.
                btnProcessAll.Enabled = false;
            }
        }

        private void btnProcessSelected_Click(object sender, EventArgs e)
        {
            if (Core.TestTool.ValidationIsFailed(ValidateTemplateBeforeProcessing(true)))
                return;
            if (lstTestPhotos.SelectedIndices.Count > 0)
            {
                // `force` is true, so every selected image is processed whatever its state. Unlike
                // processing all, this path leaves `btnProcessAll` as it is.
                bool processing = processTestImages(lstTestPhotos.SelectedItems, true);
                if (processing)
                {
                    manageControls(false);
                }
            }
            else
            {
                ShowErrorMessageBox(StringResources.MainFormMBNoTestPhotoSelected);
            }
        }

        /// <summary>
        /// Off the UI thread the action is queued with `BeginInvoke` and the call returns without
        /// waiting. On the UI thread it runs at once.
        /// </summary>
        private void InvokeIfRequired(System.Windows.Forms.MethodInvoker action)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(action); //action must be non blocking, otherwise it can cause deadlock
            }
            else
            {
                action();
            }
        }
    }
}
