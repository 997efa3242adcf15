using PhotoTestTool2.Processing.Xml;
using ptBrokerSettings;

namespace PhotoTestTool2.Processing;

/// <summary>
/// Renders on the processing server (the TestProcessingHost setting) through ptBroker: the request
/// names the prepared template, the photos and where the server writes the result; the reply's
/// first line is "OK ..." or "ERROR n".
/// </summary>
public class RemoteProcessing : ProcessingBase
{
    public override async Task<ProcessingResult> ProcessTemplateAsync(ImageProcessingCommand ipc, CancellationToken token)
    {
        string resultPath = NewResultPath(ipc);
        var brokerSettings = new BrokerSettings { BrokerHost = Properties.Settings.Default.TestProcessingHost };
        var (exitCode, output, _) = await RunAsync(Properties.Settings.Default.BrokerPath,
        [
            "action=process",
            "template=" + ipc.TemplateName,
            "resources=" + ipc.ResourcesPath,
            "photos=" + string.Join("|", ipc.Photos),
            "result=" + resultPath,
            "--broker_params=" + brokerSettings.SerializeToBase64String(),
        ], token).ConfigureAwait(false);
        string status = output.Split('\n')[0].Trim();
        if (exitCode != 0 || !status.StartsWith("OK"))
            return new ProcessingResult { ErrorMessage = $"Ошибка сервера обработки: {(status.Length != 0 ? status : "код " + exitCode)}" };
        if (!File.Exists(resultPath))
            return new ProcessingResult { ErrorMessage = "Сервер обработки не вернул результат" };
        return new ProcessingResult { Success = true, ResultPath = resultPath };
    }

    /// <summary>Removes the photos sent with the request.</summary>
    public void AfterProcessing()
    {
        if (WorkFolder != null && Directory.Exists(Path.Combine(WorkFolder, "photos")))
            Directory.Delete(Path.Combine(WorkFolder, "photos"), true);
    }

    /// <summary>Removes the prepared template.</summary>
    public void ClearUp()
    {
        if (WorkFolder != null && Directory.Exists(Path.Combine(WorkFolder, "resources")))
            Directory.Delete(Path.Combine(WorkFolder, "resources"), true);
    }
}
