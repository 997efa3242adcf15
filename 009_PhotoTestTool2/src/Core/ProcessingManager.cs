namespace PhotoTestTool2.Core;

/// <summary>Where templates are rendered (this machine or the processing server) and whether the template must be sent again.</summary>
public class ProcessingManager
{
    public bool UseLocalProcessing { get; set; }

    /// <summary>Set when the template or the settings changed, so the next processing prepares the template again.</summary>
    public bool ShouldUploadTemplateAgain { get; set; } = true;
}
