namespace PhotoTestTool2.Images
{
    /// <summary>Changes an image for display (e.g. draws marks on it); may return a new image.</summary>
    public interface IImageTransformer<TImage>
    {
        TImage Transform(TImage originalImage);
    }
}
