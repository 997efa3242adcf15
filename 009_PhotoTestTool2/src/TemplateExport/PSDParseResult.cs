namespace PhotoTestTool2.TemplateExport;

/// <summary>What parsing the template's PSD documents did: success and, per frame, the layers read again.</summary>
public class PSDParseResult
{
    public bool Succeded { get; set; }

    public Dictionary<int, TemplateParser.ReparseLayerInfo> ReparsedLayersInfo { get; } = [];
}
