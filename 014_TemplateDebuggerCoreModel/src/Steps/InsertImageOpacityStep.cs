/*
 * Renders the current layer alone on a transparent canvas at its own opacity. Blending is turned
 * off, every other remaining layer is set to opacity 0, and each background basis image is
 * converted to transparent in place.
 */
using System.IO;
using System.Linq;
using PhotoTestTool2.TemplateExport.Xml;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class InsertImageOpacityStep : InsertImageStep
{
    public new static InsertImageOpacityStep Create(InsertImageContext ctx) => new(ctx);

    protected InsertImageOpacityStep(InsertImageContext ctx)
        : base(ctx)
    {
        Name = $"Прозрачность {ctx.OriginalInsertImage.FormattedOpacity}%";
        Description = Name;
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        // This check comes before the base call because the basis files under this path are
        // rewritten below.
        if (ResourcesPath is null)
        {
            throw new InvalidOperationException();
        }

        base.PrepareModelInternal(token);

        CurrentInsertImage.Blending = BlendingModes.Disabled;
        foreach (var insertImage in TemplateInfo.Template.Layers.Except([CurrentInsertImage]))
        {
            insertImage.Opacity = 0;
        }

        TemplateInfo.Transparent = NumericBooleans.Enabled;
        foreach (var basis in TemplateInfo.Template.BackgroundBasisLayers)
        {
            // Input and output are the same path, so the resource file is overwritten.
            var fullFilename = Path.Combine(ResourcesPath, basis.Filename);
            InsertImageUtils.ImageToTransparent(fullFilename, fullFilename);
        }
    }
}
