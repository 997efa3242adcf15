namespace PhotoTestTool2.Parallelism;

/// <summary>
/// How many renders may run at once: locally the processor count, or MaxWorkers when the workers
/// limit is set by hand; a setting for the server.
/// </summary>
public class ProcessingMaxDegreeOfParallelismProvider : IDisposable
{
    public bool UseLocalProcessing { get; set; } = true;

    public int GetMaxDegreeOfParallelism() => UseLocalProcessing
        ? (Properties.Settings.Default.ManualWorkersLimit ? Math.Max(1, Properties.Settings.Default.MaxWorkers) : Environment.ProcessorCount)
        : Math.Max(1, Properties.Settings.Default.RemoteMaxDegreeOfParallelism);

    public void Dispose()
    {
    }
}
