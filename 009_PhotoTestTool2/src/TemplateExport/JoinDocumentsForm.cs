using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport;

/// <summary>Asks for the canvas and path of the document joining a project's orientations
/// (the orientations job, a later issue of issue 8's list).</summary>
public class JoinDocumentsForm : GATrackedForm
{
    public JoinDocumentsForm(Ptt2Project project, TemplateInfo template) => throw new NotImplementedException();

    public System.Drawing.Size? CanvasSize { get; private set; }
    public string? TargetPath { get; private set; }
    public SourceFilesActions? SourceFilesAction { get; private set; }
}
