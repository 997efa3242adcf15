/*
 * Edits a DynamicMaskCreationInfo value by giving each of its mask controls a tab after the
 * designer's help tab. Load reads the value, keeps its user image and puts a property grid on a
 * clone of each configurable control. Ok turns the objects in those grids into a new value with
 * that user image and closes with OK, while Cancel closes without building one. Tabs whose mask is
 * already in use get the image list's first icon, and the startup service, when registered, picks
 * the tab that opens selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.DynamicMaskEditor;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SysLib;

namespace PhotoTestTool2;

public partial class DynamicMaskDetectionUIEditorForm : FormWithValue, IFormWithValue<DynamicMaskDetectionUIEditorForm>
{
    /// <summary>
    /// Only Photo and default-kind masks get an entry; Sticker and Local tabs have none, so Ok
    /// never passes settings for them. The dictionary is keyed by mask type, so a second control
    /// with the same type makes Add throw during Load.
    /// </summary>
    private readonly IDictionary<DynamicMaskType, PropertyGrid> propertyGrids = new Dictionary<DynamicMaskType, PropertyGrid>();
    /// <summary>
    /// Set in Load, passed to CreateWithSettings by Ok and cleared in FormClosed, so Ok only works
    /// between those two events.
    /// </summary>
    private TemplateUserImageInfo userImage;

    public static DynamicMaskDetectionUIEditorForm Create(object value, ITypeDescriptorContext context,
        IServiceProvider provider)
    {
        return new DynamicMaskDetectionUIEditorForm(value, context, provider);
    }

    private DynamicMaskDetectionUIEditorForm(object value, ITypeDescriptorContext context, IServiceProvider provider)
        : base(value, context, provider)
    {
        InitializeComponent();
        LocalizeComponent();
    }

    private void LocalizeComponent()
    {
        btnCancel.Text = StringResources.ButtonCancel;
        Text = StringResources.DynamicMaskDetectionUIEditorFormCaption;
        tabPageHelp.Text = StringResources.MainFormMenuItemHelp;

        var helpLink = StringResources.DynamicMaskDetectionUIEditorFormHelpLinkText;
        linkLabelAnnotation.AddTextWithLinkArea(StringResources.DynamicMaskDetectionUIEditorFormAnnotation1,
            helpLink);
    }

    private void DynamicMaskDetectionUIEditorForm_Load(object sender, EventArgs e)
    {
        // A direct cast, so a Value that is not a DynamicMaskCreationInfo throws
        // InvalidCastException here.
        var dynamicMaskCreationInfo = (DynamicMaskCreationInfo)Value;
        userImage = dynamicMaskCreationInfo.UserImage;

        // GetService returns null when the service is not registered, which is why the calls below
        // use ?. and a null check.
        var startupService = serviceProvider.GetService<IDynamicMaskDetectionEditorStartupService>();

        // Index 0 is the designer's help tab and each Add appends, so the first mask's tab is at
        // 1, the second at 2 and so on.
        var i = 1;
        foreach (var sqMethodMasksControl in dynamicMaskCreationInfo.EnumerateMaskControls())
        {
            var maskType = sqMethodMasksControl.MaskType;
            tabControl.TabPages.Add(maskType.GetFriendlyName());
            var tabPage = tabControl.TabPages[i++];
            // The kind stored here is how the tab to select is found after the loop; the help tab
            // keeps a null Tag.
            tabPage.Tag = maskType.MaskKind;

            switch (maskType.MaskKind)
            {
                case DynamicMaskKind.Sticker or DynamicMaskKind.Local:
                    var noSettingsLabel = new Label
                    {
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                        Dock = DockStyle.Fill,
                        Text = maskType.MaskKind switch
                        {
                            DynamicMaskKind.Sticker => StringResources
                                .DynamicMaskDetectionUIEditorForm_NoSettingsForStickerMask,
                            DynamicMaskKind.Local => StringResources
                                .DynamicMaskDetectionUIEditorForm_NoSettingsForLocalMask,
                            _ => throw new ArgumentOutOfRangeException("MaskKind")
                        }
                    };

                    tabPage.Controls.Add(noSettingsLabel);
                    break;
                case DynamicMaskKind.Photo:
                    // The grid edits the object returned by Clone, not the control inside Value;
                    // Ok reads these grid objects back.
                    var photoMethodControl = new UserphotoMaskGenerationSettingsControl
                    {
                        PropertyGrid =
                        {
                            ToolbarVisible = false,
                            SelectedObject = sqMethodMasksControl.Clone()
                        },
                        Dock = DockStyle.Fill
                    };

                    propertyGrids.Add(maskType, photoMethodControl.PropertyGrid);
                    tabPage.Controls.Add(photoMethodControl);
                    break;
                default:
                    var propertyGrid = new PropertyGrid
                    {
                        ToolbarVisible = false,
                        Dock = DockStyle.Fill,
                        SelectedObject = sqMethodMasksControl.Clone()
                    };

                    tabPage.Controls.Add(propertyGrid);
                    propertyGrids.Add(maskType, propertyGrid);
                    break;
            }

            {
                // Runs on every pass over all grids added so far, so each grid gets this sort
                // order even though earlier ones are set again.
                foreach (var propertyGrid in propertyGrids.Values)
                {
                    propertyGrid.PropertySort = PropertySort.CategorizedAlphabetical;
                }
            }

            // With no startup service, null pending settings and a null layer are passed. Image
            // index 0 is the first image in imageList1, the one keyed greenDotIcon.png.
            if (MaskUsageChecker.MaskIsUsed(maskType.MaskKind, userImage,
                    startupService?.PendingSettings, startupService?.LayerBeingEdited))
            {
                tabPage.ImageIndex = 0;
                tabPage.ToolTipText = StringResources.DynamicMaskDetectionUIEditorFormGreenMarkTooltip;
            }
        }

        // If editing start was called from List of user images form, we already known what dynamic mask type to
        // specify. So set it currently active, as a touch of comfort.
        if (startupService is not null)
        {
            // Matches on kind only, so when several tabs share a kind the first one wins, and if
            // none matches the help tab stays selected.
            var currentTabPage = tabControl.TabPages.Cast<TabPage>().FirstOrDefault(tabPage =>
                tabPage.Tag is DynamicMaskKind maskKind && maskKind == startupService.MaskKind
            );

            if (currentTabPage is not null)
            {
                tabControl.SelectedTab = currentTabPage;
            }
        }
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        // Extract user settings from property grids, and then add them to template.
        var methodControlsWithSettings = propertyGrids.Values.Select(pg => pg.SelectedObject as SQMethodMasksControl)
            .ToArray();

        var value = DynamicMaskCreationInfo.CreateWithSettings(userImage, methodControlsWithSettings);
        Value = value;
        Close(DialogResult.OK);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close(DialogResult.Cancel);
    }

    private void linkLabelAnnotation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The link target comes from a string resource rather than from the clicked link area.
        SystemUtils.OpenHyperlink(StringResources.DynamicMaskUIEditorFormHelpLink);
    }

    private void DynamicMaskDetectionUIEditorForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Free resource.
        userImage = null;
    }
}
