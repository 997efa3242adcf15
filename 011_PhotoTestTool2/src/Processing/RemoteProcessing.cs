namespace PhotoTestTool2.Processing;

/// <summary>Renders on the processing server, reached through ptBroker.</summary>
public class RemoteProcessing : ProcessingBase
{
    public override Task<ProcessingResult> ProcessTemplateAsync(ImageProcessingCommand ipc, CancellationToken token) =>
        Task.FromResult(new ProcessingResult { ErrorMessage = "TODO" });

    public void AfterProcessing()
    {
    }

    public void ClearUp()
    {
    }
}
