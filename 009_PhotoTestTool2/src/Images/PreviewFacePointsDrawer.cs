using PhotoTestTool2.Methods;
using SpriteLib;

namespace PhotoTestTool2.Images
{
    /// <summary>Draws a face insertion's face points over the preview image as dots of <c>radius</c>.</summary>
    public abstract class PreviewFacePointsDrawer<TImage>(SQMethodFaceInsertion faceInsertion, int radius) : IImageTransformer<TImage>
    {
        protected readonly SQMethodFaceInsertion faceInsertion = faceInsertion;
        protected readonly int radius = radius;

        /// <summary>Colours for single points; the others take their group's colour.</summary>
        protected Dictionary<FacePoint, SixLabors.ImageSharp.Color> PointColors { get; } = [];

        public abstract TImage Transform(TImage originalImage);

        /// <summary>
        /// The face insertion's points in pixels of an image of the given size. Written with the layers
        /// job (a later issue of issue 8's list), which gives the face insertion its points.
        /// </summary>
        protected List<FacePointInfo> GetPointsToDraw(int width, int height) => throw new NotImplementedException();

        protected static System.Drawing.Point RoundPoint(FacePointInfo point) =>
            new((int)Math.Round(point.x), (int)Math.Round(point.y));
    }
}
