using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Msagl.Drawing;
using PhotoTestTool2.TemplateExport;
using Color = Microsoft.Msagl.Drawing.Color;

namespace PhotoTestTool2.CustomUI.MaskDependencies
{
    /// <summary>
    /// Builds the graph of which layers depend on which (through dynamic masks and positions) and its
    /// legend. Nodes are named by layer name.
    /// </summary>
    public abstract class GraphWorkerBase
    {
        /// <summary>Paints the layers of a dependency cycle, and the edges joining them, red; null draws nothing.</summary>
        public static void HighlightCycle(List<TemplateLayerInfoBase> cycleFound, Graph graph)
        {
            if (cycleFound == null)
                return;
            var names = new HashSet<string>();
            foreach (var layer in cycleFound)
            {
                names.Add(layer.Name);
                var node = graph.FindNode(layer.Name);
                if (node != null)
                    node.Attr.FillColor = Color.Red;
            }
            foreach (var edge in graph.Edges)
            {
                if (names.Contains(edge.Source) && names.Contains(edge.Target))
                    edge.Attr.Color = Color.Red;
            }
        }

        /// <summary>The legend as a PNG stream. The dependency graphs belong to the mask-editor job.</summary>
        public Stream DrawAndSaveLegend() => throw new NotImplementedException();
    }
}
