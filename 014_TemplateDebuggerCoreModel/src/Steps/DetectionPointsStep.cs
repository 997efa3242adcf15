/*
 * Renders a detection's points as red sticker overlays on a single image. Subclasses supply the
 * sticker insert methods. PrepareModelInternal numbers those methods in sequence and replaces
 * every template layer with one insert layer that applies them to the detected image.
 * WriteModelInternal writes the two sticker PNGs into the resources folder, so the method
 * parameters can refer to them by file name. The PNG bytes are built once per process and shared
 * by all instances.
 */
using System.Collections.Generic;
using System.IO;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Drawing;
using SixLabors.ImageSharp.Drawing.Processing;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SpriteLib;

namespace TemplateDebugger.Core.Model.Steps;

internal abstract class DetectionPointsStep : StepBaseWithResources
{
    private readonly Detection detection;
    protected const string PointStickerFileName = "sticker_point.png";
    protected const string LineStickerFileName = "sticker_line.png";

    /// <summary>
    /// Lazy, so each image is drawn and encoded only on first use and then reused by every step.
    /// </summary>
    private static readonly Lazy<byte[]> PointImageBytes = new(CreatePointImage);
    private static readonly Lazy<byte[]> LineImageBytes = new(CreateLineImage);

    protected DetectionPointsStep(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection)
        : base(ctx)
    {
        this.detection = detection;
        Name = $"Точки {maskKind}";
        Description = DetectionMaskStep.BuildDescription(maskKind, detection);
    }

    protected override void WriteModelInternal(CancellationToken token)
    {
        base.WriteModelInternal(token);

        // This check follows the base call because the sticker files must be written into the
        // resources folder.
        if (ResourcesPath is null)
        {
            throw new InvalidOperationException();
        }

        File.WriteAllBytes(Path.Combine(ResourcesPath, PointStickerFileName), PointImageBytes.Value);
        File.WriteAllBytes(Path.Combine(ResourcesPath, LineStickerFileName), LineImageBytes.Value);
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);

        TemplateInfo.Transparent = NumericBooleans.Disabled;
        TemplateInfo.EnableAutoResize(detection.ImageIndex);
        var methods = GetStickerMethods();
        // Orders start at 1 and follow list order, so three methods get 1, 2 and 3.
        var order = 1;
        methods.ForEach(x => x.Order = order++);

        var insertImage = new InsertImage
        {
            Id = 0,
            MethodsList = methods.ToArray(),
            FrameIndex = null,
            Opacity = 100,
            ImageIndex = detection.ImageIndex,
        };
        // Assigning a new array drops all original layers, so only the stickers on the detected
        // image are rendered.
        TemplateInfo.Template.Layers = [insertImage];
    }

    protected abstract List<InsertMethod> GetStickerMethods();

    private static byte[] CreatePointImage()
    {
        using var image = new SixLabors.ImageSharp.Image<Rgba32>(10, 10, (Rgba32)Color.Transparent);
        // The result is a 10x10 transparent square holding a red disc of radius 5 centered at
        // (5,5), which touches all four edges.
        image.Mutate(x => x.Fill(Color.Red, new EllipsePolygon(5, 5, 5)));
        using var memoryStream = new MemoryStream();
        image.SaveAsPng(memoryStream);
        return memoryStream.ToArray();
    }

    private static byte[] CreateLineImage()
    {
        using var image = new SixLabors.ImageSharp.Image<Rgba32>(600, 14, (Rgba32)Color.Transparent);
        // The result is a solid red 600x14 bar, used as the line sticker between two points.
        image.Mutate(x => x.Fill(Color.Red));
        using var memoryStream = new MemoryStream();
        image.SaveAsPng(memoryStream);
        return memoryStream.ToArray();
    }
}
