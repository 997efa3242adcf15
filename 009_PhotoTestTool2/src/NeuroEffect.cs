namespace PhotoTestTool2;

/// <summary>
/// The neural effects; each value has a thumbnail NeuroThumbs/&lt;value&gt;.jpg. The values come with
/// the neural effect method.
/// </summary>
public enum NeuroEffect
{
}
