/*
 * Builds the top-level PreProcess step: one PreprocessRuleStep per preprocessing rule, grouped
 * under a proxy. The proxy's result is image slot 0 of the last rule's last attribute step. Its
 * description lists every rule's XML.
 */
using PhotoTestTool2.TemplateExport.Xml;

using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.IO;

namespace TemplateDebugger.Core.Model.Steps;

internal static class PreprocessStep
{
    public static StepBase Create(TemplateContext ctx)
    {
        var allRules = ctx.OriginalTemplateInfo.PreProcess.Rules;
        var innerSteps = allRules.Select((_, i) => PreprocessRuleStep.Create(ctx, i)).ToList();

        var lastRuleStep = innerSteps.Last();
        // This goes from the last rule's proxy to its last attribute proxy, then to that proxy's
        // image steps. First() picks slot 0, matching the description text. An empty rule list
        // makes Last() throw.
        var imageSteps = lastRuleStep.Items.Last().Items;

        var proxy = ProxyStep.Create(ctx, imageSteps.First(), "PreProcess", GetDescription(ctx));
        proxy.Items = innerSteps.ToImmutableList();
        return proxy;
    }
    private static string GetDescription(TemplateContext ctx) => "Результат предобработки для фото индекс 0\n" + GetRulesStringRepresentation(ctx);
    private static string GetRulesStringRepresentation(TemplateContext ctx)
    {
        var sb = new StringBuilder();
        foreach (var rule in ctx.OriginalTemplateInfo.PreProcess.Rules)
        {
            // Each rule gets its own writer and ends with a line break in the combined text.
            using var writer = new StringWriter();
            XmlUtils.Serialize(writer, rule);
            sb.AppendLine(writer.ToString());
        }
        return sb.ToString();
    }
}
