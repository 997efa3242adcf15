using System.ComponentModel;
using PhotoTestTool2.Methods;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.CustomUI.GradientColorEditorHelper;

/// <summary>
/// The gradient map editor's logic: the document's gradient maps as presets with their previews,
/// and the preview of the edited gradient.
/// </summary>
public class GradientColorEditorHelper(
    IGradientMapEditorUI ui,
    IMessageBoxProvider messageBoxProvider,
    List<SQMethodGradientMap.ColorPoint> value,
    ITypeDescriptorContext context,
    IServiceProvider provider) : IDisposable
{
    // The gradient map editor is a filter editor (a later issue).
    public void UIReady() => throw new NotImplementedException();

    public Task<bool> GeneratePreviewWithProgressAsync() => throw new NotImplementedException();

    public bool ApplyPsdPreset(GradientMap? gradientMap) => throw new NotImplementedException();

    public void ShowHelp() => throw new NotImplementedException();

    public void CancelAll() => throw new NotImplementedException();

    public Task WaitAsync() => throw new NotImplementedException();

    public void Dispose()
    {
    }
}
