/*
 * Builds and prepares the debug step for one animation frame. Create assembles its children: a
 * basis step first, then one insert-image step per orientation-matching layer that appears in the
 * frame, sorted by Id. PrepareModelInternal then rewrites the template's layer list. Every layer
 * that starts at or before this frame is kept but hidden, this frame's layers from
 * ctx.Deserialize() follow, and all Ids are renumbered from zero.
 */
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class AnimationFrameStep : StepBaseWithResources
{
    public static AnimationFrameStep Create(TemplateContext ctx, int frameIndex)
    {
        FrameContext frameCtx = ctx.CreateFrameContext(frameIndex);
        var step = new AnimationFrameStep(frameCtx);

        // Put there all insertImage steps

        var childSteps = new List<StepBase>
        {
            BasisStep.Create(ctx),
        };
        var insertImageSteps = new List<InsertImageStep>();
        foreach (InsertImage layer in ctx.OriginalTemplateInfo.Template.Layers
                     .Where(layer => ctx.Orientation.OrientationMatch(layer.Proportion))
                     .Where(layer => layer.AFrameList().Contains(frameIndex))) {
            // At a layer's first frame it gets a normal step. On later frames it is shown with
            // isProxy set.
            if (layer.AFrameList().Min() == frameIndex) {
                insertImageSteps.Add(InsertImageStep.Create(frameCtx, layer));
            } else {
                insertImageSteps.Add(InsertImageStep.Create(frameCtx, layer, isProxy: true));
            }
        }

        // Sorting by Id keeps the children in layer order, whatever order the template lists the
        // layers in.
        insertImageSteps.Sort((a, b) => a.Id.CompareTo(b.Id));
        childSteps.AddRange(insertImageSteps);

        step.Items = childSteps.ToImmutableList();
        return step;
    }

    /// <summary>
    /// Maps each animated layer's Id, read before renumbering, to that layer object; after
    /// PrepareModelInternal those objects carry their new Ids. Add throws if two animated layers
    /// share an Id.
    /// </summary>
    protected readonly Dictionary<uint, InsertImage> LayersRemap = new();

    protected AnimationFrameStep(FrameContext ctx) : base(ctx)
    {
        Name = $"Кадр {ctx.FrameIndex}";
        Description = string.Empty;
    }

    /// <summary>
    /// Narrows the base context; the cast holds because the only constructor takes a FrameContext.
    /// </summary>
    private new FrameContext ctx => (FrameContext)base.ctx;

    public int FrameIndex => ctx.FrameIndex;

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        // Min throws on an empty frame list, so every layer here must list at least one frame.
        IEnumerable<InsertImage> layersBeforeCurrentFrame = TemplateInfo.Template.Layers
            .Where(x => x.AFrameList().Min() <= ctx.FrameIndex)
            .Where(x => ctx.Orientation.OrientationMatch(x.Proportion))
            .OrderBy(x => x.AFrameList().Min())
            .ThenBy(x => x.Id);

        var clearedLayers = layersBeforeCurrentFrame.ToList();
        // Each earlier layer is hidden with Opacity 0 and detached from frames. Layers that
        // publish a dynamic mask (OutputDynamicMaskName set) keep their methods, mask and
        // displacement map, so the masks they produce stay available.
        foreach (InsertImage layer in clearedLayers) {
            layer.Opacity = 0;
            layer.FrameIndex = null;
            if (layer.OutputDynamicMaskName == null) {
                layer.MethodsList = null;
                layer.Mask = null;
                layer.DisplacementMap = null;
            }
        }

        var animate = ctx.Deserialize().Template.Layers
            .Where(x => x.AFrameList().Contains(ctx.FrameIndex))
            .Where(x => ctx.Orientation.OrientationMatch(x.Proportion))
            .OrderBy(x => x.Id)
            .ToList();
        foreach (InsertImage layer in animate) {
            layer.FrameIndex = null;
        }

        LayersRemap.Clear();
        foreach (InsertImage layer in animate) {
            LayersRemap.Add(layer.Id, layer);
        }

        clearedLayers.AddRange(animate);
        // Id remap
        var idRemap = 0u;
        // Cleared layers take the first Ids and animated ones follow: with 2 cleared and 3
        // animated layers, the Ids become 0,1 and 2,3,4.
        foreach (InsertImage layer in clearedLayers) {
            layer.Id = idRemap++;
        }

        TemplateInfo.Template.Layers = clearedLayers.ToArray();
    }
}
