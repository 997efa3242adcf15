using System.IO.Compression;
using PhotoTestTool2.Project;
using SixLabors.ImageSharp;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// Exports a template as a ZIP: its resources under resources/ (<see cref="TemplateResourcesWriter"/>: inserttemplate.xml
/// and every file it names) and, beside them, preview.jpg unless there is no preview.
/// </summary>
public class ZipExporter
{
    /// <summary>How the exported ZIP's preview is made.</summary>
    public enum PreviewGeneration
    {
        None,
        UseFile,
        UsePlaceholder,
    }

    private const string ResourcesFolderName = "resources";
    public const string PreviewFileName = "preview.jpg";

    /// <summary>Writes the ZIP at <paramref name="zipPath"/> (in place of a file there); <paramref name="previewPath"/> (any image, null for none) goes in as preview.jpg.</summary>
    public static void Export(TemplateInfo template, Ptt2Project project, string previewPath, string zipPath)
    {
        var folder = IOLib.FilePathUtils.GetTempFilePath();
        try
        {
            TemplateResourcesWriter.Write(template, project, Path.Combine(folder, ResourcesFolderName));
            if (previewPath != null)
            {
                using var preview = SixLabors.ImageSharp.Image.Load(previewPath);
                preview.SaveAsJpeg(Path.Combine(folder, PreviewFileName));
            }
            File.Delete(zipPath);
            ZipFile.CreateFromDirectory(folder, zipPath);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
