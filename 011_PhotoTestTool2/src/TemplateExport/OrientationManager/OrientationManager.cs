namespace PhotoTestTool2.TemplateExport.OrientationManager;

public static class OrientationManager
{
}
