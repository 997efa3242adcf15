/*
 * Checks that TakeSettings copies detection settings onto a layer placed in an orientation's
 * LayersXml. After the copy there is one mask control per detection kind, the configured skin
 * control is kept and face gets a default.
 */
using PhotoTestTool2.Methods;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Core.Tests;

// A user image's detection settings: the controls the generation settings editor shows, and their way through the
// layer's XML (its settings' JSON).
public class DetectionSettingsTests
{
    [Fact]
    public void MaskControls_AreOnePerKindDetectionMakes_TheKeptOnesElseDefaults_AndSurviveTheLayersXml()
    {
        var region = new TemplateUserImageInfo { Name = "SQ 1" };
        // Only a skin control is configured, with FillHoles set.
        region.DetectionInfo = DynamicMaskCreationInfo.CreateWithSettings(region, [new SQMethodSkinMaskControl { MaskType = DynamicMaskKind.skin, FillHoles = true }]);
        var reread = new TemplateUserImageInfo { Name = "SQ 1" };
        new TemplateOrientationInfo().LayersXml = [reread];

        reread.TakeSettings(region);

        var controls = reread.DetectionInfo.EnumerateMaskControls().ToList();
        Assert.Equal([DynamicMaskKind.face, DynamicMaskKind.skin, DynamicMaskKind.hair, DynamicMaskKind.body, DynamicMaskKind.faceSegments,
            DynamicMaskKind.Sticker, DynamicMaskKind.Local, DynamicMaskKind.Photo], controls.Select(x => x.MaskType.MaskKind));
        // Once plain SQMethodMasksControl entries are filtered out, only face and skin are left,
        // so the other six kinds use the generic control.
        Assert.Equal([typeof(SQMethodFaceMaskControl), typeof(SQMethodSkinMaskControl)], controls.Select(x => x.GetType()).Where(x => x != typeof(SQMethodMasksControl)));
        Assert.Equal((true, false), (((SQMethodSkinMaskControl)controls[1]).FillHoles, ((SQMethodFaceMaskControl)controls[0]).UploadMask));
        // The detection info follows the layer it is assigned to, and its UserImage becomes the
        // receiving image.
        Assert.Same(reread, reread.DetectionInfo.UserImage);
        var another = new TemplateUserImageInfo { DetectionInfo = region.DetectionInfo };
        Assert.Same(another, another.DetectionInfo.UserImage);
        // The generic mask control and its subclasses are expected to be absent from the method
        // types MethodsJson knows.
        Assert.DoesNotContain(MethodsJson.MethodTypes, x => typeof(SQMethodMasksControl).IsAssignableFrom(x));
    }
}
