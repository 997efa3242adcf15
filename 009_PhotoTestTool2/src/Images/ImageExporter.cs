using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Images
{
    public static class ImageExporter
    {
        /// <summary>
        /// Composes the sprites' layer images inside the group's bounds. Written with the layers job (a
        /// later issue of issue 8's list), which gives the layers their places in the group.
        /// </summary>
        public static SixLabors.ImageSharp.Image MakeImage(IEnumerable<TemplateSpriteInfo> sprites, System.Drawing.Rectangle bounds)
        {
            throw new NotImplementedException();
        }
    }
}
