using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport.DataSavers;

/// <summary>Writes a graphic layer's settings (its dynamic mask and position) into the project, under the layer's Photoshop id.</summary>
public static class GraphicLayerSaver
{
    public static void UpdateGraphicLayerInfo(TemplateLayerInfo layer, Ptt2Project project) => project.SetLayerSettings(layer);
}
