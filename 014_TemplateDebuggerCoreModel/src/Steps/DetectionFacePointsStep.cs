/*
 * Debug step for face-point detection that draws one sticker per face point and turns off error
 * ignoring on every facePoints detection before the model runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace TemplateDebugger.Core.Model.Steps;

internal class DetectionFacePointsStep : DetectionPointsStep
{
    public static DetectionFacePointsStep Create(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection)
    {
        return new DetectionFacePointsStep(ctx, maskKind, detection);
    }

    private DetectionFacePointsStep(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection) : base(ctx, maskKind, detection)
    {
    }

    protected override List<InsertMethod> GetStickerMethods()
    {
        // Emits one sticker method per entry of FacePointEnumerator.FacePoints. Each places
        // PointStickerFileName centred (anchor 0.5,0.5) at that point in face positioning mode,
        // sized from the face width and the two eye centres.
        return FacePointEnumerator.FacePoints
            .Select(p => new InsertMethod()
            {
                Name = "sticker",
                Parameters =
                    $"anchor=(0.5,0.5);image={PointStickerFileName};generic_size=({(int)FaceFeature.FaceWidth},10),({(int)FacePoint.LeftEyeCenter},{(int)FacePoint.RightEyeCenter});type={(int)PositionModeEnum.Face};position=({(int)p},1))"
            }).ToList();
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        // Base preparation must leave a template in place; without one there are no detections to
        // change, so the step throws.
        if (TemplateInfo == null) {
            throw new InvalidOperationException();
        }

        foreach (var detection in TemplateInfo.Template.Detections[DynamicMaskKind.facePoints])
        {
            detection.IgnoreDetectionErrors = false;
        }
    }
}
