using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text.Json.Serialization;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A user image with the detection settings of its dynamic mask types.</summary>
[Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.DynamicMaskDetectionUIEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
public class DynamicMaskCreationInfo
{
    [JsonInclude] public TemplateUserImageInfo UserImage { get; private init; }

    /// <summary>The settings made for some of the mask types; the others have their defaults.</summary>
    [JsonInclude] public SQMethodMasksControl[] Settings { get; private init; } = [];

    /// <summary>One control per mask type that detection makes (all but the dynamic position), its settings else its defaults.</summary>
    public IEnumerable<SQMethodMasksControl> EnumerateMaskControls() => DynamicMaskKindEnumerator.Masks
        .Where(kind => kind != DynamicMaskKind.DynamicPosition)
        .Select(kind => Settings.FirstOrDefault(x => x.MaskType == kind) ?? SQMethodMasksControl.CreateDefault(kind));

    public static DynamicMaskCreationInfo CreateWithSettings(TemplateUserImageInfo userImage,
        SQMethodMasksControl[] settings) => new() { UserImage = userImage, Settings = settings };
}
