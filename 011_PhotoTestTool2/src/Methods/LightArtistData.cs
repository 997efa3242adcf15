using System.Drawing;
using System.Text.Json.Serialization;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods;

/// <summary>The light artist's scene: its lights, the ambient light and the reflection and landscape images.</summary>
public class LightArtistData
{
    [JsonInclude] public List<LightSource> LightSources { get; private set; } = [];
    public int AmbientIntensity { get; set; }
    public Color AmbientColor { get; set; }
    public int ReflectDiffuseToMirrorRatio { get; set; }
    public int Landscape { get; set; }
    public TemplateImageLayerInfo ReflectBitmapInfo { get; set; }
    public TemplateImageLayerInfo LandscapeBitmapInfo { get; set; }

    /// <summary>A copy whose light sources are copies too, so editing it leaves this one unchanged.</summary>
    public LightArtistData Clone()
    {
        var clone = (LightArtistData)MemberwiseClone();
        clone.LightSources = LightSources.Select(x => x.Clone()).ToList();
        return clone;
    }
}
