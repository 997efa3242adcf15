namespace PhotoTestTool2.TemplateExport;

/// <summary>A user image's displacement map layer (its distortion mode), named after it; loaded with the template but not listed.</summary>
public class TemplateDisplacementMapInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.DisplacementMapLayer;

    /// <summary>The name of the displacement map of the user image called <paramref name="userImageName"/>.</summary>
    public static string NameFor(string userImageName) => userImageName + " DM";
}
