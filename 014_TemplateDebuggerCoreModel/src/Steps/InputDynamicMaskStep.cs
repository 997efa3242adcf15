/*
 * Displays a layer's input dynamic mask as one child step per stage of the composite mask
 * expression, followed by a proxy showing the masked layer on the image. When this step renders,
 * the layer is shown at full opacity with no output mask.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using PhotoTestTool2.TemplateExport.Xml;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class InputDynamicMaskStep : InsertImageOpacityStep
{
    protected InputDynamicMaskStep(InsertImageContext ctx)
        : base(ctx)
    {
        Name = "Динамическая маска";
        Description = "Dynamic Mask: " + ctx.OriginalInsertImage.InputDynamicMask;
    }

    public new static InputDynamicMaskStep Create(InsertImageContext ctx)
    {
        // InsertImageStep calls Create only when this string is non-empty.
        if (ctx.OriginalInsertImage.InputDynamicMask is null)
        {
            throw new InvalidOperationException("ctx.OriginalInsertImage.InputDynamicMask is null");
        }

        var step = new InputDynamicMaskStep(ctx);
        var maskSteps = new List<StepBase>();

        maskSteps.AddRange(CreateMaskPartsSteps(ctx, ctx.OriginalInsertImage.InputDynamicMask));
        maskSteps.Add(ProxyStep.Create(ctx, step, "Результат на изображении"));

        step.Items = maskSteps.ToImmutableList();
        return step;
    }

    protected static IEnumerable<StepBase> CreateMaskPartsSteps(InsertImageContext ctx, string maskString)
    {
        // Each stage tuple is passed as expression, mask name and operand. LayoutStep reuses this
        // method for dynamic rect expressions.
        return InsertImageUtils.GetStagesOfCompositeMask(maskString)
            .Select(s => InputDynamicMaskPartStep.Create(ctx, s.Item1, s.Item2, s.Item3));
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);

        if (CurrentInsertImage is null || ResourcesPath is null)
        {
            throw new InvalidOperationException();
        }

        // Full opacity keeps the mask's effect from being dimmed by the layer's own opacity, which
        // is shown in a separate step.
        CurrentInsertImage.OutputDynamicMaskName = string.Empty;
        CurrentInsertImage.Opacity = 100;
    }
}
