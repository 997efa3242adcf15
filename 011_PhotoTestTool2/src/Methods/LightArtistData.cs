namespace PhotoTestTool2.Methods;

public class LightArtistData
{
}
