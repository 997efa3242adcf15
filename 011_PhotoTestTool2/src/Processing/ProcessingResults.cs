namespace PhotoTestTool2.Processing;

public class PreparationResult
{
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
}

public class PhotosPreparationResult
{
    public bool Success => ErrorMessages.Count == 0;
    public List<string> ErrorMessages { get; } = [];

    /// <summary>The request for the renderer, built from the prepared template and photos.</summary>
    public ImageProcessingCommand ipc { get; set; } = new();
}

public class ProcessingResult
{
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
    public string ResultPath { get; set; } = "";
}

/// <summary>How the photos are combined with a template: which template, and whether as an animation.</summary>
public class CollageMethod
{
    public string? TemplateName { get; set; }
    public bool Animation { get; set; }
}

public enum ResultFormat
{
    Jpeg,
    Png,
    Gif,
}

/// <summary>One render: the prepared template folder, the photos in order and the output format.</summary>
public class ImageProcessingCommand
{
    public string TemplateName { get; set; } = "";
    public string ResourcesPath { get; set; } = "";
    public List<string> Photos { get; set; } = [];
    public ResultFormat ResultFormat { get; set; }
}
