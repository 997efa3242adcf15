using System.ComponentModel;
using System.Drawing.Design;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A dynamic mask applied to a layer, optionally in place of the layer's own Photoshop mask.</summary>
[Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.DynamicMaskUIEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
public class DynamicMaskApplyInfo : DynamicMaskGeometry
{
    public bool IgnorePSDMask { get; set; }
}
