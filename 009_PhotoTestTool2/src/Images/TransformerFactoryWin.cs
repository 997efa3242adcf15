/*
 * Creates the System.Drawing versions of the preview drawers. Both work on System.Drawing.Image,
 * so the cast succeeds only when TImage is that type and otherwise throws InvalidCastException.
 */
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.Images
{
    class TransformerFactoryWin : ImageTransformationUtils.ITransformerFactory
    {
        public IImageTransformer<TImage> CreatePreviewBorderDrawer<TImage>(Quadrangle region)
        {
            return (IImageTransformer<TImage>)new PreviewBorderDrawerWin(region);
        }

        public IImageTransformer<TImage> CreatePreviewFacePointsDrawer<TImage>(SQMethodFaceInsertion faceInsertion, int radius)
        {
            return (IImageTransformer<TImage>)new PreviewFacePointsDrawerWin(faceInsertion, radius);
        }
    }
}
