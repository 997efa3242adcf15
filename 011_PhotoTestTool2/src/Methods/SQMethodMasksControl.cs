using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Methods;

/// <summary>Detection settings of one dynamic mask type of a user image.</summary>
public abstract class SQMethodMasksControl : SQMethodBase
{
    public DynamicMaskType MaskType { get; set; }
}
