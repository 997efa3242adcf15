namespace PhotoTestTool2.TemplateExport;

/// <summary>A gradient map adjustment layer of the template's document, offered as a preset for the gradient map method.</summary>
public class GradientMap
{
    public string LayerName { get; set; } = "";

    /// <summary>How much of the Photoshop gradient the gradient map method reproduces, and why not all of it.</summary>
    public (GradientSupport, string) IsFullSupportedGradient() => throw new NotImplementedException();
}
