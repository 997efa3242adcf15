using PhotoTestTool2.TemplateExport;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

namespace PhotoTestTool2.Core;

/// <summary>A test photo: its file, size and orientation, thumbnail, and the results processing made from it.</summary>
public class TestImageInfo : ImageWithThumbnail
{
    /// <summary>
    /// How the photo shows in the list, each with its mark (the list's snapshot of the state's number): VALID waits for a
    /// render (new or reset: Default) or has one, RELOAD_REQUIRED's last render failed, Test is being rendered. A run sends
    /// VALID and RELOAD_REQUIRED photos.
    /// </summary>
    public enum State
    {
        VALID = 1,
        RELOAD_REQUIRED,
        Test,
        Default = VALID,
    }

    public const int ThumbnailSize = 128;

    private Image thumbnail;

    /// <summary>Reads only the photo's header for its size.</summary>
    public TestImageInfo(string path)
    {
        Path = path;
        var info = Image.Identify(path) ?? throw new UnknownImageFormatException("Not an image: " + path);
        Width = info.Width;
        Height = info.Height;
    }

    public string Path { get; }
    public int Width { get; }
    public int Height { get; }

    public TemplateOrientation Orientation => TemplateOrientationExtensions.FromProportion((float)Width / Height);

    /// <summary>The photo fitted into ThumbnailSize squared, made on first use.</summary>
    public Image Thumbnail
    {
        get
        {
            if (thumbnail == null)
            {
                thumbnail = Image.Load(Path);
                thumbnail.Mutate(m => m.Resize(new ResizeOptions { Size = new Size(ThumbnailSize, ThumbnailSize), Mode = ResizeMode.Max }));
            }
            return thumbnail;
        }
    }

    public State ViewState { get; set; } = State.Default;

    /// <summary>Whether the next processing may send this photo.</summary>
    public bool PushAllowed { get; set; } = true;

    public string ProcessedImagePath { get; set; }
    public bool ProcessedImageIsVideo { get; set; }
    public bool ProcessedImagePathSet => ProcessedImagePath != null;

    public string PreviousProcessedImagePath { get; private set; }
    public bool PreviousProcessedImageIsVideo { get; private set; }
    public bool PreviousProcessedImagePathSet => PreviousProcessedImagePath != null;

    /// <summary>The current result becomes the previous one and the photo waits for a new result.</summary>
    public void ResetProcessedResults()
    {
        if (ProcessedImagePathSet)
        {
            PreviousProcessedImagePath = ProcessedImagePath;
            PreviousProcessedImageIsVideo = ProcessedImageIsVideo;
        }
        ProcessedImagePath = null;
        ProcessedImageIsVideo = false;
        ViewState = State.Default;
    }

    public void Dispose()
    {
        thumbnail?.Dispose();
        thumbnail = null;
    }
}
