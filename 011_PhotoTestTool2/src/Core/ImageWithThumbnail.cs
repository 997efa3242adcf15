using SixLabors.ImageSharp;

namespace PhotoTestTool2.Core;

/// <summary>A picture file with a small image of it for lists (test photos, preview photos).</summary>
public interface ImageWithThumbnail : IDisposable
{
    string Path { get; }

    Image Thumbnail { get; }
}
