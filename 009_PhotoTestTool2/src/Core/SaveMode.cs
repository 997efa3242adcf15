namespace PhotoTestTool2.Core;

public enum SaveMode
{
    Save,
    SaveAs,
}
