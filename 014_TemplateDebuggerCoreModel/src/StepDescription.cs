/*
 * Pairs a step's description text with its links, taken either from a plain string with an empty
 * link list or from an interpolated string handler that supplies both. Implicit conversions let a
 * description be passed as a string and built from one.
 */
using TemplateDebugger.Core.Model.Utils;


namespace TemplateDebugger.Core.Model;

public class StepDescription
{
    public StepDescription(string description)
    {
        Description = description;
        Links = [];
    }

    public StepDescription(StepDescriptionInterpolatedStringHandler builder)
    {
        Description = builder.DescriptionString;
        Links = builder.Links;
    }

    public string Description { get; }
    public List<LinkInfo> Links { get; }

    public override string ToString()
    {
        return Description;
    }

    public static implicit operator String(StepDescription description)
    {
        return description.Description;
    }

    public static implicit operator StepDescription(string description)
    {
        return new StepDescription(description);
    }
}
