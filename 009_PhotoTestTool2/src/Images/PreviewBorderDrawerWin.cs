/*
 * Draws a preview of a quadrangle region over an image, with a black dashed rectangle marking the
 * original image bounds and an orange-red dashed polygon marking the region. When any corner lies
 * outside the image, the image is copied onto a larger canvas padded equally on every side so the
 * whole region fits, and the original image is then disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using SpriteLib;

namespace PhotoTestTool2.Images
{
    class PreviewBorderDrawerWin : PreviewBorderDrawer<Image>
    {
        public PreviewBorderDrawerWin(Quadrangle region) : base(region) { }

        public override Image Transform(Image originalImage)
        {
            if (originalImage == null)
                throw new ArgumentNullException(nameof(originalImage));

            PointF[] points = {
                Region.TopLeft.ToPointF(),
                Region.TopRight.ToPointF(),
                Region.BottomRight.ToPointF(),
                Region.BottomLeft.ToPointF()
            };

            int originalWidth = originalImage.Width;
            int originalHeight = originalImage.Height;

            float minMargin = points[0].X;
            foreach (var corner in points)
            {
                // minMargin ends as the smallest distance from any corner to any image edge, and
                // it is negative when a corner lies outside. Example: on a 100x100 image, a corner
                // at (-10, 50) gives -10.
                minMargin = Math.Min(minMargin, Math.Min(corner.X,
                    Math.Min(corner.Y, Math.Min(originalWidth - corner.X, originalHeight - corner.Y))));
            }
            int extent = Convert.ToInt32(minMargin);

            var bitmap = originalImage;
            if (minMargin < 0)
            {
                // some points is out of image bounds, extend image and translate points

                bitmap = new Bitmap(originalWidth - Convert.ToInt32(2.0f * minMargin), originalHeight - Convert.ToInt32(2.0f * minMargin));
                (bitmap as Bitmap).SetResolution(originalImage.HorizontalResolution, originalImage.VerticalResolution);

                for (int i = 0; i < points.Length; i++)
                {
                    points[i].X -= minMargin;
                    points[i].Y -= minMargin;
                }
            }

            using (Graphics gr = Graphics.FromImage(bitmap))
            {
                gr.SmoothingMode = SmoothingMode.AntiAlias;

                if (minMargin < 0)
                {
                    Point point = new Point(-extent, -extent);
                    gr.DrawImageUnscaled(originalImage, point);
                }
                else
                {
                    // Resetting extent to 0 draws the bounds rectangle at the origin when no
                    // padding was added.
                    extent = 0;
                }

                using (Pen blackPen = new Pen(Brushes.Black, 3))
                {
                    blackPen.DashPattern = new float[] {4, 2};
                    blackPen.DashCap = DashCap.Round;

                    gr.DrawRectangle(blackPen, new Rectangle(-extent, -extent, originalWidth, originalHeight));
                }
                using (Pen blackPen = new Pen(brush: Brushes.OrangeRed, 3))
                {
                    blackPen.DashPattern = new float[] { 3, 2 };
                    blackPen.DashCap = DashCap.Round;

                    gr.DrawPolygon(blackPen, points);
                }
            }

            // The original is disposed only when a new canvas was created; otherwise the caller's
            // image has been drawn on directly and is returned itself.
            if (bitmap != originalImage)
                ImageUtils.DisposeImage(originalImage);

            return bitmap;
        }
    }
}
