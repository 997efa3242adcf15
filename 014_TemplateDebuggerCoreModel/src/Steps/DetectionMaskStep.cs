/*
 * Turns one detection into a debug step tree and a template that renders its mask. Create picks a
 * root: a mask step when the kind is listed in DynamicMaskKindEnumerator.Masks, otherwise a points
 * step for face-point kinds or a mask step for segment kinds, and it throws when none applies.
 * PrepareModelInternal replaces all layers with three. An invisible masks_control layer
 * republishes the detection mask under a "_out" name, followed by a background layer and an
 * overlay layer drawn through that mask.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using PhotoTestTool2;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using TemplateDebugger.Core.Model.Utils;

namespace TemplateDebugger.Core.Model.Steps;

internal class DetectionMaskStep : StepBaseWithResources
{
    private readonly Detection detection;
    /// <summary>
    /// Set only from Create via an initializer. It switches preparation from a black background
    /// with a white overlay to the source photo with a red overlay blended on opacity.
    /// </summary>
    private bool drawOriginalImageOnBackground = false;

    public string MaskName => detection.MaskName;

    private DetectionMaskStep(
        TemplateContext ctx, 
        DynamicMaskKind maskKind,
        Detection detection) : base(ctx)
    {
        this.detection = detection;
        Name = $"Детектор {maskKind}";
        Description = BuildDescription(maskKind, detection);
    }

    internal static string BuildDescription(
        DynamicMaskKind maskKind,
        Detection detection)
    {
        string str = $"Детектор {maskKind}" +
                     $"\nImage index: {detection.ImageIndex}" +
                     $"\nMask name {detection.MaskName}" +
                     $"\nVersion: {detection.Version}";
        // Kind-specific lines are added by the runtime type of the detection; other types get only
        // the common lines. Face segmentation lists each set flag other than None, on the same
        // line as the version.
        switch (detection)
        {
            case FaceSegDetection fsDetection:
            {
                var segments = Enum.GetValues<FaceSegments>().Where(x => x != FaceSegments.None && fsDetection.MaskParts.HasFlag(x));
                str += $", segments: {String.Join(", ", segments.Select(x => x.GetFriendlyName()))}";
            }
                break;
            case FaceDetection faceDetection:
                str += $"\nUpload mask: {faceDetection.UploadMask}";
                break;
            case SkinDetection skinDetection:
                str += $"\nFill holes: {skinDetection.FillHoles}" +
                       $"\nUpload mask: {skinDetection.UploadMask}";
                break;
        }
        str += $"\nIgnore errors: {detection.IgnoreDetectionErrors}" + 
               $"\nNo Meta: {detection.NoMeta}";
        return str;
    }

    public static StepBase Create(
        TemplateContext ctx, 
        DynamicMaskKind maskKind, 
        Detection detection)
    {
        var maskStep = DynamicMaskKindEnumerator.Masks.Contains(maskKind) ? new DetectionMaskStep(ctx, maskKind, detection) : null;
        StepBase? pointsStep = maskKind switch
        {
            DynamicMaskKind.facePoints => DetectionFacePointsStep.Create(ctx, maskKind, detection),
            DynamicMaskKind.refinedFacePoints => DetectionRefinedFacePointsStep.Create(ctx, maskKind, detection),
            DynamicMaskKind.segmentCloses or DynamicMaskKind.segmentPolygon => new DetectionMaskStep(ctx, maskKind, detection),
            _ => null
        };

        // With no mask step, the points step becomes the root, so its children end with a proxy
        // back to itself.
        StepBase root = maskStep ?? pointsStep ?? throw new InvalidOperationException();

        var steps = new List<StepBase>
        {
            ProxyStep.Create(ctx,
                ctx.GetOriginalImageStep(detection.ImageIndex))
        };
        // The mask branch shows the mask alone through a proxy and then over the photo, using a
        // second DetectionMaskStep with the background flag set.
        if (maskStep != null) {
            steps.Add(ProxyStep.Create(ctx, maskStep, "Результирующая маска"));
            steps.Add(new DetectionMaskStep(ctx, maskKind, detection)
            {
                drawOriginalImageOnBackground = true,
                Name = "Маска на фото"
            });
        }

        if (pointsStep != null) {
            steps.Add(ProxyStep.Create(ctx, pointsStep, "Точки"));
        }

        root.Items = steps.ToImmutableList();
        return root;
    }

    protected override void PrepareModelInternal(CancellationToken token)
    {
        base.PrepareModelInternal(token);
        TemplateInfo.Transparent = NumericBooleans.False;
        TemplateInfo.EnableAutoResize(detection.ImageIndex);

        var outputLayers = new List<InsertImage>();
        var outputMaskLayer = new InsertImage()
        {
            MethodsList = [
                new InsertMethod()
                {
                    Name = "masks_control",
                    Parameters = $"src_mask={this.detection.MaskName};erode_size=0;smooth_radius=0.0;do_invert_mask=0;mix_mode=set;use_percent_values=FALSE;do_crop_mask=FALSE"
                }
            ],
            OutputDynamicMaskName = $"{this.detection.MaskName}_out",
            FrameIndex = null,
            Opacity = 0,
            ImageIndex = detection.ImageIndex
        };
        outputLayers.Add(outputMaskLayer);
        var (backgroundLayer, overlayLayer) = drawOriginalImageOnBackground
            ? (new InsertImage()
            {
                ImageIndex = detection.ImageIndex
            }, InsertImageUtils.CreateRedLayer())
            : (InsertImageUtils.CreateBlackLayer(), InsertImageUtils.CreateWhiteLayer());
        if (drawOriginalImageOnBackground) {
            overlayLayer.Blending = BlendingModes.BlendOnOpacity;
        }
        overlayLayer.InputDynamicMask = outputMaskLayer.OutputDynamicMaskName;
        outputLayers.Add(backgroundLayer);
        outputLayers.Add(overlayLayer);
        // Ids follow list order (mask layer 0, background 1, overlay 2) and override the default
        // Id of 1 set by the layer helpers.
        uint id = 0;
        outputLayers.ForEach(x => x.Id = id++);

        TemplateInfo.Template.Layers = outputLayers.ToArray();
    }
}
