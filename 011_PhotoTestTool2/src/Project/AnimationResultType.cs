namespace PhotoTestTool2.Project;

/// <summary>The file an animated template's result is made as.</summary>
public enum AnimationResultType
{
    Gif,
    Mp4,
}
