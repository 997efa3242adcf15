/*
 * Computes and draws the on-screen handles for one light source over an ImageBox, and turns drags
 * of those handles back into the source's position, height, direction and divergence.
 * UpdateRectangles fills the shared _rectangles array in control coordinates for the current
 * source, zoom and scroll. Draw paints that array and GetSpecialPointIndex hit-tests it, so
 * UpdateRectangles must run first with the same source type. Positions are stored as fractions of
 * image width and height, with Z as a fraction of the shorter image side. Parallel lights project
 * their direction using a fixed altitude, while spot lights use their own height.
 */
using Cyotek.Windows.Forms;
using GeometryPrimitives;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.CustomUI.LightArtistEditorInternals;

public class LightSourcePainter
{
    #region Spots

    /// <summary>
    /// Handle sizes are in 96-dpi pixels and are multiplied by the image box's DPI scale, while
    /// handle spacing scales with zoom instead.
    /// </summary>
    private const float DotSize = 8;
    private const float DotSize_2 = DotSize / 2;

    private const float Point1Width = 14;
    private const float Point1Width_2 = Point1Width / 2;

    private const float Point2Width = 10;
    private const float Point2Width_2 = Point2Width / 2;

    private const float LineWidth = 2;

    /// <summary>
    /// Fixed pseudo-height, in image pixels, from which a parallel light's direction is projected
    /// onto the image: the direction handle sits where a ray from 75 px above the position along
    /// Direction meets the image plane.
    /// </summary>
    private const int PAR_ALT = 75;

    /// <summary>
    /// One array reused by every light type, so slot numbers overlap between types and slots not
    /// written for the current type keep stale rectangles.
    /// </summary>
    RectangleF[] _rectangles = new RectangleF[7];

    /// <summary>
    /// Slots 0–6 for an omni light: inner and outer center dots, four radius handles, and the
    /// bounding box of the radius circle.
    /// </summary>
    private const int OMNI_CENTER_INNER = 0;
    private const int OMNI_CENTER = 1;
    private const int OMNI_LEFT = 2;
    private const int OMNI_RIGHT = 3;
    private const int OMNI_TOP = 4;
    private const int OMNI_BOTTOM = 5;
    private const int OMNI_CIRCLE = 6;

    /// <summary>
    /// Parallel light: slot 0 is the position handle and slot 1 is the projected direction handle.
    /// </summary>
    private const int PAR_POINT_1 = 0;
    private const int PAR_POINT_2 = 1;

    private const int SPOT_ANGLE_1 = 0;
    private const int SPOT_ANGLE_2 = 1;
    private const int SPOT_POINT_SOURCE = 2;
    private const int SPOT_POINT_CENTER = 3;

    /// <summary>
    /// Drawn for spot lights but outside the hit-test range, so this handle cannot be dragged.
    /// </summary>
    private const int SPOT_POINT_CLOSEST = 4;

    /// <summary>
    /// Scales by the larger of the two axis DPIs relative to 96; for example 144 dpi gives 1.5, and
    /// a null Graphics gives 1.
    /// </summary>
    private static float GetDpiScale(Graphics graphics)
    {
        if (graphics is null)
        {
            return 1;
        }

        return Math.Max(graphics.DpiX, graphics.DpiY) / 96f;
    }

    private static float GetDpiScale(ImageBox imageBox)
    {
        if (imageBox is null)
        {
            return 1;
        }

        // Keep hit-testing and hit-painting in sync with what the image box renders.
        return imageBox.DeviceDpi / 96f;
    }

    /// <summary>
    /// Scans only the slots that can be dragged for the given type and returns the first hit. Order
    /// therefore decides overlaps: the omni center beats the radius dots, and the spot angle
    /// handles beat the source and center. An unknown type leaves end at -1, so the loop is skipped
    /// and -1 comes back. The omni scan starts at OMNI_CENTER because the inner dot lies inside the
    /// larger center rectangle.
    /// </summary>
    public int GetSpecialPointIndex(PointF location, LightSourceType lightSourceType)
    {
        int start = 0;
        int end = -1;
        if (lightSourceType == LightSourceType.Omni)
        {
            start = OMNI_CENTER;
            end = OMNI_BOTTOM;
        }
        else if (lightSourceType == LightSourceType.Parallel)
        {
            start = PAR_POINT_1;
            end = PAR_POINT_2;
        }
        else if (lightSourceType == LightSourceType.Spot)
        {
            start = SPOT_ANGLE_1;
            end = SPOT_POINT_CENTER;
        }

        for (int i = start; i <= end; i++)
        {
            if (_rectangles[i].Contains(location))
            {
                return i;
            }
        }

        return -1;
    }

    public bool IsInsideSpecialPoint(PointF location, LightSourceType lightSourceType)
    {
        return GetSpecialPointIndex(location, lightSourceType) >= 0;
    }

    /// <summary>
    /// location is in control coordinates. It is converted to image pixels for positions, but kept
    /// as is for the omni radius, which is measured against control-space rectangles. Nothing
    /// happens while no image is loaded.
    /// </summary>
    public void UpdateSpecialPoint(int specialPointIndex,
        Point location,
        ImageBox imageBox,
        LightSourceViewModel sourceModel)
    {
        if (imageBox.Image is null)
        {
            return;
        }

        Point imageLocation = imageBox.PointToImage(location);

        // Z is stored relative to the shorter image side, so heights are scaled by this value both
        // ways.
        int minDim = Math.Min(imageBox.Image.Width, imageBox.Image.Height);

        if (sourceModel.Type == LightSourceType.Omni)
        {
            // Center drag stores the cursor as image fractions and keeps Z; on an 800x600 image,
            // pixel (400,150) becomes (0.5,0.25).
            if (specialPointIndex == OMNI_CENTER)
            {
                Methods.Point3F p = new(imageLocation.X / (float)imageBox.Image.Width,
                    imageLocation.Y / (float)imageBox.Image.Height,
                    sourceModel.Position.Z);

                sourceModel.Position = p;
            }
            else if (specialPointIndex is >= OMNI_LEFT and <= OMNI_BOTTOM)
            {
                // Any of the four radius dots sets the same Z from the straight-line distance to
                // the center, with zoom removed: at zoom 2 a drag 100 px from the center on an
                // 800x600 image gives 100/2/600 ≈ 0.083.
                PointF center = _rectangles[OMNI_CENTER].GetCenter();

                Methods.Point3F p = sourceModel.Position.Clone();
                p.Z = (float)(Math.Pow(Math.Pow(location.X - center.X, 2) + Math.Pow(location.Y - center.Y, 2), 0.5) / imageBox.ZoomFactor) / minDim;

                sourceModel.Position = p;
            }
        }
        else if (sourceModel.Type == LightSourceType.Parallel)
        {
            // Inverse of the projection in UpdateRectangles: the direction runs from the
            // position's pixel to the cursor, dropping PAR_ALT. For example, position pixel
            // (400,300) and cursor (475,300) give (75,0,-75), normalized to about
            // (0.707,0,-0.707).
            if (specialPointIndex == PAR_POINT_2)
            {
                Methods.Point3F direction = sourceModel.Direction.Clone();

                direction.X = imageLocation.X - sourceModel.Position.X * imageBox.Image.Width;
                direction.Y = imageLocation.Y - sourceModel.Position.Y * imageBox.Image.Height;
                direction.Z = -PAR_ALT;

                direction.Normalize();

                sourceModel.Direction = direction;
            }
            else if (specialPointIndex == PAR_POINT_1)
            {
                Methods.Point3F position = sourceModel.Position.Clone();
                Methods.Point3F direction = sourceModel.Direction.Clone();

                position.X = imageLocation.X / (float)imageBox.Image.Width;
                position.Y = imageLocation.Y / (float)imageBox.Image.Height;

                float oldX = sourceModel.Position.X * imageBox.Image.Width;
                float oldY = sourceModel.Position.Y * imageBox.Image.Height;

                float x = oldX - sourceModel.Direction.X * PAR_ALT / sourceModel.Direction.Z;
                float y = oldY - sourceModel.Direction.Y * PAR_ALT / sourceModel.Direction.Z;

                direction.X = -imageLocation.X + x;
                direction.Y = -imageLocation.Y + y;
                direction.Z = -PAR_ALT;
                direction.Normalize();

                sourceModel.Position = position;
                sourceModel.Direction = direction;
            }
        }
        else if (sourceModel.Type == LightSourceType.Spot)
        {
            // Spot geometry uses the source's own height in image pixels where parallel lights use
            // PAR_ALT.
            float zActual = sourceModel.Position.Z * minDim;

            // Aims the spot at the cursor from the source's height, leaving position and
            // divergence unchanged.
            if (specialPointIndex == SPOT_POINT_CENTER)
            {
                Methods.Point3F direction = sourceModel.Direction.Clone();

                direction.X = imageLocation.X - sourceModel.Position.X * imageBox.Image.Width;
                direction.Y = imageLocation.Y - sourceModel.Position.Y * imageBox.Image.Height;
                direction.Z = -zActual;

                direction.Normalize();

                sourceModel.Direction = direction;
            }
            else if (specialPointIndex == SPOT_POINT_SOURCE)
            {
                Methods.Point3F position = sourceModel.Position.Clone();
                Methods.Point3F direction = sourceModel.Direction.Clone();

                position.X = imageLocation.X / (float)imageBox.Image.Width;
                position.Y = imageLocation.Y / (float)imageBox.Image.Height;

                float oldX = sourceModel.Position.X * imageBox.Image.Width;
                float oldY = sourceModel.Position.Y * imageBox.Image.Height;

                float x = oldX - sourceModel.Direction.X * zActual / sourceModel.Direction.Z;
                float y = oldY - sourceModel.Direction.Y * zActual / sourceModel.Direction.Z;

                direction.X = -imageLocation.X + x;
                direction.Y = -imageLocation.Y + y;
                direction.Z = -zActual;
                direction.Normalize();

                sourceModel.Position = position;
                sourceModel.Direction = direction;
            }
            else if (specialPointIndex == SPOT_ANGLE_1 || specialPointIndex == SPOT_ANGLE_2)
            {
                float oldX = sourceModel.Position.X * imageBox.Image.Width;
                float oldY = sourceModel.Position.Y * imageBox.Image.Height;

                float x = oldX - sourceModel.Direction.X * zActual / sourceModel.Direction.Z;
                float y = oldY - sourceModel.Direction.Y * zActual / sourceModel.Direction.Z;

                VectorD startOfNormalVector = new(imageLocation.X - x, imageLocation.Y - y);

                VectorD normalVector = specialPointIndex == SPOT_ANGLE_1 ?
                    new VectorD(-startOfNormalVector.Y, startOfNormalVector.X) :
                    new VectorD(startOfNormalVector.Y, -startOfNormalVector.X);

                normalVector.Normalize();

                VectorD originalLineVector = new(x - oldX, y - oldY);
                Point2D newLocation = new Point2D(x, y) + originalLineVector.Length * normalVector;

                Methods.Point3F position = sourceModel.Position.Clone();
                Methods.Point3F direction = sourceModel.Direction.Clone();

                position.X = (float)newLocation.X / imageBox.Image.Width;
                position.Y = (float)newLocation.Y / imageBox.Image.Height;

                direction.X = -(float)newLocation.X + x;
                direction.Y = -(float)newLocation.Y + y;
                direction.Z = -zActual;
                direction.Normalize();

                if (originalLineVector.Length != 0)
                {
                    sourceModel.Divergence = (int)(Math.Round(Math.Atan(startOfNormalVector.Length / originalLineVector.Length) / Math.PI * 180));
                }
                else
                {
                    // With no horizontal distance the ratio cannot be formed, so a fixed
                    // divergence is stored instead.
                    sourceModel.Divergence = 57;
                }
                sourceModel.Position = position;
                sourceModel.Direction = direction;
            }
        }
    }

    /// <summary>
    /// Leaves the previous rectangles untouched when no image is loaded. GetOffsetPoint maps the
    /// source's image-pixel position to control coordinates for the current zoom and scroll, and
    /// every handle is placed relative to that point.
    /// </summary>
    public void UpdateRectangles(ImageBox imageBox, LightSource source)
    {
        if (imageBox.Image is null)
        {
            return;
        }

        int minDim = Math.Min(imageBox.Image.Width, imageBox.Image.Height);
        float dpiScale = GetDpiScale(imageBox);
        float dotSize = DotSize * dpiScale;
        float dotSize_2 = DotSize_2 * dpiScale;
        float point1Width = Point1Width * dpiScale;
        float point1Width_2 = Point1Width_2 * dpiScale;
        float point2Width = Point2Width * dpiScale;
        float point2Width_2 = Point2Width_2 * dpiScale;

        float unscaledXPos = source.Position.X * imageBox.Image.Width;
        float unscaledYPos = source.Position.Y * imageBox.Image.Height;
        float unscaledZPos = source.Position.Z * minDim;

        PointF position = imageBox.GetOffsetPoint(unscaledXPos, unscaledYPos);

        if (source.Type == LightSourceType.Omni)
        {
            // The radius on screen is the height in pixels times zoom: Z 0.1 on a 600-pixel short
            // side at zoom 2 gives 120 px, and a circle box 240 px wide.
            float offset = (float)(unscaledZPos * imageBox.ZoomFactor);
            float goffset = offset * 2;
            _rectangles[OMNI_CENTER_INNER] = new RectangleF(position.X - point2Width_2, position.Y - point2Width_2, point2Width, point2Width);
            _rectangles[OMNI_CENTER] = new RectangleF(position.X - point1Width_2, position.Y - point1Width_2, point1Width, point1Width);
            _rectangles[OMNI_LEFT] = new RectangleF(position.X - offset - dotSize_2, position.Y - dotSize_2, dotSize, dotSize);
            _rectangles[OMNI_RIGHT] = new RectangleF(position.X + offset - dotSize_2, position.Y - dotSize_2, dotSize, dotSize);
            _rectangles[OMNI_TOP] = new RectangleF(position.X - dotSize_2, position.Y - offset - dotSize_2, dotSize, dotSize);
            _rectangles[OMNI_BOTTOM] = new RectangleF(position.X - dotSize_2, position.Y + offset - dotSize_2, dotSize, dotSize);
            _rectangles[OMNI_CIRCLE] = new RectangleF(position.X - offset, position.Y - offset, goffset, goffset);
        }
        else if (source.Type == LightSourceType.Parallel)
        {
            // Zoom multiplies only the projected offset, because position is already in control
            // coordinates.
            float offX = (float)(position.X - (source.Direction.X * PAR_ALT) / source.Direction.Z * imageBox.ZoomFactor);
            float offY = (float)(position.Y - (source.Direction.Y * PAR_ALT) / source.Direction.Z * imageBox.ZoomFactor);

            _rectangles[PAR_POINT_1] = new RectangleF(position.X - point1Width_2, position.Y - point1Width_2, point1Width, point1Width);
            _rectangles[PAR_POINT_2] = new RectangleF(offX - point2Width_2, offY - point2Width_2, point2Width, point2Width);
        }
        else if (source.Type == LightSourceType.Spot)
        {
            // The spot's aim point is where a ray from the source at its height along Direction
            // meets the image plane, scaled by zoom.
            Point2D centerPoint = new Point2D((position.X - (source.Direction.X * unscaledZPos) / source.Direction.Z * imageBox.ZoomFactor),
                (position.Y - source.Direction.Y * unscaledZPos / source.Direction.Z * imageBox.ZoomFactor));

            Point2D sourcePoint = new Point2D(position.X, position.Y);
            // The angle handles sit on either side of the aim point, perpendicular to the
            // horizontal direction, at the source-to-aim distance times tan(divergence). For
            // example, 100 px and 45° put them 100 px either side.
            VectorD normal2 = new VectorD(source.Direction.Y, -source.Direction.X);
            normal2.Normalize();

            VectorD normal1 = new VectorD(source.Direction.X, source.Direction.Y);
            normal1.Normalize();

            PointF angle1Point = (centerPoint - normal2 * (centerPoint - sourcePoint).Length * Math.Tan(source.Divergence * Math.PI / 180))
                .ToPointF();

            PointF angle2Point =
                (centerPoint + normal2 * (centerPoint - sourcePoint).Length * Math.Tan(source.Divergence * Math.PI / 180))
                .ToPointF();

            // acos(|Z|) is the tilt from vertical, so this places the closest-point handle along
            // the horizontal direction at height × tan(tilt − divergence) × zoom. For example,
            // with tilt 45°, divergence 15°, height 100 and zoom 1 it lands about 57.7 px from the
            // source.
            normal1 *= (unscaledZPos *
                        Math.Tan(Math.Acos(Math.Abs(source.Direction.Z)) - source.Divergence * Math.PI / 180) *
                        imageBox.ZoomFactor);
            normal1.X += position.X;
            normal1.Y += position.Y;

            _rectangles[SPOT_ANGLE_1] = new RectangleF(angle1Point.X - dotSize_2, angle1Point.Y - dotSize_2, dotSize, dotSize);
            _rectangles[SPOT_ANGLE_2] = new RectangleF(angle2Point.X - dotSize_2, angle2Point.Y - dotSize_2, dotSize, dotSize);
            _rectangles[SPOT_POINT_SOURCE] = new RectangleF(position.X - point1Width_2, position.Y - point1Width_2, point1Width, point1Width);
            _rectangles[SPOT_POINT_CENTER] = new RectangleF((float)centerPoint.X - point2Width_2, (float)centerPoint.Y - point2Width_2, point2Width, point2Width);
            _rectangles[SPOT_POINT_CLOSEST] = new RectangleF((float)normal1.X - point2Width_2, (float)normal1.Y - point2Width_2, point2Width, point2Width);
        }
    }

    /// <summary>
    /// Paints whatever UpdateRectangles last stored, so the type passed here must match the one
    /// used there. Pen widths scale with the Graphics DPI. Each line and circle is drawn solid
    /// black first and then white dotted on top. Handles are filled after the lines so they sit
    /// above them.
    /// </summary>
    public void Draw(Graphics graphics, LightSourceType lightSourceType)
    {
        float dpiScale = GetDpiScale(graphics);
        using var blackPen = new Pen(Color.Black, 1 * dpiScale);

        if (lightSourceType == LightSourceType.Omni)
        {
            graphics.FillEllipse(Brushes.Green, _rectangles[OMNI_CENTER]);
            graphics.DrawEllipse(blackPen, _rectangles[OMNI_CENTER]);

            graphics.FillEllipse(Brushes.Red, _rectangles[OMNI_CENTER_INNER]);
            graphics.DrawEllipse(blackPen, _rectangles[OMNI_CENTER_INNER]);

            using var whiteDashedPen = new Pen(Color.White, LineWidth * dpiScale);

            graphics.DrawEllipse(blackPen, _rectangles[OMNI_CIRCLE]);
            whiteDashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            graphics.DrawEllipse(whiteDashedPen, _rectangles[OMNI_CIRCLE]);

            graphics.FillEllipse(Brushes.White, _rectangles[OMNI_LEFT]);
            graphics.DrawEllipse(blackPen, _rectangles[OMNI_LEFT]);

            graphics.FillEllipse(Brushes.White, _rectangles[OMNI_RIGHT]);
            graphics.DrawEllipse(blackPen, _rectangles[OMNI_RIGHT]);

            graphics.FillEllipse(Brushes.White, _rectangles[OMNI_TOP]);
            graphics.DrawEllipse(blackPen, _rectangles[OMNI_TOP]);

            graphics.FillEllipse(Brushes.White, _rectangles[OMNI_BOTTOM]);
            graphics.DrawEllipse(blackPen, _rectangles[OMNI_BOTTOM]);
        }
        else if (lightSourceType == LightSourceType.Parallel)
        {
            using var whiteDashedPen = new Pen(Color.White, LineWidth * dpiScale);
            graphics.DrawLine(blackPen, _rectangles[PAR_POINT_1].GetCenter(), _rectangles[PAR_POINT_2].GetCenter());
            whiteDashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            graphics.DrawLine(whiteDashedPen, _rectangles[PAR_POINT_1].GetCenter(), _rectangles[PAR_POINT_2].GetCenter());
            graphics.FillEllipse(Brushes.Green, _rectangles[PAR_POINT_1]);
            graphics.DrawEllipse(blackPen, _rectangles[PAR_POINT_1]);
            graphics.FillEllipse(Brushes.Red, _rectangles[PAR_POINT_2]);
            graphics.DrawEllipse(blackPen, _rectangles[PAR_POINT_2]);
        }
        else if (lightSourceType == LightSourceType.Spot)
        {
            using var whiteDashedPen = new Pen(Color.White, LineWidth * dpiScale);

            whiteDashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            graphics.DrawLine(blackPen, _rectangles[SPOT_ANGLE_1].GetCenter(), _rectangles[SPOT_POINT_SOURCE].GetCenter());
            graphics.DrawLine(whiteDashedPen, _rectangles[SPOT_ANGLE_1].GetCenter(), _rectangles[SPOT_POINT_SOURCE].GetCenter());

            graphics.DrawLine(blackPen, _rectangles[SPOT_ANGLE_2].GetCenter(), _rectangles[SPOT_POINT_SOURCE].GetCenter());
            graphics.DrawLine(whiteDashedPen, _rectangles[SPOT_ANGLE_2].GetCenter(), _rectangles[SPOT_POINT_SOURCE].GetCenter());

            // The line between the two angle handles switches to a dash-dot-dot pattern, which
            // sets it apart from the dotted lines to the source.
            whiteDashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            graphics.DrawLine(blackPen, _rectangles[SPOT_ANGLE_1].GetCenter(), _rectangles[SPOT_ANGLE_2].GetCenter());
            graphics.DrawLine(whiteDashedPen, _rectangles[SPOT_ANGLE_1].GetCenter(), _rectangles[SPOT_ANGLE_2].GetCenter());

            graphics.FillEllipse(Brushes.White, _rectangles[SPOT_ANGLE_1]);
            graphics.DrawEllipse(blackPen, _rectangles[SPOT_ANGLE_1]);
            graphics.FillEllipse(Brushes.White, _rectangles[SPOT_ANGLE_2]);
            graphics.DrawEllipse(blackPen, _rectangles[SPOT_ANGLE_2]);

            graphics.FillEllipse(Brushes.Green, _rectangles[SPOT_POINT_SOURCE]);
            graphics.DrawEllipse(blackPen, _rectangles[SPOT_POINT_SOURCE]);
            graphics.FillEllipse(Brushes.Red, _rectangles[SPOT_POINT_CENTER]);
            graphics.DrawEllipse(blackPen, _rectangles[SPOT_POINT_CENTER]);
            graphics.FillEllipse(Brushes.Blue, _rectangles[SPOT_POINT_CLOSEST]);
            graphics.DrawEllipse(blackPen, _rectangles[SPOT_POINT_CLOSEST]);
        }
    }

    #endregion
}
