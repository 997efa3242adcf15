/*
 * Shows a preprocessing rule applied only up to a given attribute. Create builds one
 * PreprocessRuleImageStep per image slot and groups them under a proxy named by the attribute's
 * friendly name. That proxy's result is the slot the rule's Order targets. During model
 * preparation every attribute declared after lastAttribute is cleared from the current rule, so
 * the rule keeps only the attributes up to and including that one.
 */
using PhotoTestTool2;
using PhotoTestTool2.TemplateExport.Xml;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

namespace TemplateDebugger.Core.Model.Steps;

internal abstract class PreprocessRuleAttributeStep : PreprocessRuleStep
{
    private readonly PreloadAttribute lastAttribute;

    public static StepBase Create(TemplateContext ctx, int ruleIndex, PreloadAttribute lastAttribute)
    {
        var imageCount = GetImageCount(ctx);
        var resultSteps = new List<PreprocessRuleImageStep>(imageCount);
        for (var imageIndex = 0; imageIndex < imageCount; imageIndex++)
        {
            resultSteps.Add(PreprocessRuleImageStep.Create(ctx, ruleIndex, imageIndex, lastAttribute));
        }

        var ruleOrder = ctx.OriginalTemplateInfo.PreProcess.Rules[ruleIndex].Order;
        // Order is 1-based, so order 3 picks resultSteps[2]. GetImageCount is at least the highest
        // Order of any rule, so this index stays in range.
        var stepWithResult = resultSteps[ruleOrder - 1];

        var proxy = ProxyStep.Create(ctx, stepWithResult, EnumExtensions.GetFriendlyName(lastAttribute));
        proxy.Items = resultSteps.Select(x => (StepBase)x).ToImmutableList();
        return proxy;
    }

    protected PreprocessRuleAttributeStep(TemplateContext ctx, int ruleIndex, PreloadAttribute lastAttribute) : base(ctx, ruleIndex)
    {
        this.lastAttribute = lastAttribute;
    }

    private static int GetImageCount(TemplateContext ctx)
    {
        // For example, 2 test images and a rule referring to order 4 give 4 slots.
        return Math.Max(ctx.TestImages.Count, PreprocessRuleStep.GetMaxOrder(ctx));
    }

    /// <summary>
    /// Maps each attribute to the action that clears it on a rule. The None action throws but never
    /// runs, because no attribute compares below None.
    /// </summary>
    private static readonly IReadOnlyDictionary<PreloadAttribute, Action<InImage>> removeAttributeActions = new Dictionary<PreloadAttribute, Action<InImage>>
    {
        [PreloadAttribute.SetSize] = x => x.SetSize = null,
        [PreloadAttribute.MaxHeight] = x => x.MaxHeight = null,
        [PreloadAttribute.MinHeight] = x => x.MinHeight = null,
        [PreloadAttribute.MaxWidth] = x => x.MaxWidth = null,
        [PreloadAttribute.MinWidth] = x => x.MinWidth = null,
        [PreloadAttribute.SetAutoSize] = x => x.SetAutoSize = null,
        [PreloadAttribute.Swap] = x => x.SwapOrder = null,
        [PreloadAttribute.Load] = x => x.Load = null,
        [PreloadAttribute.CopyFrom] = x => x.CopyOrder = null,
        [PreloadAttribute.None] = _ => throw new ArgumentException("Cannot remove PreloadParameter.NONE"),
    };

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        foreach (var (attr, action) in removeAttributeActions)
        {
            // This relies on the enum's declaration order. With lastAttribute = Swap, SetAutoSize
            // through SetSize are cleared, while CopyFrom, Load and Swap stay.
            if (attr > lastAttribute)
            {
                action(CurrentRule);
            }
        }
    }
}
