/*
 * Debug step for an insert image that uses a static mask file. After the base preparation it
 * clears the copied insert image's InputDynamicMask, so only the static mask takes part in
 * processing.
 */
using System;
using System.Threading;

namespace TemplateDebugger.Core.Model.Steps;

using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport.Xml;
using System.Collections.Generic;
using System.Collections.Immutable;

internal class StaticMaskStep : InputDynamicMaskStep
{
    public static StaticMaskStep Create(InsertImageContext ctx)
    {
        var step = new StaticMaskStep(ctx);
        // The children are the mask file itself, the image with the mask removed, and a proxy
        // showing this step's own result. Mask! expects the original insert image to have a mask.
        var items = new List<StepBase> { ResourcesImageStep.Create(ctx, ctx.OriginalInsertImage.Mask!.Filename) };
        items.Add(StaticMaskInitialImageStep.Create(ctx));
        items.Add(ProxyStep.Create(ctx, step, "Результат на изображении", null));
        step.Items = items.ToImmutableList();
        return step;
    }

    protected StaticMaskStep(InsertImageContext ctx) : base(ctx)
    {
        this.Name = "Статичная маска";
        this.Description = $"Файл маски: {ctx.OriginalInsertImage.Mask?.Filename}";
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (this.CurrentInsertImage == null || this.TemplateInfo == null)
            throw new InvalidOperationException();
        this.CurrentInsertImage.InputDynamicMask = null;
    }
}
