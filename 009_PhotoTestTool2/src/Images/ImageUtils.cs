/*
 * Helpers for System.Drawing images. They load images from bytes or a file without keeping the
 * file open, dispose such images together with their backing stream, build letterboxed thumbnails
 * and filled rectangles, and look up file extensions and dialog filters from the GDI+ encoder
 * list. Images from ImageFromBytes should be released through DisposeImage so that the
 * MemoryStream kept in Tag is disposed as well.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.Images
{
    public static class ImageUtils
    {
        public static Image ImageFromBytes(byte[] bytes)
        {
            // The stream is not disposed here because an Image built with FromStream needs its
            // stream for its whole lifetime, so the stream is carried in Tag instead.
            var ms = new System.IO.MemoryStream(bytes);
            var image = Image.FromStream(ms);
            image.Tag = ms; // keep reference, so we can dispose it safely
            return image;
        }

        /// <summary>
        /// Performs Image.FromFile with lockess memory stream, so the file release can be released.
        /// </summary>
        public static Image LocklessLoadImage(this string path)
        {
            // The whole file is read into memory first, so the file handle is already closed when
            // the image is created.
            return ImageFromBytes(File.ReadAllBytes(path));
        }

        public static void DisposeImage(Image image)
        {
            image?.Dispose();
            // Only a MemoryStream in Tag is disposed and other Tag values are left alone; a null
            // image does nothing.
            if (image?.Tag is System.IO.MemoryStream stream)
            {
                image.Tag = null;
                stream.Dispose();
            }
        }
        
        /// <summary>
        /// Returns bitmap containing image with the same ratio as does original image. Space is filled with white color and inner white border
        /// is displayed around image.
        /// </summary>
        public static Image GetThumbnailImage(this Image img, System.Drawing.Size thumbSize, bool outerBorder = true, bool innerBorder = true)
        {
            double hRatio = (double)thumbSize.Width / img.Size.Width;
            double vRatio = (double)thumbSize.Height / img.Size.Height;
            // Using the smaller ratio makes the image fit both dimensions. Example: a 400x200
            // image in a 100x100 thumbnail gives hRatio 0.25 and vRatio 0.5, so the ratio is 0.25,
            // the image is 100x50, hMargin is 0 and vMargin is 25.
            double ratio = Math.Min(hRatio, vRatio);
            Size imgSize = new Size((int)Math.Round(img.Size.Width * ratio), (int)Math.Round(img.Size.Height * ratio));
            // Keeps at least one pixel per side, so a very thin image still gets a drawable size
            // after rounding.
            if (imgSize.Width == 0) imgSize.Width = 1;
            if (imgSize.Height == 0) imgSize.Height = 1;
            int hMargin = (int)Math.Round((thumbSize.Width - imgSize.Width) / 2.0);
            int vMargin = (int)Math.Round((thumbSize.Height - imgSize.Height) / 2.0);
            Bitmap bmp = new Bitmap(thumbSize.Width, thumbSize.Height);
            // The callback returning false is the abort callback the API requires, and it never
            // requests an abort.
            using (Image smallImg = img.GetThumbnailImage(imgSize.Width, imgSize.Height, () => false, IntPtr.Zero))
            using (Graphics gr = Graphics.FromImage(bmp))
            using (var whiteBrush = new SolidBrush(Color.White))
            {
                gr.FillRectangle(whiteBrush, new Rectangle(0, 0, thumbSize.Width, thumbSize.Height));
                gr.DrawImage(smallImg, hMargin, vMargin);

                // Subtracting one from width and height keeps the right and bottom edges of the
                // outline inside the bitmap.
                if (outerBorder)
                    gr.DrawRectangle(Pens.Gainsboro, 
                        x: 0, y: 0, 
                        width: thumbSize.Width - 1, height: thumbSize.Height - 1);
                
                if (innerBorder)
                    gr.DrawRectangle(Pens.Gainsboro, 
                        x: hMargin, y: vMargin, 
                        width: imgSize.Width, height: imgSize.Height);
            }

            return bmp;
        }

        /// <summary>
        /// Reads image data but do not retain access to the file. Use with caution, because when image is disposed, this function
        /// does not guarantee image is released too and garbage collection will be needed to release file.
        /// </summary>
        public static Image GetThumbnailImage(string path, Size thumbSize, bool outerBorder = true, bool innerBorder = true)
        {
            // The original is disposed when this method returns, but the thumbnail is a separately
            // drawn bitmap and does not depend on it.
            using var originalImage = Image.FromFile(path);
            return GetThumbnailImage(originalImage, thumbSize, outerBorder, innerBorder);
        }

        public static Image CreateSolidRectImage(Size size, Color color)
        {
            using var solidBrush = new SolidBrush(color);
            return CreateRectImage(size, solidBrush);
        }

        public static Image CreateRectImage(Size size, Brush brush)
        {
            var bmp = new Bitmap(size.Width, size.Height);
            using var gr = Graphics.FromImage(bmp);

            gr.FillRectangle(brush, 0, 0, size.Width, size.Height);
            // The synchronous flush makes all drawing finish before the Graphics is disposed and
            // the bitmap is returned.
            gr.Flush(System.Drawing.Drawing2D.FlushIntention.Sync);
            return bmp;
        }

        public static string GetDefaultFileExtension(string imagePath)
        {
            using var fileStream = new FileStream(imagePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            // The image is opened without embedded colour management and without validating image
            // data, only to read RawFormat, and it is disposed before the stream.
            using var image = Image.FromStream(fileStream, false, validateImageData: false);
            return GetDefaultFileExtension(image);
        }

        public static string GetDefaultFileExtension(Image image)
        {
            return GetDefaultFileExtension(image.RawFormat);
        }

        public static string GetDefaultFileExtension(ImageFormat format)
        {
            var codec = GetCodec(format);
            if (codec == null || string.IsNullOrEmpty(codec.FilenameExtension))
            {
                return string.Empty;
            }
            
            // Takes the first pattern of the codec's list. Example: a list "*.ABC;*.DEF" gives
            // ".abc", with the asterisk removed and the text lower-cased in the invariant culture.
            var extensions = codec.FilenameExtension.Split(';', StringSplitOptions.RemoveEmptyEntries);
            if (extensions.Length == 0)
            {
                return string.Empty;
            }
            
            return extensions[0].TrimStart('*').ToLower(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string GetDefaultFileExtensionsFilter(Image image)
        {
            return GetDefaultFileExtensionsFilter(image.RawFormat);
        }

        public static string GetDefaultFileExtensionsFilter(ImageFormat format)
        {
            var codec = GetCodec(format);
            if (codec == null || string.IsNullOrEmpty(codec.FilenameExtension))
            {
                return string.Empty;
            }
            
            // Produces a file dialog filter entry of the form "description (patterns)|patterns"
            // from the codec's own text.
            return $"{codec.FormatDescription} ({codec.FilenameExtension})|{codec.FilenameExtension}";
        }

        public static ImageCodecInfo GetCodec(ImageFormat format)
        {
            // Only encoders are searched, so a format GDI+ can decode but has no encoder for
            // yields null, and the extension helpers then return an empty string.
            return ImageCodecInfo.GetImageEncoders().FirstOrDefault(x => x.FormatID == format.Guid);
        }

        public static Size GetImageSizeFast(string path)
        {
            using FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            using Image img = Image.FromStream(fs, false, false);
            // The file is opened for shared reading without validating image data, and the stream
            // and image are both closed before the size is returned.
            return img.Size;
        }
    }
}
