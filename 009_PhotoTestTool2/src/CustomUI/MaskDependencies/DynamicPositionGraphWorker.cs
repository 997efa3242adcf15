using System.Collections.Generic;
using Microsoft.Msagl.Drawing;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using Color = Microsoft.Msagl.Drawing.Color;

namespace PhotoTestTool2.CustomUI.MaskDependencies
{
    /// <summary>The graph of the layers' dynamic positions, with a layer's unsaved edit in place of its saved one.</summary>
    public class DynamicPositionGraphWorker(bool cycleMode) : GraphWorkerBase
    {
        /// <summary>In cycle mode the legend also names the red of the cycle that HighlightCycle paints.</summary>
        protected override IEnumerable<(Color Color, string Text)> LegendItems => cycleMode
            ? [(PositionEdgeColor, StringResources.MasksDependencyGraph_LegendPosition), (Color.Red, StringResources.MasksDependencyGraph_LegendCycle)]
            : [(PositionEdgeColor, StringResources.MasksDependencyGraph_LegendPosition)];

        public Graph CreateSimpleGraph(TemplateOrientationInfo info, TemplateLayerInfoBase editedLayer,
            DynamicMaskGeometry editedGeometry)
        {
            var graph = CreateLayersGraph(info);
            foreach (var layer in info?.Layers ?? [])
            {
                var geometry = layer == editedLayer ? editedGeometry : (layer as IDynamicPositionTarget)?.DynamicPosition;
                AddEdges(graph, layer, geometry, PositionEdgeColor);
            }
            return graph;
        }
    }
}
