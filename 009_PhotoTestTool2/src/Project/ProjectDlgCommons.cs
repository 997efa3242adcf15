namespace PhotoTestTool2.Project;

public static class ProjectDlgCommons
{
    /// <summary>Shows an error beside the auto-resize box while its value is not allowed (the projects job, a later issue).</summary>
    public static void AddAutoresizeValidation(NumericUpDown autoResize, ErrorProvider errorProvider) =>
        throw new NotImplementedException();
}
