namespace PhotoTestTool2.Processing;

/// <summary>How many renders may run at once: the processor count locally, a setting for the server.</summary>
public class ProcessingMaxDegreeOfParallelismProvider : IDisposable
{
    public bool UseLocalProcessing { get; set; } = true;

    public int GetMaxDegreeOfParallelism() => UseLocalProcessing
        ? Environment.ProcessorCount
        : Math.Max(1, Properties.Settings.Default.RemoteMaxDegreeOfParallelism);

    public void Dispose()
    {
    }
}
