using System.Drawing;
using Cyotek.Windows.Forms;
using Microsoft.Msagl.GraphViewerGdi;
using PhotoTestTool2.CustomUI.MaskDependencies;
using PhotoTestTool2.DynamicMaskEditor;
using PhotoTestTool2.TemplateExport;
using Graph = Microsoft.Msagl.Drawing.Graph;
using MsaglColor = Microsoft.Msagl.Drawing.Color;

// Template → Show layer dependencies, and which detector masks the layers use (the detection editor's marks); the
// position graph of the mask editor is tested through the editor (DynamicMaskEditorTests).
public class LayerDependencyGraphTests
{
    // "Лицо" masks "Рамка" and places "Фото 2"; "Фото 2" places "Рамка"; two regions share the name "SQ".
    private readonly TemplateUserImageInfo face = new() { Name = "Лицо" };
    private readonly TemplateUserImageInfo sq1 = new() { Name = "SQ", LayerPersistentId = 8 }, sq2 = new() { Name = "SQ", LayerPersistentId = 9 };
    private readonly TemplateUserImageInfo photo2 = new() { Name = "Фото 2", ImageIndex = 1 };
    private readonly TemplateLayerInfo frame = new() { Name = "Рамка" };
    private readonly TemplateOrientationInfo orientation;

    public LayerDependencyGraphTests()
    {
        photo2.DynamicPosition = new DynamicPositionMaskInfo { Masks = [new DynamicMaskInfo(face)] };
        frame.DynamicMask = new DynamicMaskApplyInfo { Masks = [new DynamicMaskInfo(face)] };
        frame.DynamicPosition = new DynamicPositionMaskInfo { Masks = [new DynamicMaskInfo(photo2)] };
        orientation = new TemplateOrientationInfo { Orientation = TemplateOrientation.Vertical, LayersXml = [face, photo2, frame, sq1, sq2] };
    }

    private static (Graph Graph, Size Legend) Show(MasksDependencyGraphVisualizationForm form)
    {
        using (form)
            return (form.Controls.OfType<GViewer>().Single().Graph, form.Controls.OfType<ImageBox>().Single().Image.Size);
    }

    private static string[] Edges(Graph graph) =>
        graph.Edges.Select(e => $"{e.SourceNode.LabelText}>{e.TargetNode.LabelText} {e.Attr.Color.R},{e.Attr.Color.G},{e.Attr.Color.B}").OrderBy(x => x, StringComparer.Ordinal).ToArray();

    private static string Rgb(MsaglColor c) => $"{c.R},{c.G},{c.B}";

    [Fact]
    public void MasksAndPositionGraph_HasANodePerLayer_AndAnEdgePerSource_InTheKindsColour_WithA390x70Legend()
    {
        var (graph, legend) = Show(MasksDependencyGraphVisualizationForm.CreateMasksAndPositionDependencyGraphVisualizationForm(orientation));

        Assert.Equal(["SQ", "SQ", "Лицо", "Рамка", "Фото 2"], graph.Nodes.Select(n => n.LabelText).OrderBy(x => x, StringComparer.Ordinal));
        string mask = Rgb(GraphWorkerBase.MaskEdgeColor), position = Rgb(GraphWorkerBase.PositionEdgeColor);
        Assert.NotEqual(mask, position);
        Assert.Equal([$"Лицо>Рамка {mask}", $"Лицо>Фото 2 {position}", $"Фото 2>Рамка {position}"], Edges(graph));
        Assert.Equal(new Size(390, 70), legend);
        Assert.Empty(new DynamicMasksAndPositionGraphWorker().CreateSimpleGraph(null).Nodes);
    }

    [Fact]
    public void MaskIsUsed_CountsTheEditedLayersPendingMaskOrPosition_InPlaceOfItsStoredOne()
    {
        var hairOfFace = new DynamicMaskApplyInfo { Masks = [new DynamicMaskInfo(face) { FilterType = DynamicMaskKind.hair }] };

        Assert.False(MaskUsageChecker.MaskIsUsed(DynamicMaskKind.hair, face, null, null));
        Assert.True(MaskUsageChecker.MaskIsUsed(DynamicMaskKind.hair, face, hairOfFace, frame));
        Assert.True(MaskUsageChecker.MaskIsUsed(DynamicMaskKind.face, photo2, hairOfFace, frame));
        Assert.False(MaskUsageChecker.MaskIsUsed(DynamicMaskKind.face, photo2, new DynamicPositionMaskInfo(), frame));
    }
}
