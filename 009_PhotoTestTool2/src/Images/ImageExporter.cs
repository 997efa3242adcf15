using PhotoTestTool2.TemplateExport;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace PhotoTestTool2.Images
{
    public static class ImageExporter
    {
        /// <summary>
        /// Composes the layers' images (each covering its bounds in the document) inside <paramref name="bounds"/> (a
        /// group's, or the document's), in the order given, each with its opacity.
        /// </summary>
        public static SixLabors.ImageSharp.Image MakeImage(IEnumerable<TemplateLayerInfoBase> sprites, System.Drawing.Rectangle bounds)
        {
            var image = new Image<Rgba32>(bounds.Width, bounds.Height);
            foreach (var sprite in sprites)
            {
                using var layer = SixLabors.ImageSharp.Image.Load<Rgba32>(sprite.LayerPngPath);
                image.Mutate(x => x.DrawImage(layer, new SixLabors.ImageSharp.Point(sprite.Bounds.X - bounds.X, sprite.Bounds.Y - bounds.Y), sprite.Opacity / 100f));
            }
            return image;
        }
    }
}
