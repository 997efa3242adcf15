/*
 * Abstract base for point steps that mark face points with tattoo methods rather than one sticker
 * per point; subclasses choose the points. Preparation turns off error ignoring on both facePoints
 * and refinedFacePoints detections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using SpriteLib;

namespace TemplateDebugger.Core.Model.Steps;

internal abstract class DetectionFacePointsTattooStep : DetectionPointsStep
{
    protected abstract IReadOnlyCollection<FacePoint> GetFacePoints();

    protected DetectionFacePointsTattooStep(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection) : base(ctx, maskKind, detection)
    {
    }

    protected override List<InsertMethod> GetStickerMethods()
    {
        var scaleStr = $"(({3110},{3117}), 0, 30)";
        // Only the first 50 points are used, ten per tattoo method. Each method repeats the
        // sticker file, centred anchor, scale tuple and normal blending once per point, so all its
        // lists line up. For 23 points the chunks are 10, 10 and 3, giving three methods, and the
        // last has three entries in every list.
        return GetFacePoints()
            .Take(50)
            .Select(p => $"(({(int)p},1))")
            .Chunk(10)
            .Select(chunk => new
            {
                filepath = string.Join(",", Enumerable.Repeat(PointStickerFileName, chunk.Length)),
                points = string.Join(",", chunk),
                anchor = string.Join(",", Enumerable.Repeat("(0.5, 0.5)", chunk.Length)),
                scale = string.Join(",", Enumerable.Repeat(scaleStr, chunk.Length)),
                blending = string.Join(",", Enumerable.Repeat("normal", chunk.Length))
            })
            .Select(t =>
                $"filepath={t.filepath};points={t.points};anchor={t.anchor};blending={t.blending};scale={t.scale}")
            .Select(p =>
                new InsertMethod()
                {
                    Name = "tattoo",
                    Parameters = p
                }).ToList();
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        if (TemplateInfo == null) {
            throw new InvalidOperationException();
        }

        foreach (var detection in TemplateInfo.Template.Detections[DynamicMaskKind.facePoints]
                     .Concat(TemplateInfo.Template.Detections[DynamicMaskKind.refinedFacePoints]))
        {
            detection.IgnoreDetectionErrors = false;
        }
    }
}
