using System.ComponentModel;
using System.Text.Json.Serialization;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods;

/// <summary>
/// Detection settings of one dynamic mask type of a user image: as such, for the kinds whose detection carries none
/// of its own; the face and skin detections carry theirs in the derived controls.
/// </summary>
[JsonDerivedType(typeof(SQMethodFaceMaskControl), "face"), JsonDerivedType(typeof(SQMethodSkinMaskControl), "skin")]
public class SQMethodMasksControl : SQMethodBase
{
    [Browsable(false)] public DynamicMaskType MaskType { get; set; }

    public override string Name => MaskType.MaskKind.ToString();

    protected override IEnumerable<(string Key, object Value)> GetParams() => [];

    /// <summary>The control of the kind with its default settings.</summary>
    public static SQMethodMasksControl CreateDefault(DynamicMaskKind kind)
    {
        SQMethodMasksControl control = kind switch
        {
            DynamicMaskKind.face => new SQMethodFaceMaskControl(),
            DynamicMaskKind.skin => new SQMethodSkinMaskControl(),
            _ => new SQMethodMasksControl(),
        };
        control.MaskType = kind;
        return control;
    }
}
