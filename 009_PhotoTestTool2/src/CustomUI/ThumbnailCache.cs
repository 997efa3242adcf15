using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Text;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI;

/// <summary>
/// Thumbnails of layer images, fitted into a size, kept as PNG files in a folder (a project's
/// cache) so they are made once per image, size and orientation.
/// </summary>
public class ThumbnailCache(string folder)
{
    /// <summary>The image at <paramref name="path"/> fitted into <paramref name="size"/>, centred; FileNotFoundException when it is missing.</summary>
    public Image GetThumbnailImage(string path, Size size, TemplateOrientation orientation)
    {
        if (!File.Exists(path))
            throw new FileNotFoundException("Image not found", path);
        var cached = CachePath(path, size, orientation);
        if (File.Exists(cached) && File.GetLastWriteTimeUtc(cached) >= File.GetLastWriteTimeUtc(path))
        {
            using var stream = new MemoryStream(File.ReadAllBytes(cached));
            return new Bitmap(stream);
        }

        var thumbnail = new Bitmap(size.Width, size.Height);
        using (var source = new MemoryStream(File.ReadAllBytes(path)))
        using (var image = Image.FromStream(source))
        using (var g = Graphics.FromImage(thumbnail))
        {
            var scale = Math.Min((float)size.Width / image.Width, (float)size.Height / image.Height);
            var (w, h) = ((int)(image.Width * scale), (int)(image.Height * scale));
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, (size.Width - w) / 2, (size.Height - h) / 2, w, h);
        }
        Directory.CreateDirectory(folder);
        thumbnail.Save(cached, ImageFormat.Png);
        return thumbnail;
    }

    /// <summary>Drops every thumbnail.</summary>
    public void Invalidate()
    {
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }

    public void Invalidate(string path, Size size, TemplateOrientation orientation) =>
        File.Delete(CachePath(path, size, orientation));

    private string CachePath(string path, Size size, TemplateOrientation orientation)
    {
        using var sha = SHA1.Create();
        var key = sha.ComputeHash(Encoding.UTF8.GetBytes($"{Path.GetFullPath(path)}|{size.Width}x{size.Height}|{orientation}"));
        return Path.Combine(folder, BitConverter.ToString(key).Replace("-", "") + ".png");
    }
}
