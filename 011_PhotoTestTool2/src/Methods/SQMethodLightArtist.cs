using System.ComponentModel;
using System.Drawing.Design;

namespace PhotoTestTool2.Methods;

/// <summary>Lights the photo with the light sources of its LightArtistData.</summary>
public class SQMethodLightArtist : SQMethodBase
{
    public override string Name => "light_artist";

    [Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.CustomUI.LightArtistEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
    public LightArtistData EditableParams { get; set; } = new();

    protected override IEnumerable<(string Key, object Value)> GetParams() => throw new NotImplementedException();
}
