using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>
/// Given to the detection settings editor by the window that opens it: the mask kind to show first
/// and the edits not yet saved, for the used-mask marks.
/// </summary>
public interface IDynamicMaskDetectionEditorStartupService
{
    DynamicMaskKind MaskKind { get; }

    DynamicMaskGeometry PendingSettings { get; }

    TemplateLayerInfoBase LayerBeingEdited { get; }
}
