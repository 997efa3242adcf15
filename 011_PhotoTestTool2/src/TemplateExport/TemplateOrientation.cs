using System.ComponentModel;

namespace PhotoTestTool2.TemplateExport;

/// <summary>Template orientations by frame proportion (width / height); flags so a template can hold several.</summary>
[Flags]
public enum TemplateOrientation
{
    NONE = 0,
    [Description("вертикальная")] Vertical = 1,
    [Description("горизонтальная")] Horizontal = 2,
    [Description("квадратная")] Square = 4,
    [Description("сторис")] Strip = 8,
    [Description("панорама")] Panorama = 16,
    /// <summary>A template for every proportion: no orientation, unlike NONE, the empty set.</summary>
    [Description("универсальная")] Universal = 32,
    /// <summary>A photo shown whole, not cut to one orientation.</summary>
    Split = 64,
}

public static class TemplateOrientationExtensions
{
    /// <summary>9:16 and narrower is Stories, up to 9:10 Vertical, up to 10:9 Square, up to 2:1 Horizontal, wider Panorama.</summary>
    public static TemplateOrientation FromProportion(float proportion) => proportion switch
    {
        <= 0 => TemplateOrientation.NONE,
        <= 0.6f => TemplateOrientation.Strip,
        < 0.9f => TemplateOrientation.Vertical,
        <= 1.12f => TemplateOrientation.Square,
        <= 2f => TemplateOrientation.Horizontal,
        _ => TemplateOrientation.Panorama,
    };

    /// <summary>The orientation's part of output names, e.g. "vertical".</summary>
    public static string GetSuffix(this TemplateOrientation orientation) => orientation.ToString().ToLowerInvariant();

    /// <summary>A layer of proportion 0 belongs to every orientation.</summary>
    public static bool OrientationMatch(this TemplateOrientation orientation, float proportion) =>
        proportion == 0 || FromProportion(proportion) == orientation;
}
