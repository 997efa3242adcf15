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
        /// The marks a layer's preview shows (its region, its face points), or null. Written with the
        /// layers job (a later issue of issue 8's list).
        /// </summary>
        public static IImageTransformer<TImage> CreateTransformer<TImage>(TemplateLayerInfoBase layer)
        {
            throw new NotImplementedException();
        }
    }
}
