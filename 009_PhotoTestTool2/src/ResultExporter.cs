using PhotoTestTool2.Core;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using SystemDialogs;

namespace PhotoTestTool2;

/// <summary>Saves the test photos' results into a folder the user picks, each named after its photo.</summary>
public class ResultExporter(IUserInteractionProvider userInteraction, Ptt2Project project)
{
    public string ExportPath { get; private set; } = project.ResultsPath;

    /// <summary>False when no photo has a result or the user cancels the folder choice.</summary>
    public bool Export(IEnumerable<TestImageInfo> testImages)
    {
        var processed = testImages.Where(x => x.ProcessedImagePathSet).ToList();
        if (processed.Count == 0)
            return false;
        string? folder = userInteraction.SelectFolder(new SelectFolderOptions(StringResources.ResultExporterSelectFolder, ExportPath, allowCreateFolder: true))?.FirstOrDefault();
        if (string.IsNullOrEmpty(folder))
            return false;
        // The result keeps its own extension: a .gif for an animation, a video's for a video.
        foreach (var image in processed)
            File.Copy(image.ProcessedImagePath, Path.Combine(folder, Path.GetFileNameWithoutExtension(image.Path) + Path.GetExtension(image.ProcessedImagePath)), true);
        ExportPath = folder;
        return true;
    }
}
