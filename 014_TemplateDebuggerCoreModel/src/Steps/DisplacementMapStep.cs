/*
 * Shows a layer's displacement map. A child step displays the map image from resources. This step
 * itself renders the layer alone, auto-resized to its source image, with its insert points
 * removed.
 */
using System.Collections.Immutable;
using PhotoTestTool2.TemplateExport.Xml;

namespace TemplateDebugger.Core.Model.Steps;

internal class DisplacementMapStep : LayoutStep
{
    private readonly int imageIndex;

    public static DisplacementMapStep Create(InsertImageContext ctx)
    {
        var step = new DisplacementMapStep(ctx);
        // The null-forgiving operator is used because InsertImageStep creates this step only when
        // DisplacementMap is non-empty.
        var mapStep = ResourcesImageStep.Create(ctx, ctx.OriginalInsertImage.DisplacementMap!);
        mapStep.Name = "Карта";
        step.Items = [mapStep];
        return step;
    }

    protected DisplacementMapStep(InsertImageContext ctx)
        : base(ctx)
    {
        imageIndex = ctx.OriginalInsertImage.ImageIndex;
        Name = "Карта деформации";
        Description = "DM: " + ctx.OriginalInsertImage.DisplacementMap;
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);

        if (CurrentInsertImage is null || TemplateInfo is null)
        {
            throw new InvalidOperationException();
        }

        // The base chain has already resolved CurrentInsertImage and cleared its mask. Here it
        // becomes the only layer and is renumbered to 0.
        TemplateInfo.EnableAutoResize(imageIndex);
        TemplateInfo.Template.Layers = [CurrentInsertImage];
        CurrentInsertImage.Id = 0;
        CurrentInsertImage.InsertPoints = null;
    }
}
