/*
 * Prepares a template that renders the output dynamic mask produced by an inserted image. After
 * base preparation it hides that image by setting its opacity to zero. It then appends a black
 * layer and then a white layer whose input dynamic mask is that mask name.
 */
using PhotoTestTool2.TemplateExport.Xml;

using System.Linq;
using System.Threading;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class OutputDynamicMaskStep : InsertImageOpacityStep
{
    public string MaskName { get; }
    private OutputDynamicMaskStep(InsertImageContext ctx) : base(ctx)
    {
        MaskName = ctx.OriginalInsertImage.OutputDynamicMaskName;
        Name = "Выходная маска";
        Description = "Mask name: " + MaskName;
    }
    public static OutputDynamicMaskStep Create(InsertImageContext ctx)
    {
        return new OutputDynamicMaskStep(ctx);
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (CurrentInsertImage is null || TemplateInfo is null)
        {
            throw new System.InvalidOperationException();
        }

        CurrentInsertImage.Opacity = 0;
        // The mask name is read from the prepared insert image, not from the constructor's copy,
        // and it must be non-empty.
        if (string.IsNullOrEmpty(CurrentInsertImage.OutputDynamicMaskName))
        {
            throw new System.InvalidOperationException();
        }

        // New ids continue from the highest existing id. For example, a maximum of 5 gives the
        // black layer 6 and the white layer 7.
        var setId = TemplateInfo.Template.Layers.Select(x => x.Id).Max();

        var blackLayer = InsertImageUtils.CreateBlackLayer(1);
        blackLayer.Id = ++setId;
        var whiteLayer = InsertImageUtils.CreateWhiteLayer(1);
        whiteLayer.Id = ++setId;
        whiteLayer.InputDynamicMask = CurrentInsertImage.OutputDynamicMaskName;
        TemplateInfo.Template.Layers = TemplateInfo.Template.Layers
            .Concat([blackLayer, whiteLayer]).ToArray();
    }
}
