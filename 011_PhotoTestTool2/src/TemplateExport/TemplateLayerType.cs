/*
 * The eight layer kinds; each layer class reports one through LayerType.
 */
namespace PhotoTestTool2.TemplateExport;

public enum TemplateLayerType
{
    GraphicLayer,
    UserImageLayer,
    SpriteLayer,
    ImageLayer,
    FaceWarpMeshLayer,
    MaskLayer,
    DisplacementMapLayer,
    BasisLayer,
}
