/*
 * Flattens the step tree depth first once, at construction, and resolves link URIs to steps: the
 * scheme picks the search, the host gives the mask name or frame id, and for layer proxies the
 * path gives the layer id. Steps added to the tree after construction are not found.
 */
using MoreLinq;
using TemplateDebugger.Core.Model.Steps;


namespace TemplateDebugger.Core.Model;

public class StepsNavigator
{
    private readonly List<StepBase> allSteps;

    internal StepsNavigator(IEnumerable<StepBase> topLevelSteps)
    {
        allSteps = topLevelSteps.SelectMany(x =>
                x.TraverseDepthFirst(t => t.Items))
            .ToList();
    }

    internal StepBase? FindDynamicMaskSource(string maskName)
    {
        ArgumentNullException.ThrowIfNull(maskName);

        // Names match ignoring case; the first match in depth-first order wins, and null means
        // none.
        return allSteps.FirstOrDefault(x =>
            x is OutputDynamicMaskStep &&
            ((OutputDynamicMaskStep)x).MaskName.Equals(maskName, StringComparison.OrdinalIgnoreCase));
    }

    internal StepBase? FindDetectorMaskSource(string maskName)
    {
        ArgumentNullException.ThrowIfNull(maskName);

        return allSteps.FirstOrDefault(x =>
            x is DetectionMaskStep &&
            ((DetectionMaskStep)x).MaskName.Equals(maskName, StringComparison.OrdinalIgnoreCase));
    }

    private StepBase? FindLayerProxySourceStep(string frameIdStr, string layerIdStr)
    {
        ArgumentNullException.ThrowIfNull(frameIdStr);
        ArgumentNullException.ThrowIfNull(layerIdStr);
        // В некоторых случаях на uri налипает слэш в начале
        layerIdStr = layerIdStr.TrimStart('/');
        if (UInt32.TryParse(frameIdStr, out UInt32 frameId) && UInt32.TryParse(layerIdStr, out UInt32 layerId))
        {
            return allSteps.OfType<InsertImageStep>().FirstOrDefault(l => l.Id == layerId && l.FrameIndex == frameId);
        }

        return null;
    }

    internal StepBase? FindStep(Uri uri)
    {
        StepBase? result;
        var args = uri.Host;

        if (uri.Scheme.Equals(LinkProtocol.DynamicMask.Name, StringComparison.InvariantCultureIgnoreCase))
        {
            result = FindDynamicMaskSource(args);
        }
        else if (uri.Scheme.Equals(LinkProtocol.DetectorMask.Name, StringComparison.InvariantCultureIgnoreCase))
        {
            result = FindDetectorMaskSource(args);
        }
        else if (uri.Scheme.Equals(LinkProtocol.AnimationLayerProxy.Name, StringComparison.CurrentCultureIgnoreCase))
        {
            result = FindLayerProxySourceStep(args, uri.LocalPath);
        }
        else
        {
            // Any scheme other than the three LinkProtocol names throws.
            throw new ArgumentOutOfRangeException(nameof(uri), $"Unknown uri scheme in {uri}");
        }

        return result;
    }
}
