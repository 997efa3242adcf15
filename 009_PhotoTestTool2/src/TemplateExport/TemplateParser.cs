namespace PhotoTestTool2.TemplateExport;

/// <summary>Reads a template from its PSD documents.</summary>
public class TemplateParser
{
    /// <summary>A layer read again and the layers that depend on it.</summary>
    public class ReparseLayerInfo
    {
        public TemplateLayerInfoBase reparsedLayerInfo;
        public List<TemplateLayerInfoBase> relatedLayers = [];
    }
}
