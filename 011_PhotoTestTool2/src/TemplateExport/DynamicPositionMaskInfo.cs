using System.ComponentModel;
using System.Drawing.Design;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer placed by where the masks are.</summary>
[Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.DynamicMaskUIEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
public class DynamicPositionMaskInfo : DynamicMaskGeometry
{
    public DynamicPositionType PositionType { get; set; }
}
