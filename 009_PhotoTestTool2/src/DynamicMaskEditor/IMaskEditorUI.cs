/*
 * Declares what the window does for the editor helper: it shows rows and settings, builds rows and
 * property editor runners, warns about detection settings, and reports through an event how it
 * closed.
 */
using System;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.CustomUI;
using SystemDialogs;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>The window side of the dynamic mask editor, driven by <see cref="DynamicMaskEditorHelper{T}"/>.</summary>
public interface IMaskEditorUI<T> where T : IUiItem
{
    class UiCloseEventArgs(UserResponse response) : EventArgs
    {
        public UserResponse Response { get; } = response;
    }

    event EventHandler<UiCloseEventArgs> UiClosed;

    void UpdateSettingsInUI(UIParameters<T> uiParameters, bool naturalOrder);

    /// <summary>
    /// Rows come either from a user image or from an existing mask.
    /// </summary>
    T CreateUiItem(TemplateUserImageInfo userImage);

    T CreateUiItem(DynamicMaskInfo maskInfo);

    IPropertyEditorRunner CreatePropertyEditorRunner(object instance, string propertyName, IServiceProvider provider);

    void ShowDetectionSettingsWarning(out bool doNotShowAgain);
}
