using System;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>Tells whether a mask kind of a user image is used by a layer's mask or position.</summary>
public static class MaskUsageChecker
{
    public static bool MaskIsUsed(DynamicMaskKind maskKind, TemplateUserImageInfo userImage,
        DynamicMaskGeometry pendingSettings, TemplateLayerInfoBase layerBeingEdited) =>
        throw new NotImplementedException();
}
