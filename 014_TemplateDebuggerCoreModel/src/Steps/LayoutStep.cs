/*
 * Shows how a layer is placed. The description names the layout and lists either its dynamic rect
 * expression or its four corner insert points. Rendering shows the layer with its static mask
 * cleared. When a dynamic rect is set, its expression is split into the same per-stage mask steps
 * used for input dynamic masks, followed by a proxy of the result.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using PhotoTestTool2;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;

namespace TemplateDebugger.Core.Model.Steps;

internal class LayoutStep : StaticMaskStep
{
    public new static LayoutStep Create(InsertImageContext ctx)
    {
        var step = new LayoutStep(ctx);

        // A dynamic rect counts as set only when InsertPoints exists and the rect string is
        // non-empty.
        if (IsDynamicRectSet(ctx.OriginalInsertImage))
        {
            var maskSteps = new List<StepBase>();

            var steps = InputDynamicMaskStep.CreateMaskPartsSteps(ctx, ctx.OriginalInsertImage.InsertPoints!.DynamicRect!);
            maskSteps.AddRange(steps);
            maskSteps.Add(ProxyStep.Create(ctx, step, "Результат на изображении"));

            step.Items = maskSteps.ToImmutableList();
        }

        return step;
    }

    protected LayoutStep(InsertImageContext ctx)
        : base(ctx)
    {
        var originalInsertImage = ctx.OriginalInsertImage;

        Name = "Layout";
        Description = $"Layout: {originalInsertImage.Layout.GetFriendlyName()}\n";
        if (IsDynamicRectSet(originalInsertImage))
        {
            // A dynamic rect takes precedence, so corner points are listed only when no rect is
            // set.
            Description += "Dynamic rect:" + originalInsertImage.InsertPoints!.DynamicRect;
        }
        else if (originalInsertImage.InsertPoints is not null)
        {
            var topLeftInsertPoint = originalInsertImage.InsertPoints.TopLeft;
            var topRightInsertPoint = originalInsertImage.InsertPoints.TopRight;
            var bottomRightInsertPoint = originalInsertImage.InsertPoints.BottomRight;
            var bottomLeftInsertPoint = originalInsertImage.InsertPoints.BottomLeft;

            // The top edge goes on the first line and the bottom edge on the second, for example "
            // (0, 0)-(100, 0)" then " (0, 50)-(100, 50)".
            Description += $"Points:\n ({topLeftInsertPoint.X}, {topLeftInsertPoint.Y})-({topRightInsertPoint.X}, {topRightInsertPoint.Y})\n ({bottomLeftInsertPoint.X}, {bottomLeftInsertPoint.Y})-({bottomRightInsertPoint.X}, {bottomRightInsertPoint.Y})";
        }
    }

    private static bool IsDynamicRectSet(InsertImage originalInsertImage) => originalInsertImage.InsertPoints is not null && !string.IsNullOrEmpty(originalInsertImage.InsertPoints.DynamicRect);

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (CurrentInsertImage is null)
        {
            throw new InvalidOperationException();
        }

        // The mask is cleared after the base call so it does not clip the layout view;
        // DisplacementMapStep inherits this.
        CurrentInsertImage.Mask = null;
    }
}
