using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport.DataSavers;

/// <summary>Writes a user image layer's settings into the project (the layers job, a later issue of issue 8's list).</summary>
public static class UserImageSaver
{
    public static void UpdateUserImageInfo(TemplateUserImageInfo userImage, Ptt2Project project) => throw new NotImplementedException();
}
