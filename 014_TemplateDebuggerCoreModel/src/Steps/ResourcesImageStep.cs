/*
 * A step whose result is a file in the template's resources folder. After base processing it sets
 * ResultPath to the original resources path combined with the file name. When
 * FileNameAsciiValidator returns a warning for the name, each description built through
 * BuildDescriptionWithWarning gets that warning on a new line.
 */
using System.IO;
using System.Threading.Tasks;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class ResourcesImageStep : StepBase
{
    private readonly string resourceFileName;
    private readonly string? nonAsciiWarning;

    public static ResourcesImageStep Create(TemplateContext ctx, string resourceFileName)
    {
        return new ResourcesImageStep(ctx, resourceFileName);
    }

    protected ResourcesImageStep(TemplateContext ctx, string resourceFileName) : base(ctx)
    {
        this.resourceFileName = resourceFileName;
        nonAsciiWarning = FileNameAsciiValidator.GetNonAsciiWarning(resourceFileName);
        Name = $"File: " + resourceFileName;
        Description = BuildDescriptionWithWarning(Name);
    }

    /// <summary>
    /// The string result converts implicitly to StepDescription.
    /// </summary>
    protected StepDescription BuildDescriptionWithWarning(string description)
        => nonAsciiWarning is not null
            ? $"{description}\n{nonAsciiWarning}"
            : description;

    public void SetDescription(string description)
        => Description = BuildDescriptionWithWarning(description);

    protected override async Task ProcessInternalAsync(System.Threading.CancellationToken token)
    {
        await base.ProcessInternalAsync(token);
        // This only builds the path and does not check that the file exists.
        ResultPath = Path.Combine(ctx.OriginalResourcesPath!, resourceFileName);
    }
}
