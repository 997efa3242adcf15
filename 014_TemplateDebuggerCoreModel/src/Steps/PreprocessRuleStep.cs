/*
 * Base for steps that show the photos part-way through the template's preprocessing rules. For one
 * rule, Create builds a PreprocessRuleAttributeStep for None and for each attribute the rule sets.
 * It groups them under a proxy whose result is the last attribute step's slot for the rule's
 * Order. Each instance keeps the rule index and the rule's serialized XML. Model preparation keeps
 * the rules up to and including the current one and then appends a rule carrying only Order.
 */
using PhotoTestTool2.TemplateExport.Xml;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;

namespace TemplateDebugger.Core.Model.Steps;

internal abstract class PreprocessRuleStep : StepBaseWithResources
{
    /// <summary>
    /// Declaration order matters: PreprocessRuleAttributeStep compares values with &gt; to decide
    /// which attributes to clear, so reordering members changes which attributes are kept. The
    /// Description texts serve as display names.
    /// </summary>
    public enum PreloadAttribute
    {
        [Description("Вход правила")]
        None,

        [Description("copy_from")]
        CopyFrom,

        [Description("load")]
        Load,

        [Description("swap")]
        Swap,

        [Description("set_auto_size")]
        SetAutoSize,

        [Description("min_width")]
        MinWidth,

        [Description("max_width")]
        MaxWidth,

        [Description("min_height")]
        MinHeight,

        [Description("max_height")]
        MaxHeight,

        [Description("set_size")]
        SetSize,
    }

    protected readonly int ruleIndex;
    #pragma warning disable CA1051 // Do not declare visible instance fields
    /// <summary>
    /// Serialized from OriginalTemplateInfo at construction, so it shows the rule as written in the
    /// template, not after trimming.
    /// </summary>
    protected readonly string ruleStringRepresentation;
    #pragma warning restore CA1051 // Do not declare visible instance fields
    public static StepBase Create(TemplateContext ctx, int ruleIndex)
    {
        var allRules = ctx.OriginalTemplateInfo.PreProcess.Rules;
        var lastRule = allRules[ruleIndex];
        var attributes = Enum.GetValues<PreloadAttribute>();
        // None always passes AttributeExist, so allSteps has at least one entry and Last() below
        // cannot fail. Last() is the latest attribute, in enum order, that the rule sets.
        var allSteps = attributes.Where(attr => AttributeExist(lastRule, attr))
            .Select(parameter => PreprocessRuleAttributeStep.Create(ctx, ruleIndex, parameter))
            .ToList();

        var lastRuleStep = allSteps.Last();
        // Order is 1-based. The cast holds because PreprocessRuleAttributeStep.Create fills Items
        // only with PreprocessRuleImageStep instances.
        var currInImage = (PreprocessRuleImageStep)lastRuleStep.Items[lastRule.Order - 1];
        var proxy = ProxyStep.Create(ctx, currInImage, $"Правило order={lastRule.Order}", "Результат работы правила\n" + currInImage.ruleStringRepresentation);
        proxy.Items = allSteps.ToImmutableList<StepBase>();
        return proxy;
    }

    /// <summary>
    /// Set during model preparation to the rule at ruleIndex in the working TemplateInfo.
    /// PreprocessRuleAttributeStep clears attributes on this object.
    /// </summary>
    public InImage CurrentRule { get; private set; }

    protected PreprocessRuleStep(TemplateContext ctx, int ruleIndex) : base(ctx)
    {
        this.ruleIndex = ruleIndex;
        // The rule is serialized in each constructor, so every attribute step and image step for a
        // rule serializes the same rule again.
        using (var writer = new StringWriter())
        {
            XmlUtils.Serialize(writer, ctx.OriginalTemplateInfo.PreProcess.Rules[ruleIndex]);
            ruleStringRepresentation = writer.ToString();
        }
    }

    protected static bool AttributeExist(InImage inImage, PreloadAttribute attribute)
    {
        return attribute switch
        {
            PreloadAttribute.SetSize => !string.IsNullOrWhiteSpace(inImage.SetSize),
            PreloadAttribute.MaxHeight => inImage.MaxHeight.HasValue,
            PreloadAttribute.MinHeight => inImage.MinHeight.HasValue,
            PreloadAttribute.MaxWidth => inImage.MaxWidth.HasValue,
            PreloadAttribute.MinWidth => inImage.MinWidth.HasValue,
            PreloadAttribute.SetAutoSize => !string.IsNullOrWhiteSpace(inImage.SetAutoSize),
            PreloadAttribute.Swap => inImage.SwapOrder.HasValue,
            PreloadAttribute.Load => !string.IsNullOrWhiteSpace(inImage.Load),
            PreloadAttribute.CopyFrom => inImage.CopyOrder.HasValue,
            PreloadAttribute.None => true,
            _ => throw new ArgumentOutOfRangeException(nameof(attribute), attribute, null),
        };
    }
    protected int GetMaxOrder() => GetMaxOrder(ctx);
    protected static int GetMaxOrder(TemplateContext ctx)
    {
        // Returns the highest of all Order, CopyOrder and SwapOrder values across the original
        // rules, or 1 when none is set. For example, orders 1 and 2 with a CopyOrder of 3 give 3.
        return ctx.OriginalTemplateInfo.PreProcess.Rules.SelectMany(ExtractIndexes).Where(x => x.HasValue).Select(x => x!.Value).DefaultIfEmpty(1).Max();
    }
    private static IEnumerable<int?> ExtractIndexes(InImage arg)
    {
        yield return arg.Order;
        yield return arg.CopyOrder;
        yield return arg.SwapOrder;
    }

    [MemberNotNull(nameof(CurrentRule))]
    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        // The same object stays in the new list below, because Take keeps the first ruleIndex+1
        // rules as they are.
        CurrentRule = TemplateInfo.PreProcess.Rules[ruleIndex];

        // This rule sets nothing but Order, which is taken from the original template's rules, not
        // the working ones.
        var ruleToApply = new InImage
        {
            Order = GetMaxOrder(),
        };

        // Dropping later rules ends processing after the current rule, with whatever attributes
        // the subclass leaves on it.
        var rules = TemplateInfo.PreProcess.Rules
            .Take(ruleIndex + 1)
            .Append(ruleToApply)
            .ToList();
        TemplateInfo.PreProcess.Rules = rules;
    }
}
