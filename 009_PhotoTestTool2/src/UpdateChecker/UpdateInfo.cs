namespace PhotoTestTool2.UpdateChecker;

/// <summary>A newer version of the program and where to get it.</summary>
public record UpdateInfo(Version Version, Uri DownloadUrl);
