namespace PhotoTestTool2.Project;

/// <summary>Gives the detector versions a rendering uses.</summary>
public interface IDetectorVersionProvider
{
}
