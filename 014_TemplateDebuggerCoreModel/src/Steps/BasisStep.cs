/*
 * Creates a step named "Basis" whose description is the file name of the first background basis
 * layer that matches the context orientation, or a message naming the orientation when none
 * matches.
 */
using System.Linq;
using PhotoTestTool2;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class BasisStep : OrientationStep
{
    public static BasisStep Create(TemplateContext ctx)
    {
        return new BasisStep(ctx);
    }

    private BasisStep(TemplateContext ctx) : base(ctx)
    {
        Name = "Basis";
        Description = ctx.OriginalTemplateInfo.Template.BackgroundBasisLayers
            .FirstOrDefault(x => ctx.Orientation.OrientationMatch(x.Proportion))?.Filename
                      ?? ("Can't find basis node for orientation:" + ctx.Orientation.GetFriendlyName());
    }
}
