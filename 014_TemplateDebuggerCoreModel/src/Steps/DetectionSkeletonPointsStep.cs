/*
 * Builds sticker methods for skeleton detections: a dot at every skeleton point, then a bar for
 * each of 17 bone pairs joining ears, eyes, nose, neck, arms, hips and legs. Every sticker uses
 * skeleton positioning. Dots take their rotation from the right and left eyes, and each bar takes
 * its rotation from its own two endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace TemplateDebugger.Core.Model.Steps;

internal class DetectionSkeletonPointsStep : DetectionPointsStep
{
    public static DetectionSkeletonPointsStep Create(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection) =>
        new(ctx, maskKind, detection);

    private DetectionSkeletonPointsStep(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection)
        : base(ctx, maskKind, detection)
    {
    }

    protected override List<InsertMethod> GetStickerMethods()
    {
        // Each dot is anchored at (0.5,0.5), so the disc is centered on its point. Its generic
        // size pairs face width with the right and left eye points.
        var points = FacePointEnumerator.SkeletonPoints.Select(p => new InsertMethod
        {
            Name = "sticker",
            Parameters = $"anchor=(0.5,0.5);image={PointStickerFileName};use_rotation=TRUE;generic_size=({(int)FaceFeature.FaceWidth},10),({(int)FacePoint.SkeletonRightEye},{(int)FacePoint.SkeletonLeftEye});type={(int)PositionModeEnum.Skeleton};position=({(int)p},1);rotation_points=({(int)FacePoint.SkeletonRightEye},{(int)FacePoint.SkeletonLeftEye});object_id=-1;found_detection=FALSE",
        }).ToList();

        var lines = new List<InsertMethod>();
        var pairs = new List<Tuple<FacePoint, FacePoint>>
        {
            new(FacePoint.SkeletonRightEar, FacePoint.SkeletonRightEye), new(FacePoint.SkeletonRightEye, FacePoint.SkeletonNose), new(FacePoint.SkeletonNose, FacePoint.SkeletonLeftEye),
            new(FacePoint.SkeletonLeftEye, FacePoint.SkeletonLeftEar), new(FacePoint.SkeletonRightWrist, FacePoint.SkeletonRightElbow),
            new(FacePoint.SkeletonRightElbow, FacePoint.SkeletonRightShoulder), new(FacePoint.SkeletonRightShoulder, FacePoint.SkeletonNeck),
            new(FacePoint.SkeletonNeck, FacePoint.SkeletonLeftShoulder), new(FacePoint.SkeletonLeftShoulder, FacePoint.SkeletonLeftElbow),
            new(FacePoint.SkeletonLeftElbow, FacePoint.SkeletonLeftWrist), new(FacePoint.SkeletonRightShoulder, FacePoint.SkeletonRightHip),
            new(FacePoint.SkeletonRightHip, FacePoint.SkeletonLeftHip), new(FacePoint.SkeletonLeftHip, FacePoint.SkeletonLeftShoulder),
            new(FacePoint.SkeletonRightHip, FacePoint.SkeletonRightKnee), new(FacePoint.SkeletonRightKnee, FacePoint.SkeletonRightAnkle),
            new(FacePoint.SkeletonLeftHip, FacePoint.SkeletonLeftKnee), new(FacePoint.SkeletonLeftKnee, FacePoint.SkeletonLeftAnkle),
        };

        // Bars are added after all dots. The base numbering follows list order, so dots get the
        // lower Order values and bars come after them.
        foreach (var tuple in pairs)
        {
            var (startPoint, endPoint) = tuple;
            // Endpoints are normalized so the lower enum value becomes the start. A pair listed as
            // (A, B), where A's value is the larger one, is emitted as (B, A), so position, size
            // and rotation all use the same ordering.
            if (startPoint > endPoint)
            {
                (startPoint, endPoint) = (endPoint, startPoint);
            }

            // Anchor (0,0.5) places the bar's left-middle edge at the start point. Size and
            // rotation reference the start-end pair rather than the eyes.
            lines.Add(new InsertMethod
            {
                Name = "sticker",
                Parameters = $"anchor=(0,0.5);image={LineStickerFileName};use_rotation=TRUE;generic_size=({(int)FaceFeature.FaceWidth},100),({(int)startPoint},{(int)endPoint});type={(int)PositionModeEnum.Skeleton};position=({(int)startPoint},1);rotation_points=({(int)startPoint},{(int)endPoint});object_id=-1;found_detection=FALSE",
            });
        }

        points.AddRange(lines);
        return points;
    }
}
