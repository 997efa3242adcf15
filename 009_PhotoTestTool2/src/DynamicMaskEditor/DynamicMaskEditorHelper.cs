using System;
using System.Collections.Generic;
using System.ComponentModel;
using PhotoTestTool2.CustomUI.MenuDescriptor;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>
/// The logic of the dynamic mask editor behind <see cref="IMaskEditorUI{T}"/>: the rows it shows, what
/// the toolbar allows, and the mask or position it makes. The mask editors are a later issue's job.
/// </summary>
public class DynamicMaskEditorHelper<T> where T : IUiItem
{
    public static DynamicMaskEditorHelper<T> Create(DynamicMaskGeometry maskInfo, ITypeDescriptorContext context,
        IServiceProvider provider, IMaskEditorUI<T> ui, DynamicMaskEditorValidator.IValidationActions validationActions) =>
        throw new NotImplementedException();

    public EditorMode EditorMode => throw new NotImplementedException();

    public TemplateLayerInfoBase TargetLayer => throw new NotImplementedException();

    public MenuDescriptor CopyMenuDescriptor => throw new NotImplementedException();

    public List<T> GetSortedMaskSources(out bool isNatural) => throw new NotImplementedException();

    public bool IsResultValid(DynamicMaskGeometry result) => throw new NotImplementedException();

    public DynamicMaskGeometry CreateEditedValue(UIParameters<T> parameters) => throw new NotImplementedException();

    public UIParameters<T> CreateUiParametersFromUiItems(IEnumerable<T> items, bool ignorePsdMask,
        DynamicPositionType positionType) => throw new NotImplementedException();

    public void OpenHelpLink() => throw new NotImplementedException();

    public void RunDetectionSettingsEditor(List<T> items, UIParameters<T> parameters) => throw new NotImplementedException();

    public bool CanMoveUp(List<T> items) => throw new NotImplementedException();

    public bool CanMoveDown(List<T> items) => throw new NotImplementedException();

    public bool CanDuplicate(List<T> items) => throw new NotImplementedException();

    public bool CanRemove(IList<T> allItems, List<T> items) => throw new NotImplementedException();

    public bool CanOpenSettings(List<T> items) => throw new NotImplementedException();
}
