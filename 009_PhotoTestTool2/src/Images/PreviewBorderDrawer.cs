namespace PhotoTestTool2.Images
{
    /// <summary>Draws a region's outline over the preview image.</summary>
    public abstract class PreviewBorderDrawer<TImage>(Quadrangle region) : IImageTransformer<TImage>
    {
        protected Quadrangle Region { get; } = region;

        public abstract TImage Transform(TImage originalImage);
    }
}
