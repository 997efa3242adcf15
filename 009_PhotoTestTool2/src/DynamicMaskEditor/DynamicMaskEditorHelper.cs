using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.MenuDescriptor;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.DataSavers;
using SysLib;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>
/// The logic of the dynamic mask editor behind <see cref="IMaskEditorUI{T}"/>: the rows it shows, what
/// the toolbar allows, and the mask or position it makes.
/// </summary>
public class DynamicMaskEditorHelper<T> where T : IUiItem
{
    private readonly DynamicMaskGeometry maskInfo;
    private readonly IServiceProvider provider;
    private readonly IMaskEditorUI<T> ui;
    private readonly DynamicMaskEditorValidator validator;

    /// <summary>The rows as the window holds them: the list it was given, which it edits in place.</summary>
    private List<T> rows = [];

    private DynamicMaskEditorHelper(DynamicMaskGeometry maskInfo, EditorMode editorMode, TemplateLayerInfoBase targetLayer,
        IServiceProvider provider, IMaskEditorUI<T> ui, DynamicMaskEditorValidator validator)
    {
        this.maskInfo = maskInfo;
        EditorMode = editorMode;
        TargetLayer = targetLayer;
        this.provider = provider;
        this.ui = ui;
        this.validator = validator;
    }

    /// <summary>The mode is the edited property's (a layer's position or its mask), the target layer the edited object.</summary>
    public static DynamicMaskEditorHelper<T> Create(DynamicMaskGeometry maskInfo, ITypeDescriptorContext context,
        IServiceProvider provider, IMaskEditorUI<T> ui, DynamicMaskEditorValidator.IValidationActions validationActions) =>
        new(maskInfo, context.PropertyDescriptor.PropertyType == typeof(DynamicPositionMaskInfo) ? EditorMode.DynamicPosition : EditorMode.MaskApply,
            (TemplateLayerInfoBase)context.Instance, provider, ui, new DynamicMaskEditorValidator(validationActions));

    public EditorMode EditorMode { get; }

    public TemplateLayerInfoBase TargetLayer { get; }

    /// <summary>The other layers of the orientation that have settings of this mode, each copying them into the window.</summary>
    public MenuDescriptor CopyMenuDescriptor
    {
        get
        {
            var menu = new MenuDescriptor();
            foreach (var layer in TargetLayer.Parent?.Layers ?? [])
            {
                if (layer != TargetLayer && StoredGeometry(layer) is { Masks.Count: > 0 } geometry)
                    menu.Items.Add(new MenuDescriptor { Text = layer.Name, Click = () => CopyFrom(geometry) });
            }
            return menu;
        }
    }

    /// <summary>
    /// The stored masks in their order, then a row for each user image of the orientation that none of them uses;
    /// <paramref name="isNatural"/> tells whether the stored masks follow the user images' order in the template.
    /// </summary>
    public List<T> GetSortedMaskSources(out bool isNatural) => rows = CreateRows(maskInfo, out isNatural);

    public bool IsResultValid(DynamicMaskGeometry result) => validator.Validate(result, TargetLayer);

    /// <summary>The ticked rows' masks in row order, with the mode's own setting.</summary>
    public DynamicMaskGeometry CreateEditedValue(UIParameters<T> parameters)
    {
        var masks = parameters.UIItems.Where(x => x.IsSelected).Select(x => x.MaskInfo).ToList();
        return EditorMode == EditorMode.DynamicPosition
            ? new DynamicPositionMaskInfo { Masks = masks, PositionType = parameters.PositionType }
            : new DynamicMaskApplyInfo { Masks = masks, IgnorePSDMask = parameters.IgnorePsdMask };
    }

    public UIParameters<T> CreateUiParametersFromUiItems(IEnumerable<T> items, bool ignorePsdMask,
        DynamicPositionType positionType) => new([.. items], ignorePsdMask, positionType);

    public void OpenHelpLink() => SystemUtils.OpenHyperlink(StringResources.DynamicMaskUIEditorFormHelpLink);

    /// <summary>
    /// After the warning (unless the user asked not to see it again), the detection settings of the row's user image,
    /// opened on the row's mask kind, the window's unsaved settings marking the masks used; they are kept at once.
    /// </summary>
    public void RunDetectionSettingsEditor(List<T> items, UIParameters<T> parameters)
    {
        if (!Settings.Default.DoNotShowDetectionEditorWarning)
        {
            ui.ShowDetectionSettingsWarning(out bool doNotShowAgain);
            if (doNotShowAgain)
            {
                Settings.Default.DoNotShowDetectionEditorWarning = true;
                Settings.Default.Save();
            }
        }

        var userImage = items[0].UserImage;
        var services = new ServiceProvider(provider).AddService(typeof(IDynamicMaskDetectionEditorStartupService),
            new StartupService(items[0].MaskInfo.FilterType.MaskKind, CreateEditedValue(parameters), TargetLayer));
        var result = (DynamicMaskCreationInfo)ui.CreatePropertyEditorRunner(userImage, nameof(TemplateUserImageInfo.DetectionInfo), services).Run();
        if (result != null && !ReferenceEquals(result, userImage.DetectionInfo))
        {
            userImage.DetectionInfo = result;
            // The main window gives its project as the detector settings' provider.
            if (provider?.GetService(typeof(IDetectorVersionProvider)) is Ptt2Project project)
                UserImageSaver.UpdateUserImageInfo(userImage, project);
        }
    }

    /// <summary>Some selected row is below the selected rows' count, so not all of them are at the top already.</summary>
    public bool CanMoveUp(List<T> items) => items.Any(x => rows.IndexOf(x) >= items.Count);

    public bool CanMoveDown(List<T> items) => items.Any(x => rows.IndexOf(x) < rows.Count - items.Count);

    public bool CanDuplicate(List<T> items) => items.Count > 0;

    /// <summary>Each user image keeps a row, so that it can still be chosen.</summary>
    public bool CanRemove(IList<T> allItems, List<T> items) => items.Count > 0 &&
        items.All(x => allItems.Count(y => y.UserImage == x.UserImage) > items.Count(y => y.UserImage == x.UserImage));

    /// <summary>The settings are a user image's: one row at a time.</summary>
    public bool CanOpenSettings(List<T> items) => items.Count == 1;

    private DynamicMaskGeometry StoredGeometry(TemplateLayerInfoBase layer) => EditorMode == EditorMode.DynamicPosition
        ? (layer as IDynamicPositionTarget)?.DynamicPosition
        : (layer as IDynamicMaskTarget)?.DynamicMask;

    private void CopyFrom(DynamicMaskGeometry geometry)
    {
        var parameters = new UIParameters<T>(CreateRows(geometry, out bool isNatural),
            (geometry as DynamicMaskApplyInfo)?.IgnorePSDMask ?? false, (geometry as DynamicPositionMaskInfo)?.PositionType ?? default);
        ui.UpdateSettingsInUI(parameters, isNatural);
    }

    /// <summary>Rows of copies of the geometry's masks, so that the window's edits stay there until OK.</summary>
    private List<T> CreateRows(DynamicMaskGeometry geometry, out bool isNatural)
    {
        var userImages = TargetLayer.Parent?.UserImages.ToList() ?? [];
        var masks = geometry?.Masks ?? [];
        var order = masks.Select(x => userImages.IndexOf(x.UserImageInfo)).ToList();
        isNatural = order.Zip(order.Skip(1), (a, b) => a <= b).All(x => x);
        return [.. masks.Select(x => ui.CreateUiItem(x.Clone())),
            .. userImages.Where(x => masks.All(y => y.UserImageInfo != x)).Select(x => ui.CreateUiItem(x))];
    }

    private sealed record StartupService(DynamicMaskKind MaskKind, DynamicMaskGeometry PendingSettings,
        TemplateLayerInfoBase LayerBeingEdited) : IDynamicMaskDetectionEditorStartupService;
}
