/*
 * After base model preparation this step replaces the template's layers with an empty array, so
 * the template is processed with no layers at all. A missing TemplateInfo throws.
 */
using System.Threading;

namespace TemplateDebugger.Core.Model.Steps;

internal class OrientationStep : StepBaseWithResources
{
    public static OrientationStep Create(TemplateContext ctx) => new OrientationStep(ctx);

    protected OrientationStep(TemplateContext ctx) : base(ctx)
    {
        Name = "Orientation selection";
        Description = Name;
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (TemplateInfo is null)
        {
            throw new System.InvalidOperationException();
        }

        TemplateInfo.Template.Layers = [];
    }
}
