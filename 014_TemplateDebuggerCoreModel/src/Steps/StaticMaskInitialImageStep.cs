/*
 * Child of a static mask step that shows the insert image before masking: after the base
 * preparation it clears the copied insert image's Mask, so the processed result carries no static
 * mask.
 */
using System;
using System.Threading;

namespace TemplateDebugger.Core.Model.Steps;

using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport.Xml;

internal class StaticMaskInitialImageStep : StaticMaskStep
{
    public static StaticMaskInitialImageStep Create(InsertImageContext ctx)
    {
        return new StaticMaskInitialImageStep(ctx);
    }

    private StaticMaskInitialImageStep(InsertImageContext ctx) : base(ctx)
    {
        this.Name = "Исходное изображение";
        this.Description = string.Empty;
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (this.CurrentInsertImage == null)
            throw new InvalidOperationException();
        this.CurrentInsertImage.Mask = null;
    }
}
