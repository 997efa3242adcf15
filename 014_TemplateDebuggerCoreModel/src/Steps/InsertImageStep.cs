/*
 * Builds and renders the inspection tree for one template layer. Create lays out child steps in
 * processing order: source image, methods, displacement map, layout, static mask, input dynamic
 * mask, opacity, blending with earlier layers, and output mask. Optional steps are included only
 * when the layer uses them. A layer reused from an earlier animation frame gets a short branch
 * linked to that frame instead. PrepareModelInternal resolves the layer in the working template
 * and drops every layer above it, which the subclasses build on.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using PhotoTestTool2.TemplateExport.Xml;

namespace TemplateDebugger.Core.Model.Steps;

internal class InsertImageStep : AnimationFrameStep
{
    /// <summary>
    /// Set by PrepareModelInternal from LayersRemap and null before that.
    /// </summary>
    protected InsertImage? CurrentInsertImage;

    public uint Id { get; }

    protected InsertImageStep(InsertImageContext ctx)
        : base(ctx)
    {
        // Layers with a LayerImage are labeled as graphic layers and all others as insert areas. A
        // formatted opacity of zero adds a transparent marker.
        var layerKind = ctx.OriginalInsertImage.LayerImage is not null ? "Графический слой" : "Область вписывания";
        Name = $"{layerKind} id={ctx.OriginalInsertImage.Id}";
        if (ctx.OriginalInsertImage.FormattedOpacity == 0)
        {
            Name += "(прозрачный)";
        }

        Id = ctx.OriginalInsertImage.Id;
        using var writer = new StringWriter();
        XmlUtils.Serialize(writer, ctx.OriginalInsertImage);
        Description = writer.ToString();
    }

    public static InsertImageStep Create(FrameContext ctx, InsertImage originalInsertImage, bool isProxy = false)
    {
        var insertImageContext = new InsertImageContext(ctx, originalInsertImage);
        var step = new InsertImageStep(insertImageContext);
        var items = new List<StepBase>();

        // A proxy links to the layer's earliest frame as "frame/id", with the frame number
        // formatted invariantly. For example, frames 3 and 5 with id 7 give "3/7".
        if (isProxy)
        {
            step.Name += $"(из кадра {originalInsertImage.AFrameList().Min()})";
            var firstFrame = originalInsertImage.AFrameList().Min();
            var linkTarget = $"{firstFrame.ToString(CultureInfo.InvariantCulture)}/{originalInsertImage.Id}";
            var linkInfo = new LinkInfo(step.Name, LinkProtocol.AnimationLayerProxy.CreateLink(linkTarget));
            step.Description = new StepDescription($"{linkInfo}\n{step.Description}");

            var resultStep = InsertImageOpacityStep.Create(insertImageContext);
            resultStep.Name = "Результат обработки слоя";
            resultStep.Description = string.Empty;
            items.Add(resultStep);
            items.Add(ProxyStep.Create(insertImageContext, step, "Блендинг с предыдущими слоями"));
            step.Items = items.ToImmutableList();
            return step;
        }

        // User photo layers reuse the shared original-image step instead of a resource file.
        if (originalInsertImage.IsUserPhotoLayer)
        {
            items.Add(ProxyStep.Create(ctx, insertImageContext.GetOriginalImageStep(), null));
        }
        else
        {
            items.Add(ResourcesImageStep.Create(insertImageContext, originalInsertImage.LayerImage!));
        }

        // For example, a layer with a LayerImage, a static mask, opacity 50 and nothing else
        // yields five children: resource image, layout, static mask, opacity and blending.
        if (originalInsertImage.MethodsList is not null && originalInsertImage.MethodsList.Length != 0)
        {
            items.Add(MethodsStep.Create(insertImageContext));
        }

        if (!string.IsNullOrEmpty(originalInsertImage.DisplacementMap))
        {
            items.Add(DisplacementMapStep.Create(insertImageContext));
        }

        items.Add(LayoutStep.Create(insertImageContext));

        if (originalInsertImage.Mask is not null)
        {
            items.Add(StaticMaskStep.Create(insertImageContext));
        }

        if (!string.IsNullOrEmpty(originalInsertImage.InputDynamicMask))
        {
            items.Add(InputDynamicMaskStep.Create(insertImageContext));
        }

        if (originalInsertImage.FormattedOpacity != 100)
        {
            items.Add(InsertImageOpacityStep.Create(insertImageContext));
        }

        items.Add(ProxyStep.Create(insertImageContext, step, "Блендинг с предыдущими слоями"));

        if (!string.IsNullOrEmpty(originalInsertImage.OutputDynamicMaskName))
        {
            items.Add(OutputDynamicMaskStep.Create(insertImageContext));
        }

        step.Items = items.ToImmutableList();
        return step;
    }

    [MemberNotNull(nameof(CurrentInsertImage))]
    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);

        if (TemplateInfo is null)
        {
            throw new InvalidOperationException();
        }

        TemplateInfo.Transparent = NumericBooleans.Enabled;
        // Id is mapped to the working copy's layer through LayersRemap. Keeping only ids up to
        // that layer's id hides later layers; for example, with layers 1, 2 and 5 and current
        // layer 2, layers 1 and 2 remain.
        CurrentInsertImage = LayersRemap[Id];
        TemplateInfo.Template.Layers = TemplateInfo.Template.Layers.Where(x => x.Id <= CurrentInsertImage.Id).ToArray();
    }
}
