/*
 * Checks the names MaskDetection builds for detection and output masks from index, kind,
 * face-segment flags and orientation. A face-segments kind with no segments is expected to throw
 * ArgumentException.
 */
using PhotoTestTool2.Entities;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Core.Tests;

public class MaskDetectionTests
{
    [Fact]
    public void MaskNamesCarryKindPartsAndIndex()
    {
        Assert.Equal("skin_2", MaskDetection.GetDetectionMaskName(2, DynamicMaskKind.skin));
        // For face segments, the combined flag value sits between the kind and the index.
        Assert.Equal("facesegments_12_0",
            MaskDetection.GetDetectionMaskName(0, new DynamicMaskType(DynamicMaskKind.faceSegments, FaceSegments.Eyes | FaceSegments.Nose)));
        Assert.Equal("frame_1_dmask_hair_out_vertical_5",
            MaskDetection.GetOutputMaskName(1, 5, DynamicMaskKind.hair, TemplateOrientation.Vertical));
        Assert.Throws<ArgumentException>(() => MaskDetection.GetDetectionMaskName(0, DynamicMaskKind.faceSegments));
    }
}
