using System.Collections.Generic;
using System.Linq;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>Checks an edited mask or position before the editor accepts it.</summary>
public class DynamicMaskEditorValidator(DynamicMaskEditorValidator.IValidationActions actions)
{
    /// <summary>How the validator reports what it finds.</summary>
    public interface IValidationActions
    {
        void ShowErrorMessage(string message);

        void ShowMasksDependencyGraph(DynamicMaskGeometry result, TemplateLayerInfoBase layer, string message,
            List<TemplateLayerInfoBase> cycleFound);
    }

    /// <summary>
    /// Refuses a face segments mask without parts (an error message), and a position of the layer that depends on
    /// the layer itself through the other layers' positions (the dependency graph with the cycle).
    /// </summary>
    public bool Validate(DynamicMaskGeometry result, TemplateLayerInfoBase layer)
    {
        var noParts = result.Masks.Where(x => x.FilterType == DynamicMaskKind.faceSegments && x.FilterType.MaskParts == FaceSegments.None).ToList();
        if (noParts.Count > 0)
        {
            actions.ShowErrorMessage(string.Join("\n", noParts.Select(x => string.Format(StringResources.DynamicMaskEditorNoFacePartsFmt,
                x.UserImageInfo.Name, x.FilterType.GetFriendlyName()))));
            return false;
        }

        if (result is DynamicPositionMaskInfo && FindCycle(layer, result, layer, []) is { } cycle)
        {
            // The path runs from the layer through the sources it depends on; the message names it from source to user.
            var names = cycle.Take(1).Concat(Enumerable.Reverse(cycle)).Select(x => x.Name);
            actions.ShowMasksDependencyGraph(result, layer, string.Format(StringResources.DynamicPositionEditorCycleFmt, string.Join(" → ", names)), cycle);
            return false;
        }

        return true;
    }

    /// <summary>The path from <paramref name="from"/> through position sources back to <paramref name="layer"/>, or null.</summary>
    private static List<TemplateLayerInfoBase> FindCycle(TemplateLayerInfoBase from, DynamicMaskGeometry edited,
        TemplateLayerInfoBase layer, List<TemplateLayerInfoBase> path)
    {
        if (path.Count > 0 && from == layer)
            return path;
        if (path.Contains(from))
            return null;
        var position = from == layer ? edited : (from as IDynamicPositionTarget)?.DynamicPosition;
        path.Add(from);
        foreach (var source in position?.Masks.Select(x => x.UserImageInfo).Distinct() ?? [])
        {
            if (FindCycle(source, edited, layer, path) is { } cycle)
                return cycle;
        }
        path.RemoveAt(path.Count - 1);
        return null;
    }
}
