namespace PhotoTestTool2.Processing.Xml;

/// <summary>How the photos are combined with a template: which template, and whether as an animation.</summary>
public class CollageMethod
{
    public string? TemplateName { get; set; }
    public bool Animation { get; set; }
}
