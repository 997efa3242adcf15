/*
 * A face-points step variant whose points come from FacePointEnumerator.Tattoo. Its description
 * carries an extra warning line saying that only the first 50 points are drawn.
 */
using System.Collections.Generic;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using SpriteLib;

namespace TemplateDebugger.Core.Model.Steps;

internal class DetectionRefinedFacePointsStep : DetectionFacePointsTattooStep
{
    public static DetectionRefinedFacePointsStep Create(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection) =>
        new(ctx, maskKind, detection);

    protected DetectionRefinedFacePointsStep(TemplateContext ctx, DynamicMaskKind maskKind, Detection detection)
        : base(ctx, maskKind, detection)
    {
        // The warning is appended after the base constructor has already set the description.
        Description += "\nПредупреждение: из-за технических ограничений отрисованы только первые 50 точек.";
    }

    protected override IReadOnlyCollection<FacePoint> GetFacePoints() => FacePointEnumerator.Tattoo;
}
