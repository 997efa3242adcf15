using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Msagl.Drawing;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using Color = Microsoft.Msagl.Drawing.Color;

namespace PhotoTestTool2.CustomUI.MaskDependencies
{
    /// <summary>
    /// Builds the graph of which layers depend on which (through dynamic masks and positions) and its
    /// legend. A node stands for a layer (its Photoshop id, else its name: layers may share a name) and shows its name.
    /// </summary>
    public abstract class GraphWorkerBase
    {
        /// <summary>The colour of an edge from a mask source to the layer it masks.</summary>
        public static readonly Color MaskEdgeColor = new(0, 90, 220);

        /// <summary>The colour of an edge from a position source to the layer it places.</summary>
        public static readonly Color PositionEdgeColor = new(0, 150, 60);

        /// <summary>The legend's rows, top down: a colour and what it stands for.</summary>
        protected abstract IEnumerable<(Color Color, string Text)> LegendItems { get; }

        /// <summary>A graph with a node per layer of the orientation; none for a null orientation.</summary>
        protected static Graph CreateLayersGraph(TemplateOrientationInfo info)
        {
            var graph = new Graph();
            foreach (var layer in info?.Layers ?? [])
                AddNode(graph, layer);
            return graph;
        }

        private static string NodeId(TemplateLayerInfoBase layer) => layer.LayerPersistentId is { } id ? "#" + id : layer.Name;

        private static void AddNode(Graph graph, TemplateLayerInfoBase layer) => graph.AddNode(NodeId(layer)).LabelText = layer.Name;

        /// <summary>Adds an edge from each mask source of the geometry to the layer that uses it.</summary>
        protected static void AddEdges(Graph graph, TemplateLayerInfoBase layer, DynamicMaskGeometry geometry, Color color)
        {
            foreach (var mask in geometry?.Masks ?? [])
                graph.AddEdge(NodeId(mask.UserImageInfo), NodeId(layer)).Attr.Color = color;
        }

        /// <summary>Paints the layers of a dependency cycle, and the edges joining them, red; null draws nothing.</summary>
        public static void HighlightCycle(List<TemplateLayerInfoBase> cycleFound, Graph graph)
        {
            if (cycleFound == null)
                return;
            var ids = new HashSet<string>();
            foreach (var layer in cycleFound)
            {
                ids.Add(NodeId(layer));
                var node = graph.FindNode(NodeId(layer));
                if (node != null)
                    node.Attr.FillColor = Color.Red;
            }
            foreach (var edge in graph.Edges)
            {
                if (ids.Contains(edge.Source) && ids.Contains(edge.Target))
                    edge.Attr.Color = Color.Red;
            }
        }

        /// <summary>The legend as a 390 by 70 PNG stream: a coloured arrow and its meaning per row.</summary>
        public Stream DrawAndSaveLegend()
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(390, 70))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 9f))
            {
                graphics.Clear(System.Drawing.Color.White);
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                int y = 12;
                foreach (var (color, text) in LegendItems)
                {
                    using (var pen = new Pen(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B), 2f))
                    {
                        pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(4, 5);
                        graphics.DrawLine(pen, 8, y, 58, y);
                    }
                    graphics.DrawString(text, font, Brushes.Black, 68, y - 8);
                    y += 22;
                }
                bitmap.Save(stream, ImageFormat.Png);
            }
            stream.Position = 0;
            return stream;
        }
    }
}
