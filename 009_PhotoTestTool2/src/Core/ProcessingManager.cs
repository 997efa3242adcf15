using PhotoTestTool2.Processing;

namespace PhotoTestTool2.Core;

/// <summary>Chooses where templates are rendered (this machine or the processing server) and whether the template must be sent again.</summary>
public class ProcessingManager : IDisposable
{
    private ProcessingBase? current;
    private bool useLocalProcessing;

    public bool UseLocalProcessing
    {
        get => useLocalProcessing;
        set
        {
            if (value == useLocalProcessing)
                return;
            useLocalProcessing = value;
            ShouldUploadTemplateAgain = true;
        }
    }

    /// <summary>Set when the template or the settings changed, so the next processing prepares the template again.</summary>
    public bool ShouldUploadTemplateAgain { get; set; } = true;

    /// <summary>The processing for the current choice, made afresh when the template must be sent again.</summary>
    public ProcessingBase Current
    {
        get
        {
            if (current == null || ShouldUploadTemplateAgain)
            {
                current?.Dispose();
                current = UseLocalProcessing ? new LocalProcessing() : new RemoteProcessing();
            }
            return current;
        }
    }

    public void Dispose()
    {
        current?.Dispose();
        current = null;
    }
}
