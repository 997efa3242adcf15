/*
 * Writes a 90×160 PNG to a unique temp path and checks that TestImageInfo reads that size, calls
 * it a Strip and scales its thumbnail by the same 0.8 on both sides (72×128); the finally deletes
 * the file.
 */
using PhotoTestTool2.TemplateExport;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace PhotoTestTool2.Core.Tests;

public class TestImageInfoTests
{
    [Fact]
    public void PhotoSizeAndOrientationComeFromItsFile()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        using (var image = new Image<Rgba32>(90, 160))
            image.SaveAsPng(path);
        try
        {
            using var info = new TestImageInfo(path);
            Assert.Equal((90, 160), (info.Width, info.Height));
            Assert.Equal(TemplateOrientation.Strip, info.Orientation);
            Assert.Equal((72, 128), (info.Thumbnail.Width, info.Thumbnail.Height));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
