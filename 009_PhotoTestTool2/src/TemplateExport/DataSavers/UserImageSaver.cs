using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport.DataSavers;

/// <summary>
/// Writes a user image layer's settings (photo index, type, masks, detection) into the project, under the layer's
/// Photoshop id.
/// </summary>
public static class UserImageSaver
{
    public static void UpdateUserImageInfo(TemplateUserImageInfo userImage, Ptt2Project project) => project.SetLayerSettings(userImage);
}
