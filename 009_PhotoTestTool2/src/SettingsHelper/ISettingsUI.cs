/*
 * Declares the settings dialog's fields that SettingsHelper reads and writes. InitUI sets each
 * property from the stored settings and OkHandler reads each one back, so a property added here
 * needs a line in both methods.
 */
namespace SettingsHelper;

/// <summary>The settings dialog's inputs, as <see cref="SettingsHelper"/> fills and reads them.</summary>
public interface ISettingsUI
{
    bool ShowGreetingsForm { get; set; }
    bool ZoomOptimizationEnabled { get; set; }
    bool FixZoomMode { get; set; }
    bool JsxHostProgressIndicator { get; set; }
    string FavoritesPath { get; set; }
    bool ManualWorkersLimit { get; set; }
    int MaxWorkers { get; set; }
    int TemplateUploadTimeoutMs { get; set; }
    int TestPhotoUploadTimeoutMs { get; set; }
    int ProcessingTimeoutMs { get; set; }
    bool UseTestProcessingHost { get; set; }
    string TestProcessingHost { get; set; }
    bool DoNotShowDetectionEditorWarning { get; set; }
    bool UseLocalProcessingByDefault { get; set; }
}
