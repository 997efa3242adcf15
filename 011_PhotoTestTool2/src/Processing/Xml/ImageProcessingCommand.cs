namespace PhotoTestTool2.Processing.Xml;

/// <summary>One render: the prepared template folder, the photos in order and the output format.</summary>
public class ImageProcessingCommand
{
    public string TemplateName { get; set; } = "";
    public string ResourcesPath { get; set; } = "";
    public List<string> Photos { get; } = [];
    public ResultFormat ResultFormat { get; set; }
}
