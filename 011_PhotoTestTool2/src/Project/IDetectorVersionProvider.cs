namespace PhotoTestTool2.Project;

/// <summary>
/// Tells which detector settings processing uses; a project gives its own, the default provider
/// gives none, so processing uses its own defaults.
/// </summary>
public interface IDetectorVersionProvider
{
    DetectorSettings GetDetectorSettings(TemplateExport.DynamicMaskKind maskKind);
}
