using System.Collections.Generic;
using System.Linq;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>Tells whether a mask kind of a user image is used by a layer's mask or position.</summary>
public static class MaskUsageChecker
{
    /// <summary>
    /// Looks at the masks and positions of the user image's orientation; the layer being edited counts
    /// with its pending (unsaved) mask or position in place of the stored one.
    /// </summary>
    public static bool MaskIsUsed(DynamicMaskKind maskKind, TemplateUserImageInfo userImage,
        DynamicMaskGeometry pendingSettings, TemplateLayerInfoBase layerBeingEdited) =>
        (userImage.Parent?.Layers ?? []).SelectMany(layer => Geometries(layer, pendingSettings, layerBeingEdited))
            .SelectMany(geometry => geometry?.Masks ?? [])
            .Any(mask => mask.UserImageInfo == userImage && mask.FilterType == maskKind);

    private static IEnumerable<DynamicMaskGeometry> Geometries(TemplateLayerInfoBase layer,
        DynamicMaskGeometry pendingSettings, TemplateLayerInfoBase layerBeingEdited)
    {
        bool edited = layer == layerBeingEdited && pendingSettings != null;
        yield return edited && pendingSettings is DynamicMaskApplyInfo ? pendingSettings : (layer as IDynamicMaskTarget)?.DynamicMask;
        yield return edited && pendingSettings is DynamicPositionMaskInfo ? pendingSettings : (layer as IDynamicPositionTarget)?.DynamicPosition;
    }
}
