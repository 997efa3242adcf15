/*
 * Adapts a LightArtistData object for the light editor. Ambient, landscape and reflection settings
 * pass straight through to the data object. Each light source in the data's LightSources list is
 * wrapped in a view model held in a BindingList that runs parallel to it. The constructor wraps
 * the existing sources in order, AddNew appends to the data and then wraps, and RemoveAt removes
 * the same index from both lists, so the two lists must stay index-aligned.
 */
using System.ComponentModel;
using Cyotek.Windows.Forms;
using GeometryPrimitives;
using PhotoTestTool2.Methods;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI.LightArtistEditorInternals;

public class LightArtistViewModel
{
    private readonly LightArtistData _lightArtistData;
    private readonly BindingList<LightSourceViewModel> _lightSources;
    /// <summary>
    /// Only ever incremented, so display names are not reused after a removal: sources named "1",
    /// "2", "3", remove the second, add one, and the new one is "4".
    /// </summary>
    private int _counter;
    private readonly ImageBox _imageBox;

    public LightArtistViewModel(LightArtistData lightArtistData, ImageBox imageBox)
    {
        _lightArtistData = lightArtistData;
        _lightSources = new BindingList<LightSourceViewModel>();
        _imageBox = imageBox;

        foreach (LightSource source in lightArtistData.LightSources)
        {
            AddExisting(source);
        }
    }

    /// <summary>
    /// Only the wrapper list grows here, so the caller must ensure the source is already in the
    /// data list at the matching index, or RemoveAt would later remove a different data entry.
    /// </summary>
    public void AddExisting(LightSource source)
    {
        LightSourceViewModelWin wrapper = new($"{++_counter}", source, _imageBox);

        _lightSources.Add(wrapper);
    }

    public void AddNew()
    {
        LightSource newSource = new();

        _lightArtistData.LightSources.Add(newSource);

        AddExisting(newSource);
    }

    /// <summary>
    /// An out-of-range index is silently ignored; a valid one removes the same position from the
    /// wrapper list and the data list.
    /// </summary>
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= _lightSources.Count)
        {
            return;
        }

        _lightSources.RemoveAt(index);
        _lightArtistData.LightSources.RemoveAt(index);
    }

    public int AmbientIntensity
    {
        get => _lightArtistData.AmbientIntensity;
        set => _lightArtistData.AmbientIntensity = value;
    }
    public Color AmbientColor
    {
        get => _lightArtistData.AmbientColor;
        set => _lightArtistData.AmbientColor = value;
    }
    public int ReflectDiffuseToMirrorRatio
    {
        get => _lightArtistData.ReflectDiffuseToMirrorRatio;
        set
        {
            // The data is written only when the value differs, so assigning the current value
            // leaves the data object untouched.
            if (_lightArtistData.ReflectDiffuseToMirrorRatio != value)
            {
                _lightArtistData.ReflectDiffuseToMirrorRatio = value;
            }
        }
    }

    public int Landscape
    {
        get => _lightArtistData.Landscape;
        set => _lightArtistData.Landscape = value;
    }

    public TemplateImageLayerInfo ReflectBitmapInfo
    {
        get => _lightArtistData.ReflectBitmapInfo;
        set
        {
            // Assignment is skipped when the new value compares equal to the stored one under the
            // type's != operator.
            if (_lightArtistData.ReflectBitmapInfo != value)
            {
                _lightArtistData.ReflectBitmapInfo = value;
            }
        }
    }
    public TemplateImageLayerInfo LandscapeBitmapInfo
    {
        get => _lightArtistData.LandscapeBitmapInfo;
        set
        {
            if (_lightArtistData.LandscapeBitmapInfo != value)
            {
                _lightArtistData.LandscapeBitmapInfo = value;
            }
        }
    }

    /// <summary>
    /// Exposed read-only so callers cannot add or remove wrappers without the matching change to
    /// the data list.
    /// </summary>
    public IReadOnlyList<LightSourceViewModel> LightSources => _lightSources;
}
