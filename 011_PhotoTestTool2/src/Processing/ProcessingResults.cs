/*
 * Result types for the processing steps. Photo preparation succeeds while no errors are listed and
 * carries the command that ProcessTemplateAsync renders.
 */
using PhotoTestTool2.Processing.Xml;

namespace PhotoTestTool2.Processing;

public class PreparationResult
{
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
}

public class PhotosPreparationResult
{
    /// <summary>
    /// Derived from the list, so adding any message makes it fail.
    /// </summary>
    public bool Success => ErrorMessages.Count == 0;
    public List<string> ErrorMessages { get; } = [];

    /// <summary>The request for the renderer, built from the prepared template and photos.</summary>
    public ImageProcessingCommand ipc { get; } = new();
}

public class ProcessingResult
{
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
    /// <summary>
    /// Stays empty on failure; RemoteProcessing sets it only after the result file exists.
    /// </summary>
    public string ResultPath { get; set; } = "";
}
