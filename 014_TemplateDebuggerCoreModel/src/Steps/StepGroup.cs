/*
 * Named container step with no work of its own: it carries only a name, a description and the
 * child steps assigned to its Items.
 */
namespace TemplateDebugger.Core.Model.Steps;

internal class StepGroup : StepBase
{
    public static StepGroup Create(TemplateContext ctx, string name, string description)
    {
        return new StepGroup(ctx)
        {
            Name = name,
            Description = description,
        };
    }

    private StepGroup(TemplateContext ctx) : base(ctx)
    {
    }
}
