using System.Diagnostics;

namespace PhotoTestTool2.Processing;

/// <summary>Renders on this machine with the worker program named by the WorkerPath setting.</summary>
public class LocalProcessing : ProcessingBase
{
    public override async Task<ProcessingResult> ProcessTemplateAsync(ImageProcessingCommand ipc, CancellationToken token)
    {
        string resultPath = NewResultPath(ipc);
        string worker = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Settings.Default.WorkerPath);
        var arguments = new[] { ipc.ResourcesPath, resultPath }.Concat(ipc.Photos).Select(x => "\"" + x + "\"");
        var startInfo = new ProcessStartInfo
        {
            UseShellExecute = false,
            RedirectStandardError = true,
            CreateNoWindow = true,
        };
        // A .NET worker is started through Mono where the program itself runs on Mono.
        if (Type.GetType("Mono.Runtime") != null && worker.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            (startInfo.FileName, startInfo.Arguments) = ("mono", "\"" + worker + "\" " + string.Join(" ", arguments));
        else
            (startInfo.FileName, startInfo.Arguments) = (worker, string.Join(" ", arguments));

        using var process = Process.Start(startInfo)!;
        Task<string> errors = process.StandardError.ReadToEndAsync();
        var exited = new TaskCompletionSource<bool>();
        process.EnableRaisingEvents = true;
        process.Exited += (_, _) => exited.TrySetResult(true);
        using (token.Register(() => exited.TrySetCanceled()))
        {
            try
            {
                if (!process.HasExited)
                    await exited.Task.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                process.Kill();
                throw;
            }
        }
        process.WaitForExit();
        if (process.ExitCode != 0 || !File.Exists(resultPath))
            return new ProcessingResult { ErrorMessage = $"Ошибка воркера ({process.ExitCode}): {await errors.ConfigureAwait(false)}" };
        return new ProcessingResult { Success = true, ResultPath = resultPath };
    }
}
