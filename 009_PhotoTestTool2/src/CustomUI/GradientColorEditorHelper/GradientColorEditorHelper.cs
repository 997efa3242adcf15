using System.ComponentModel;
using GeometryPrimitives;
using IOLib;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.CustomUI.GradientColorEditorHelper;

/// <summary>
/// The gradient map editor's logic: the document's gradient maps as presets where the document supports
/// them, and the preview of the edited gradient on the first test photo.
/// </summary>
public class GradientColorEditorHelper(
    IGradientMapEditorUI ui,
    IMessageBoxProvider messageBoxProvider,
    List<SQMethodGradientMap.ColorPoint> value,
    ITypeDescriptorContext context,
    IServiceProvider provider) : IDisposable
{
    private readonly CustomTemplateCreator templateCreator = new();
    private readonly CancellationTokenSource closing = new();
    private readonly List<Task<bool>> running = [];
    private CancellationTokenSource? lastPreview;

    public void UIReady()
    {
        var presets = (IItemsProviderEx<GradientMap>?)provider?.GetService(typeof(IItemsProviderEx<GradientMap>));
        if (presets is { Supported: true })
        {
            ui.SetPsdPresetsFeatureState(PsdPresetsFeatureState.Loading);
            ui.AddPsdPresets(presets.GetItems());
            ui.SetPsdPresetsFeatureState(PsdPresetsFeatureState.Loaded);
        }
        else
        {
            ui.SetPsdPresetsFeatureState(PsdPresetsFeatureState.Nonexistent);
        }

        ui.UpdateSliderState(value);
    }

    /// <summary>Renders the edited gradient; a newer call cancels the older one. False when the render failed.</summary>
    public Task<bool> GeneratePreviewWithProgressAsync()
    {
        running.RemoveAll(x => x.IsCompleted);
        lastPreview?.Cancel();
        var cancellation = lastPreview = CancellationTokenSource.CreateLinkedTokenSource(closing.Token);
        var task = GenerateMainPreviewAsync(ui.GetCurrentValue(), cancellation);
        running.Add(task);
        return task;
    }

    private async Task<bool> GenerateMainPreviewAsync(List<SQMethodGradientMap.ColorPoint> stops, CancellationTokenSource cancellation)
    {
        var imagePath = ((PreviewControl.IImageProvider?)provider?.GetService(typeof(PreviewControl.IImageProvider)))?.GetImages().FirstOrDefault()?.Path;
        if (imagePath == null)
            return true;

        ui.ProgressVisible = true;
        try
        {
            var userImage = (context?.Instance as SQMethodBase)?.UserImage;
            var method = new SQMethodGradientMap { ColorPoints = stops, UserImage = userImage };
            var template = await Task.Run(() => templateCreator.CreateTemplate(new SizeD(1024, 1024), [method], userImage?.ImageIndex ?? 0), cancellation.Token);
            try
            {
                var detectorVersionProvider = (IDetectorVersionProvider?)provider?.GetService(typeof(IDetectorVersionProvider)) ?? Ptt2Project.DefaultDetectorVersionProvider;
                var result = await ui.GeneratePreviewAsync(template, imagePath, detectorVersionProvider, cancellation.Token);
                if (cancellation.IsCancellationRequested)
                    return true;
                if (!result.Success)
                {
                    ui.SetMainPreviewError(result.ErrorMessage ?? StringResources.GradientColorEditorPreviewError);
                    return false;
                }

                ui.SetMainPreview(result.ResultPath);
                FilesystemUtils.DeleteFile(result.ResultPath, false);
                return true;
            }
            finally
            {
                templateCreator.CleanupTemplate(template);
            }
        }
        catch (OperationCanceledException)
        {
            return true;
        }
        catch (Exception ex)
        {
            // As in the methods window's preview, a failed render shows its message in place of the image.
            if (!cancellation.IsCancellationRequested)
                ui.SetMainPreviewError(ex.Message);
            return false;
        }
        finally
        {
            if (cancellation == lastPreview)
                ui.ProgressVisible = false;
        }
    }

    /// <summary>Puts the preset's colour stops on the slider; nothing selected, or a gradient the method can't reproduce, applies nothing.</summary>
    public bool ApplyPsdPreset(GradientMap? gradientMap)
    {
        if (gradientMap == null || gradientMap.IsFullSupportedGradient().Item1 == GradientSupport.Unsupported)
            return false;

        ui.UpdateSliderState(gradientMap.ColorStops.Select(x => new SQMethodGradientMap.ColorPoint(x.Color, (float)x.Location)));
        return true;
    }

    public void ShowHelp()
    {
        messageBoxProvider.Show(StringResources.GradientColorEditorPsdPresetsHelp, StringResources.GradientColorEditorName,
            UserResponseOption.OK, MessageType.Information);
    }

    public void CancelAll() => closing.Cancel();

    /// <summary>Completes when every preview started has ended; none of them fails.</summary>
    public Task WaitAsync() => Task.WhenAll(running);

    public void Dispose()
    {
        templateCreator.Dispose();
        closing.Dispose();
    }
}
