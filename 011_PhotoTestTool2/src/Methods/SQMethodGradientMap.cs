using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;

namespace PhotoTestTool2.Methods;

/// <summary>Maps luminosity onto a gradient of colour stops at 0..100.</summary>
public class SQMethodGradientMap : SQMethodBase
{
    public override string Name => "gradient_map";

    /// <summary>
    /// The editor is named by a type string resolved at run time, so renaming those types is not
    /// caught at compile time.
    /// </summary>
    [Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.CustomUI.GradientColorEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
    public List<ColorPoint> ColorPoints { get; set; } = [];

    /// <summary>
    /// Each stop is written as (color,location), and stops are joined by commas. Invariant culture
    /// keeps the dot, e.g. 12.5 not 12,5.
    /// </summary>
    protected override IEnumerable<(string, object)> GetParams() =>
        [("colors", string.Join(",", ColorPoints.Select(p => $"({FormatColor(p.Color)},{p.Location.ToString(CultureInfo.InvariantCulture)})")))];

    public record ColorPoint(Color Color, float Location);
}
