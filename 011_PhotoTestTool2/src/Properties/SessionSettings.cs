namespace PhotoTestTool2.Properties;

/// <summary>Settings that hold for the running session only and are never saved.</summary>
public sealed class SessionSettings
{
    public static SessionSettings Default { get; } = new SessionSettings();

    /// <summary>Processing goes to the TestProcessingHost setting's server.</summary>
    public bool UseTestProcessingHost { get; set; }
}
