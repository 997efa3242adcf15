using System;
using Microsoft.Msagl.Drawing;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI.MaskDependencies
{
    /// <summary>The graph of the layers' dynamic positions, with a layer's unsaved edit in place of its saved one.</summary>
    public class DynamicPositionGraphWorker(bool cycleMode) : GraphWorkerBase
    {
        public Graph CreateSimpleGraph(TemplateOrientationInfo info, TemplateLayerInfoBase editedLayer,
            DynamicMaskGeometry editedGeometry) => throw new NotImplementedException();
    }
}
