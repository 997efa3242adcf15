/*
 * Produces no image of its own: after base processing it points ResultPath at the context's test
 * image at the given index.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TemplateDebugger.Core.Model.Steps;

internal class OriginalImageStep : StepBase
{
    private readonly int imageIndex;

    public static OriginalImageStep Create(TemplateContext ctx, int imageIndex)
    {
        return new OriginalImageStep(ctx, imageIndex);
    }

    private OriginalImageStep(TemplateContext ctx, int imageIndex) : base(ctx)
    {
        // Name and description carry the index, so several original-image steps can be told apart.
        Name = $"Original image ({imageIndex})";
        Description = $"Original image (index {imageIndex})";
        this.imageIndex = imageIndex;
    }

    protected override async Task ProcessInternalAsync(CancellationToken token)
    {
        await base.ProcessInternalAsync(token);
        ResultPath = ctx.TestImages[imageIndex];
    }
}
