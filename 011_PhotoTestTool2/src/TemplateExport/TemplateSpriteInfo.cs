using System.Drawing;
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

public class TemplateSpriteInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.SpriteLayer;

    /// <summary>The Photoshop group the sprite belongs to, if any; its sprites share the group's bounds.</summary>
    [XmlIgnore] public GroupInfo group { get; set; }

    /// <summary>The property the rasterization manager is opened on.</summary>
    [System.ComponentModel.Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.CustomUI.RasterizationManagerForm, PhotoTestTool2]], PhotoTestTool2", typeof(System.Drawing.Design.UITypeEditor))]
    [XmlIgnore, System.ComponentModel.Browsable(false)] public object EditorRunnerField { get; set; }

    public class GroupInfo
    {
        public Rectangle Bounds { get; set; }
    }
}
