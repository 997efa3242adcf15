using System.Collections;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2;

/// <summary>Orders the layer list by layer kind (user photo regions, graphic layers, sprites, ...), keeping the
/// template's order within a kind.</summary>
public class LayersListItemSorter : IComparer
{
    public int Compare(object x, object y)
    {
        var a = (ListViewItem)x;
        var b = (ListViewItem)y;
        int byKind = Kind(a).CompareTo(Kind(b));
        return byKind != 0 ? byKind : a.Index.CompareTo(b.Index);
    }

    private static int Kind(ListViewItem item) => (item.Tag as TemplateLayerInfoBase)?.LayerType switch
    {
        TemplateLayerType.UserImageLayer => 0,
        TemplateLayerType.GraphicLayer => 1,
        TemplateLayerType layerType => 2 + (int)layerType,
        null => int.MaxValue,
    };
}
