/*
 * Draws face points onto the image in place as filled circles of the configured radius, centred on
 * each point GetPointsToDraw returns for the image size, and returns the same image. The colour
 * comes from PointColors when it has an entry for the point id, and otherwise from the default
 * per-type colour provider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SixLabors.ImageSharp;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using Image = System.Drawing.Image;

namespace PhotoTestTool2.Images
{
    internal class PreviewFacePointsDrawerWin : PreviewFacePointsDrawer<Image>
    {
        public PreviewFacePointsDrawerWin(SQMethodFaceInsertion faceInsertion, int radius) : base(faceInsertion, radius) { }

        public override Image Transform(Image originalImage)
        {
            if (originalImage == null)
                throw new ArgumentNullException(nameof(originalImage));

            List<SpriteLib.FacePointInfo> drawedPoints = GetPointsToDraw(originalImage.Width, originalImage.Height);

            // Each circle's top-left corner sits at the point minus the radius. Example: a radius
            // of 3 draws a 6x6 ellipse centred on the rounded point.
            int diameter = 2 * radius;

            using (Graphics gr = Graphics.FromImage(originalImage))
            {
                for (int i = 0; i < drawedPoints.Count; i++)
                {
                    var point = RoundPoint(drawedPoints[i]);

                    System.Drawing.Color selectedColor;
                    int diaWidth = 0;
                    int diaHeight = 0;

                    if (PointColors.TryGetValue(drawedPoints[i].id, out var customColor))
                    {
                        selectedColor = customColor.ToSdColor();
                        diaWidth = diameter;
                        diaHeight = diameter;
                    }
                    else // did not found custom color
                    {
                        selectedColor = SpriteLib.FacePointsColorProvider.ColorByFacePointType(drawedPoints[i].id);
                        diaWidth = diameter;
                        diaHeight = diameter;
                    }

                    using (var brush = new SolidBrush(selectedColor))
                    {
                        var faceX = point.X - radius;
                        var faceY = point.Y - radius;
                        gr.FillEllipse(brush, faceX, faceY, diaWidth, diaHeight);
                    }
                }
            }

            // No new image is created, so the caller's image itself now carries the drawn points.
            return originalImage;
        }
    }
}
