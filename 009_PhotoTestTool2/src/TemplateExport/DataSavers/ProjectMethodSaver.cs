using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport.DataSavers;

/// <summary>Writes a user image's filter methods into the project (the layers job, a later issue of issue 8's list).</summary>
public static class ProjectMethodSaver
{
    public static void UpdateMethodsInfo(TemplateUserImageInfo userImage, Ptt2Project project) => throw new NotImplementedException();
}
