/*
 * Starts from a node per layer. It then adds a MaskEdgeColor edge from each of a layer's mask
 * sources and a PositionEdgeColor edge from each of its position sources. A source that both masks
 * and places a layer gives two edges.
 */
using System.Collections.Generic;
using Microsoft.Msagl.Drawing;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using Color = Microsoft.Msagl.Drawing.Color;

namespace PhotoTestTool2.CustomUI.MaskDependencies
{
    /// <summary>The graph of the layers' dynamic masks and positions together.</summary>
    public class DynamicMasksAndPositionGraphWorker : GraphWorkerBase
    {
        protected override IEnumerable<(Color Color, string Text)> LegendItems =>
        [
            (MaskEdgeColor, StringResources.MasksDependencyGraph_LegendMask),
            (PositionEdgeColor, StringResources.MasksDependencyGraph_LegendPosition),
        ];

        public Graph CreateSimpleGraph(TemplateOrientationInfo info)
        {
            var graph = CreateLayersGraph(info);
            foreach (var layer in info?.Layers ?? [])
            {
                // A layer that is not a mask or position target gets no edges of that kind.
                AddEdges(graph, layer, (layer as IDynamicMaskTarget)?.DynamicMask, MaskEdgeColor);
                AddEdges(graph, layer, (layer as IDynamicPositionTarget)?.DynamicPosition, PositionEdgeColor);
            }
            return graph;
        }
    }
}
