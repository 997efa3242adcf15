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
        /// The face insertion's points in pixels of an image of the given size: their places on the model face
        /// stretched over the image, as the face is fitted into the region.
        /// </summary>
        protected List<FacePointInfo> GetPointsToDraw(int width, int height) => faceInsertion.PositionParams.Position
            .Where(x => FacePointEnumerator.All.ContainsKey(x.facePoint))
            .Select(x => FacePointEnumerator.All[x.facePoint])
            .Select(x => new FacePointInfo(x.id, x.type, x.x * width, x.y * height))
            .ToList();

        protected static System.Drawing.Point RoundPoint(FacePointInfo point) =>
            new((int)Math.Round(point.x), (int)Math.Round(point.y));
    }
}
