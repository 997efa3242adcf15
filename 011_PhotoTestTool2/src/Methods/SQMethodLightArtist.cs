using System.ComponentModel;
using System.Drawing.Design;

namespace PhotoTestTool2.Methods;

/// <summary>Lights the photo with the light sources of its LightArtistData.</summary>
public class SQMethodLightArtist : SQMethodBase
{
    public override string Name => "light_artist";

    [Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.CustomUI.LightArtistEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
    public LightArtistData EditableParams { get; set; } = new();

    /// <summary>
    /// Each light as "(type,x,y,z,dx,dy,dz,divergence,intensity,#RRGGBB)", the ambient light, and the reflection and
    /// landscape images by their file names in the template's resources.
    /// </summary>
    protected override IEnumerable<(string Key, object Value)> GetParams() =>
    [
        ("lights", string.Join(",", EditableParams.LightSources.Select(l => FormattableString.Invariant(
            $"({(int)l.Type},{l.Position.X},{l.Position.Y},{l.Position.Z},{l.Direction.X},{l.Direction.Y},{l.Direction.Z},{l.Divergence},{l.Intensity},{FormatColor(l.Color)})")))),
        ("ambient_intensity", EditableParams.AmbientIntensity),
        ("ambient_color", FormatColor(EditableParams.AmbientColor)),
        ("reflect_ratio", EditableParams.ReflectDiffuseToMirrorRatio),
        ("landscape", EditableParams.Landscape),
        ("reflect_bitmap", Path.GetFileName(EditableParams.ReflectBitmapInfo?.LayerPngPath ?? "")),
        ("landscape_bitmap", Path.GetFileName(EditableParams.LandscapeBitmapInfo?.LayerPngPath ?? "")),
    ];
}
