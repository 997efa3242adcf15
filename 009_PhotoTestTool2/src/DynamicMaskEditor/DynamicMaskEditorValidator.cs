using System.Collections.Generic;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>Checks an edited mask or position before the editor accepts it.</summary>
public class DynamicMaskEditorValidator
{
    /// <summary>How the validator reports what it finds.</summary>
    public interface IValidationActions
    {
        void ShowErrorMessage(string message);

        void ShowMasksDependencyGraph(DynamicMaskGeometry result, TemplateLayerInfoBase layer, string message,
            List<TemplateLayerInfoBase> cycleFound);
    }
}
