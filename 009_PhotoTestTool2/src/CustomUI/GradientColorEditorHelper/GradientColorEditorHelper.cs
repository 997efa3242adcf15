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
            var items = presets.GetItems().ToList();
            ui.AddPsdPresets(items);
            ui.SetPsdPresetsFeatureState(PsdPresetsFeatureState.Loaded);
            running.Add(GeneratePresetPreviewsAsync(items));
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
        ui.ProgressVisible = true;
        try
        {
            if (await RenderAsync(stops, cancellation.Token) is { } path)
            {
                ui.SetMainPreview(path);
                FilesystemUtils.DeleteFile(path, false);
            }
            return true;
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

    /// <summary>
    /// Each preset's swatch, one after another: its stops rendered as the main preview is, "generating" until then; none
    /// for a gradient the method can't reproduce, or without a test photo. False when a render failed.
    /// </summary>
    private async Task<bool> GeneratePresetPreviewsAsync(List<GradientMap> presets)
    {
        var applicable = presets.Where(x => x.IsFullSupportedGradient().Item1 != GradientSupport.Unsupported).ToList();
        presets.ForEach(x => ui.SetPresetPreviewState(x, applicable.Contains(x) ? PreviewState.Generating : PreviewState.NotApplicable));
        var allRendered = true;
        foreach (var preset in applicable)
        {
            try
            {
                if (await RenderAsync(Stops(preset).ToList(), closing.Token) is { } path)
                {
                    ui.SetPresetPreviewState(preset, path);
                    FilesystemUtils.DeleteFile(path, false);
                }
                else
                    ui.SetPresetPreviewState(preset, PreviewState.NotApplicable);
            }
            catch (OperationCanceledException)
            {
                return allRendered;
            }
            catch (Exception)
            {
                ui.SetPresetPreviewState(preset, PreviewState.Error);
                allRendered = false;
            }
        }
        return allRendered;
    }

    /// <summary>The first test photo under a gradient map of <paramref name="stops"/>: the result's path, null without a test photo; throws when the render fails.</summary>
    private async Task<string?> RenderAsync(List<SQMethodGradientMap.ColorPoint> stops, CancellationToken token)
    {
        var imagePath = ((PreviewControl.IImageProvider?)provider?.GetService(typeof(PreviewControl.IImageProvider)))?.GetImages().FirstOrDefault()?.Path;
        if (imagePath == null)
            return null;

        var userImage = (context?.Instance as SQMethodBase)?.UserImage;
        var method = new SQMethodGradientMap { ColorPoints = stops, UserImage = userImage };
        var template = await Task.Run(() => templateCreator.CreateTemplate(new SizeD(1024, 1024), [method], userImage?.ImageIndex ?? 0), token);
        try
        {
            var detectorVersionProvider = (IDetectorVersionProvider?)provider?.GetService(typeof(IDetectorVersionProvider)) ?? Ptt2Project.DefaultDetectorVersionProvider;
            var result = await ui.GeneratePreviewAsync(template, imagePath, detectorVersionProvider, token);
            token.ThrowIfCancellationRequested();
            return result.Success ? result.ResultPath : throw new InvalidOperationException(result.ErrorMessage ?? StringResources.GradientColorEditorPreviewError);
        }
        finally
        {
            templateCreator.CleanupTemplate(template);
        }
    }

    private static IEnumerable<SQMethodGradientMap.ColorPoint> Stops(GradientMap gradientMap) =>
        gradientMap.ColorStops.Select(x => new SQMethodGradientMap.ColorPoint(x.Color, (float)x.Location));

    /// <summary>Puts the preset's colour stops on the slider; nothing selected, or a gradient the method can't reproduce, applies nothing.</summary>
    public bool ApplyPsdPreset(GradientMap? gradientMap)
    {
        if (gradientMap == null || gradientMap.IsFullSupportedGradient().Item1 == GradientSupport.Unsupported)
            return false;

        ui.UpdateSliderState(Stops(gradientMap));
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
