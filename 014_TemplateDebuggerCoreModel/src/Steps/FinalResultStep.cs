/*
 * Renders the template as the last step. The result is flagged as animated when any layer of the
 * original template carries a frame index.
 */
using System.Linq;
using PhotoTestTool2.TemplateExport;

namespace TemplateDebugger.Core.Model.Steps;

internal class FinalResultStep : StepBaseWithResources
{
    public static FinalResultStep Create(TemplateContext ctx) => new(ctx);

    private FinalResultStep(TemplateContext ctx)
        : base(ctx)
    {
        Name = "Final result";
        Description = "Final result description";
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        // One layer with a FrameIndex is enough; a template with no layers yields false.
        IsAnimated = ctx.OriginalTemplateInfo.Template.Layers.Any(x => x.FrameIndex is not null);
    }
}
