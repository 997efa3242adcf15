/*
 * Expands a blended_filter method step into three substeps: a proxy of its input, the wrapped
 * filter run as its own method step at the same order, and a proxy of the blended result. Any
 * other method name, or any exception while parsing or finding the input, yields no substeps.
 */
using PhotoTestTool2.Methods;
using PhotoTestTool2.Methods.Reflection;
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport.Xml;

namespace TemplateDebugger.Core.Model.Steps;

internal static class BlendedFilterStep
{
    public static IEnumerable<StepBase> GetBlendedFilterSubsteps(InsertImageContext ctx, SingleMethodStep blendedFilterStep)
    {
        if (!blendedFilterStep.Method.Name.Equals("blended_filter", StringComparison.OrdinalIgnoreCase)) {
            return Enumerable.Empty<StepBase>();
        }

        try {
            InsertMethod method = GetInternalMethod(blendedFilterStep.Method);

            // Order 1 reads the original image; otherwise the input is the method step whose
            // MaxOrder is one lower, so MaxOrder 3 takes the step with MaxOrder 2.
            var parentStep = blendedFilterStep.Method.Order == 1
                ? ctx.GetOriginalImageStep()
                : ctx.MethodSteps.First(x => x.MaxOrder == blendedFilterStep.MaxOrder - 1);

            return
            [
                ProxyStep.Create(ctx, parentStep, "Вход фильтра"),
                SingleMethodStep.Create(ctx, blendedFilterStep.Method.Order, method),
                ProxyStep.Create(ctx, blendedFilterStep, "Результат с прозрачностью")
            ];
        } catch (Exception) {
            return Enumerable.Empty<StepBase>();
        }
    }

    private static InsertMethod GetInternalMethod(InsertMethod blendedFilter)
    {
        // The wrapped filter is the first entry parsed from the "plugin" parameter; a missing
        // parameter or an empty list throws, and the caller catches it.
        BlendedFilterParser.MethodRawData internalMethodInfo = BlendedFilterParser
            .ParseFiltersList(
                    blendedFilter.Parameters
                        .EnumerateParameters()
                        .First(x => x.Item1.Equals("plugin", StringComparison.OrdinalIgnoreCase)).Item2
                )
                .First();

        return new InsertMethod(blendedFilter.Order, internalMethodInfo.Name, internalMethodInfo.Prms);
    }
}
