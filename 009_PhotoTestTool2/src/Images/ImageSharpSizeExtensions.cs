namespace PhotoTestTool2.Images
{
    /// <summary>The image's size as a property, as newer ImageSharp has it (2.1 has the Size() method only).</summary>
    public static class ImageSharpSizeExtensions
    {
        extension(SixLabors.ImageSharp.Image image)
        {
            public SixLabors.ImageSharp.Size Size => new(image.Width, image.Height);
        }
    }
}
