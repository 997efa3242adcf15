namespace PhotoTestTool2.Methods;

/// <summary>Lights the photo with the light sources of its LightArtistData.</summary>
public class SQMethodLightArtist : SQMethodBase
{
    public override string Name => "light_artist";

    public LightArtistData EditableParams { get; set; } = new();

    protected override IEnumerable<(string Key, object Value)> GetParams() => throw new NotImplementedException();
}
