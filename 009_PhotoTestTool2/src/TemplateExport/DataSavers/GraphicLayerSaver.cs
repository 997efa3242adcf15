using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport.DataSavers;

/// <summary>Writes a graphic layer's settings into the project (the layers job, a later issue of issue 8's list).</summary>
public static class GraphicLayerSaver
{
    public static void UpdateGraphicLayerInfo(TemplateLayerInfo layer, Ptt2Project project) => throw new NotImplementedException();
}
