/*
 * A template layer whose LayerType reports a face warp mesh.
 */
namespace PhotoTestTool2.TemplateExport;

public class TemplateFaceWarpMeshInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.FaceWarpMeshLayer;
}
