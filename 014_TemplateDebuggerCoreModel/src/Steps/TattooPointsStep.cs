/*
 * Child of a per-image tattoo step that shows which face points the tattoo uses. It takes the
 * points and scale values at one index and gives the base face-point step either the two points
 * the scale is measured between or every point listed in points. The base is built with the
 * facePoints kind and a new Detection object.
 */
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;
using System.Linq;
using PhotoTestTool2.Methods.Reflection;
using PhotoTestTool2.Methods;
using SpriteLib;
using System.Collections.Generic;
using LfFacePoints = PhotoTestTool2.TemplateExport.Xml.Detection;

namespace TemplateDebugger.Core.Model.Steps;

using PhotoTestTool2.TemplateExport;

internal class TattooPointsStep : DetectionFacePointsTattooStep
{
    private readonly bool displayScale;

    private readonly string pointsParam;
    private readonly string scaleParam;

    public static TattooPointsStep Create(InsertImageContext ctx,
        List<Tuple<string, string[]>> parameters, int subIndex,
        bool displayScale = false)
    {
        return new TattooPointsStep(ctx, parameters, subIndex, displayScale);
    }

    private TattooPointsStep(InsertImageContext ctx,
        List<Tuple<string, string[]>> parameters, int subIndex,
        bool displayScale = false)
        : base(ctx, DynamicMaskKind.facePoints, new LfFacePoints())
    {
        this.displayScale = displayScale;
        // First throws if points or scale is missing, so both parameters must exist even when only
        // one is shown.
        this.pointsParam = parameters.First(i => i.Item1 == "points").Item2[subIndex];
        this.scaleParam = parameters.First(i => i.Item1 == "scale").Item2[subIndex];
        if (displayScale)
        {
            this.Name = "scale";
            this.Description = "scale=" + this.scaleParam;
            this.Description +=
                 "\nПри некоторых сочетаниях настроек и входного фото на картинке может быть не видно точек.";
        }
        else
        {
            this.Name = "points";
            this.Description = "points=" + this.pointsParam;
        }
    }

    protected override IReadOnlyCollection<FacePoint> GetFacePoints()
    {
        if (this.displayScale)
        {
            MethodFactory.ParseSingleParameter<SQMethodTattoo.ScaleParams>(this.scaleParam, out var parsedValue);
            var scale = (SQMethodTattoo.ScaleParams)parsedValue;
            // Scale mode returns exactly the two points the scale is measured between.
            return
            [
                scale.BetweenPoints.Item1,
                scale.BetweenPoints.Item2,
            ];
        }

        MethodFactory.ParseSingleParameter<List<List<PositionPoint>>>(this.pointsParam,
                                                                      out var parsedValue2);
        var points = (List<List<PositionPoint>>)parsedValue2;
        // Points mode flattens the nested groups into one list of face points and keeps their
        // order.
        return points.SelectMany(i => i.Select(j => j.facePoint)).ToList();
    }
}
