namespace PhotoTestTool2.Project;

/// <summary>What a template made in the project is for.</summary>
public enum ProjectType
{
    Face,
    Frame,
    Figure,
    Filter,
    Sticker,
}
