/*
 * Lists the final preprocessed photos. It walks from the last rule to its last attribute step and
 * that step's image steps, wraps each as Preprocessed image (i), and groups them under a proxy
 * showing the first.
 */
using System.Collections.Immutable;
using System.Linq;

namespace TemplateDebugger.Core.Model.Steps;

internal static class PreprocessedImagesStep
{
    public static StepBase Create(TemplateContext ctx, StepBase preprocessStep)
    {
        // This chain mirrors the nesting PreprocessStep.Create builds, so preprocessStep must have
        // that shape.
        var innerSteps = preprocessStep.Items.Last().Items.Last().Items.Select((step, i) => ProxyStep.Create(ctx, step, $"Preprocessed image ({i})"))
            .Cast<StepBase>().ToImmutableList();

        var proxy = ProxyStep.Create(ctx, innerSteps.First(), "Результаты предобработки");
        proxy.Items = innerSteps;
        return proxy;
    }
}
