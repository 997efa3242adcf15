/*
 * Copies the program's settings into the ISettingsUI fields and back. InitUI fills the dialog, and
 * OkHandler writes every field to Settings.Default and saves it. The browse and reset handlers
 * change only the favourites path in the dialog, which reaches the settings on OK. The greetings
 * box is the inverse of the stored DoNotShowGreetingsForm flag in both directions.
 */
using PhotoTestTool2.Properties;
using SystemDialogs;

namespace SettingsHelper;

/// <summary>Moves the program's settings into the settings dialog and, on OK, back and saves them.</summary>
public class SettingsHelper(IUserInteractionProvider userInteraction, ISettingsUI ui)
{
    public void InitUI()
    {
        var s = Settings.Default;
        ui.ShowGreetingsForm = !s.DoNotShowGreetingsForm;
        ui.ZoomOptimizationEnabled = s.ZoomOptimizationEnabled;
        ui.FixZoomMode = s.FixZoomModeEnabled;
        ui.JsxHostProgressIndicator = s.JsxHostProgressIndicator;
        ui.FavoritesPath = s.FavoritesPath;
        ui.ManualWorkersLimit = s.ManualWorkersLimit;
        ui.MaxWorkers = s.MaxWorkers;
        ui.TemplateUploadTimeoutMs = s.TemplateUploadTimeoutMs;
        ui.TestPhotoUploadTimeoutMs = s.TestPhotoUploadTimeoutMs;
        ui.ProcessingTimeoutMs = s.ProcessingTimeoutMs;
        // The test-server switch is read from SessionSettings, unlike the server address, which
        // comes from the saved settings.
        ui.UseTestProcessingHost = SessionSettings.Default.UseTestProcessingHost;
        ui.TestProcessingHost = s.TestProcessingHost;
        ui.DoNotShowDetectionEditorWarning = s.DoNotShowDetectionEditorWarning;
        ui.UseLocalProcessingByDefault = s.UseLocalProcessingByDefault;
    }

    /// <summary>Stores the dialog's values; the test-server choice holds for this session only.</summary>
    public bool OkHandler()
    {
        var s = Settings.Default;
        s.DoNotShowGreetingsForm = !ui.ShowGreetingsForm;
        s.ZoomOptimizationEnabled = ui.ZoomOptimizationEnabled;
        s.FixZoomModeEnabled = ui.FixZoomMode;
        s.JsxHostProgressIndicator = ui.JsxHostProgressIndicator;
        s.FavoritesPath = ui.FavoritesPath;
        s.ManualWorkersLimit = ui.ManualWorkersLimit;
        s.MaxWorkers = ui.MaxWorkers;
        s.TemplateUploadTimeoutMs = ui.TemplateUploadTimeoutMs;
        s.TestPhotoUploadTimeoutMs = ui.TestPhotoUploadTimeoutMs;
        s.ProcessingTimeoutMs = ui.ProcessingTimeoutMs;
        SessionSettings.Default.UseTestProcessingHost = ui.UseTestProcessingHost;
        s.TestProcessingHost = ui.TestProcessingHost;
        s.DoNotShowDetectionEditorWarning = ui.DoNotShowDetectionEditorWarning;
        s.UseLocalProcessingByDefault = ui.UseLocalProcessingByDefault;
        // OkHandler always returns true, because no value is checked here that could keep the
        // dialog open.
        s.Save();
        return true;
    }

    public void FavoritesBrowseClick()
    {
        string folder = userInteraction.SelectFolder(new SelectFolderOptions(initialDir: ui.FavoritesPath))?.FirstOrDefault();
        // When no folder comes back, the path shown in the dialog stays as it was.
        if (folder != null)
        {
            ui.FavoritesPath = folder;
        }
    }

    /// <summary>No favourites folder: the program's own test photos are used.</summary>
    public void FavoritesResetClick()
    {
        ui.FavoritesPath = "";
    }
}
