namespace PhotoTestTool2.Project;

/// <summary>The smaller sizes results are also made in; used only when Enabled.</summary>
public class ProjectSubsizes : List<int>
{
    public bool Enabled { get; set; }
}
