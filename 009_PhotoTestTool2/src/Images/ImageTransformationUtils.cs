using PhotoTestTool2.Methods;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Images
{
    public static class ImageTransformationUtils
    {
        /// <summary>Makes the drawers for the platform's image type.</summary>
        public interface ITransformerFactory
        {
            IImageTransformer<TImage> CreatePreviewBorderDrawer<TImage>(Quadrangle region);
            IImageTransformer<TImage> CreatePreviewFacePointsDrawer<TImage>(SQMethodFaceInsertion faceInsertion, int radius);
        }

        public static ITransformerFactory Factory { get; set; } = new TransformerFactoryWin();

        /// <summary>
        /// The marks a layer's preview shows, or null: a user image's region outlined over its image (which covers
        /// the region's bounds), then the face points of its enabled face insertions.
        /// </summary>
        public static IImageTransformer<TImage> CreateTransformer<TImage>(TemplateLayerInfoBase layer)
        {
            if (layer is not TemplateUserImageInfo userImage)
                return null;
            var (width, height) = (userImage.Bounds.Width, userImage.Bounds.Height);
            var region = new Quadrangle(new(0, 0), new(width, 0), new(width, height), new(0, height));
            var radius = Math.Max(2, Math.Min(width, height) / 100);
            return new Chain<TImage>([Factory.CreatePreviewBorderDrawer<TImage>(region),
                .. userImage.MethodsList.OfType<SQMethodFaceInsertion>().Where(x => x.Enabled)
                    .Select(x => Factory.CreatePreviewFacePointsDrawer<TImage>(x, radius))]);
        }

        private sealed class Chain<TImage>(List<IImageTransformer<TImage>> transformers) : IImageTransformer<TImage>
        {
            public TImage Transform(TImage originalImage) => transformers.Aggregate(originalImage, (image, x) => x.Transform(image));
        }
    }
}
