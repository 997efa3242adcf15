namespace PhotoTestTool2.Processing.Xml;

/// <summary>
/// Unset values default to Jpeg, which is 0.
/// </summary>
public enum ResultFormat
{
    Jpeg,
    Gif,
}
