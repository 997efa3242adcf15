/*
 * The helper calls SetPsdPresetsFeatureState with Loading, then AddPsdPresets, then Loaded, or
 * with Nonexistent alone.
 */
using PhotoTestTool2.Methods;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI.GradientColorEditorHelper;

/// <summary>The gradient map editor's window as its helper drives it.</summary>
public interface IGradientMapEditorUI
{
    void SetPsdPresetsFeatureState(PsdPresetsFeatureState state);

    void AddPsdPresets(IEnumerable<GradientMap> gradientMaps);

    void SetPresetPreviewState(GradientMap item, PreviewState state);

    /// <summary>
    /// The helper deletes the image right after this returns, so the window must load it during the
    /// call. SetMainPreview works the same way.
    /// </summary>
    void SetPresetPreviewState(GradientMap item, string previewImagePath);

    void UpdateSliderState(IEnumerable<SQMethodGradientMap.ColorPoint> colorStops);

    GradientMap? SelectedPreset { get; }

    List<SQMethodGradientMap.ColorPoint> GetCurrentValue();

    void SetMainPreview(string path);

    void SetMainPreviewError(string errorMessage);

    /// <summary>
    /// The helper sets this true when a main preview starts, and only the latest preview's end sets
    /// it false.
    /// </summary>
    bool ProgressVisible { get; set; }

    Task<ProcessingResult> GeneratePreviewAsync(TemplateInfo template, string imagePath,
        IDetectorVersionProvider detectorVersionProvider, CancellationToken token);
}
