/*
 * Converts between ImageSharp and System.Drawing. ImageSharp images become 32-bit ARGB Bitmaps by
 * copying raw pixel rows, Bitmaps become ImageSharp images through an in-memory PNG round trip,
 * and an ImageSharp colour becomes a System.Drawing colour.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Point = SixLabors.ImageSharp.Point;
using Image = SixLabors.ImageSharp.Image;
using Rectangle = System.Drawing.Rectangle;

namespace PhotoTestTool2.Images
{
    public static class ImageSharpExtensions
    {
        public static Bitmap ToBitmap(this Image image)
        {
            // Any pixel format is cloned to Bgra32 first, because the row copy in the overload
            // below depends on that byte layout.
            return image.CloneAs<Bgra32>().ToBitmap();
        }

        public static Bitmap ToBitmap(this Image<Bgra32> image)
        {
            int width = image.Width;
            int height = image.Height;
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            var bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            IntPtr scan0 = bitmapData.Scan0;
            int stride = bitmapData.Stride;
            image.ProcessPixelRows(accessor =>
            {
                for (int i = 0; i < accessor.Height; i++)
                {
                    // Bgra32 stores each pixel as B, G, R, A bytes, which matches the in-memory
                    // order of Format32bppArgb on little-endian machines, so rows are copied
                    // without reordering. Each row is placed at scan0 + stride * i.
                    byte[] line = MemoryMarshal.Cast<Bgra32, byte>(accessor.GetRowSpan(i)).ToArray();
                    Marshal.Copy(line, 0, scan0 + stride * i, line.Length);
                }
            });
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }

        public static Image<TPixel> ToImageSharpImage<TPixel>(this Bitmap bitmap)
            where TPixel : unmanaged, SixLabors.ImageSharp.PixelFormats.IPixel<TPixel>
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // PNG is lossless, so pixel values survive the round trip, and the stream is
                // rewound before it is loaded.
                bitmap.Save(ms, ImageFormat.Png);
                ms.Seek(0, SeekOrigin.Begin);
                return Image.Load<TPixel>(ms);
            }
        }

        public static System.Drawing.Color ToSdColor(this SixLabors.ImageSharp.Color color)
        {
            Rgba32 rgba = color.ToPixel<Rgba32>();
            return System.Drawing.Color.FromArgb(rgba.A, rgba.R, rgba.G, rgba.B);
        }
    }
}
