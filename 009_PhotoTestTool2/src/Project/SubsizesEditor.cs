namespace PhotoTestTool2.Project;

/// <summary>Edits the project's subsizes (the projects job, a later issue of issue 8's list).</summary>
public class SubsizesEditor : Form
{
    public SubsizesEditor(ISet<int> subsizes) => throw new NotImplementedException();

    public ISet<int> Subsizes { get; }
}
