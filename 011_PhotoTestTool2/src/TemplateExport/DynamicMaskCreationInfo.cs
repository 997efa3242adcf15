using System;
using System.Collections.Generic;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A user image with the detection settings of its dynamic mask types.</summary>
public class DynamicMaskCreationInfo
{
    [System.Text.Json.Serialization.JsonInclude] public TemplateUserImageInfo UserImage { get; private init; }

    public IEnumerable<SQMethodMasksControl> EnumerateMaskControls() => throw new NotImplementedException();

    public static DynamicMaskCreationInfo CreateWithSettings(TemplateUserImageInfo userImage,
        SQMethodMasksControl[] settings) => throw new NotImplementedException();
}
