using PhotoTestTool2.Core;
using PhotoTestTool2.Project;
using SystemDialogs;

namespace PhotoTestTool2;

/// <summary>Saves the test photos' results into a folder the user picks (the export job, a later issue of issue 8's list).</summary>
public class ResultExporter(IUserInteractionProvider userInteraction, Ptt2Project project)
{
    public string ExportPath { get; private set; } = project.ResultsPath;

    public bool Export(IEnumerable<TestImageInfo> testImages) => throw new NotImplementedException();
}
