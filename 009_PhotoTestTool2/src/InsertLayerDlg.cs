namespace PhotoTestTool2;

/// <summary>Asks for the name of a layer to insert (the layers job, a later issue of issue 8's list).</summary>
public class InsertLayerDlg : Form
{
    public InsertLayerDlg(string defaultName, string? prefix = null, string[]? reservedNames = null) => throw new NotImplementedException();

    public string LayerName { get; private set; }
}
