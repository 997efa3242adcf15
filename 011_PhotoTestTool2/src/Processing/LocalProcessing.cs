using PhotoTestTool2.Processing.Xml;

namespace PhotoTestTool2.Processing;

/// <summary>Renders on this machine with the worker program named by the WorkerPath setting.</summary>
public class LocalProcessing : ProcessingBase
{
    public override async Task<ProcessingResult> ProcessTemplateAsync(ImageProcessingCommand ipc, CancellationToken token)
    {
        string resultPath = NewResultPath(ipc);
        // The worker gets the resources path, then the result path, then each photo path, in that
        // order.
        var (exitCode, _, errors) = await RunAsync(Properties.Settings.Default.WorkerPath,
            new[] { ipc.ResourcesPath, resultPath }.Concat(ipc.Photos), token).ConfigureAwait(false);
        // A zero exit code alone is not success; the result file must also exist.
        if (exitCode != 0 || !File.Exists(resultPath))
            return new ProcessingResult { ErrorMessage = $"Ошибка воркера ({exitCode}): {errors}" };
        return new ProcessingResult { Success = true, ResultPath = resultPath };
    }
}
