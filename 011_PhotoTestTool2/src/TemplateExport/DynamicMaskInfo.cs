namespace PhotoTestTool2.TemplateExport;

public class DynamicMaskInfo
{
}
