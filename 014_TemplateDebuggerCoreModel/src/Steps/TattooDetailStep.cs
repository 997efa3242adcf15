/*
 * Splits a tattoo method into one step per tattoo image. The filepath parameter holds several
 * values, and for each index a step is made whose model replaces the method list with a single
 * tattoo method carrying only that index's parameters. Each per-image step gets child steps for
 * its image file, points, anchor and scale, chosen by parameter name. Create yields nothing when
 * the method at maxOrder is not a tattoo.
 */
using PhotoTestTool2.Methods;
using PhotoTestTool2.Methods.Reflection;
using PhotoTestTool2.TemplateExport.Xml;
using SpriteLib;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

namespace TemplateDebugger.Core.Model.Steps;

internal class TattooDetailStep : SingleMethodStep
{
    private readonly string parameters;

    public static IEnumerable<TattooDetailStep> Create(InsertImageContext ctx, int maxOrder)
    {
        // First throws if no method has this Order.
        var imageMethod = ctx.OriginalInsertImage.MethodsList.First(x => x.Order == maxOrder);

        if (imageMethod.Name != "tattoo")
        {
            yield break;
        }

        var splitParameters = MethodFactory.EnumerateParametersSplit(imageMethod.Parameters).ToList();

        // Item2 holds one value per tattoo image, so the number of filepath values sets how many
        // steps are made.
        var subimageParams = splitParameters.FirstOrDefault(i => i.Item1 == "filepath");

        if (subimageParams != null)
        {
            var dividedValues = subimageParams.Item2;

            // Example: filepath with values a and b yields image(0) and image(1), each with
            // children built from index 0 or index 1 of every parameter.
            for (var subIndex = 0; subIndex < dividedValues.Length; subIndex++)
            {
                var methodStep = new TattooDetailStep(ctx, maxOrder, splitParameters, subIndex);

                var items = new List<StepBase>();

                foreach (var param in splitParameters)
                {
                    // Indexing Item2 by subIndex expects every parameter to have at least as many
                    // values as filepath.
                    var keyValue = MethodFactory.BuildKeyValue(param.Item1, param.Item2[subIndex]);
                    StepBase? newTattooComponentStep;
                    switch (param.Item1)
                    {
                        case "filepath":
                            newTattooComponentStep = ResourcesImageStep.Create(ctx, dividedValues[subIndex]);
                            break;
                        case "points":
                            newTattooComponentStep = TattooPointsStep.Create(ctx, splitParameters, subIndex);
                            break;
                        case "anchor":
                            newTattooComponentStep =
                                TattooAnchorStep.Create(ctx, dividedValues[subIndex], keyValue);
                            break;
                        case "scale":
                            newTattooComponentStep = TattooPointsStep.Create(ctx, splitParameters, subIndex, true);
                            break;
                        default:
                            // Parameters other than these four get no child step.
                            newTattooComponentStep = null;
                            break;
                    }

                    if (newTattooComponentStep != null)
                    {
                        items.Add(newTattooComponentStep);
                    }
                }
                // Items is set here rather than in the constructor because the children are built
                // from the split values.
                methodStep.Items = items.ToImmutableList();
                yield return methodStep;
            }
        }
    }

    private TattooDetailStep(InsertImageContext ctx, int maxOrder,
        List<Tuple<string, string[]>> parameters, int subIndex)
        : base(ctx, maxOrder, null)
    {
        this.parameters = MethodFactory.BuildSplitedParameters(parameters, subIndex);
        this.Name = $"image({subIndex})";
        this.Description = this.parameters;
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        // Runs after the base has cut the list at maxOrder, then replaces the whole list, earlier
        // methods included, with a lone tattoo method holding this image's parameters, so only
        // this tattoo image is processed.
        this.CurrentInsertImage.MethodsList = new InsertMethod[]
        {
            new InsertMethod
            {
                Name = "tattoo",
                Parameters = this.parameters,
            },
        };
    }
}
