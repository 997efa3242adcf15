using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport.DataSavers;

/// <summary>
/// Writes a user image's filter methods into the project: the project keeps the layer with its methods (in their
/// XML form, <see cref="TemplateUserImageInfo.MethodsXml"/>) under the layer's Photoshop id.
/// </summary>
public static class ProjectMethodSaver
{
    public static void UpdateMethodsInfo(TemplateUserImageInfo userImage, Ptt2Project project) => project.SetLayerSettings(userImage);
}
