using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;
using PhotoTestTool2.TemplateExport;
using SpriteLib;

namespace PhotoTestTool2.Methods;

/// <summary>A filter method as an object; written to the template as its Name and "key=value;..." parameters.</summary>
public abstract class SQMethodBase
{
    public abstract string Name { get; }

    public virtual string FriendlyName => Name;

    /// <summary>A disabled method stays in the layer's list but is not applied.</summary>
    public bool Enabled { get; set; } = true;

    /// <summary>The user image layer the method belongs to.</summary>
    [XmlIgnore] public TemplateUserImageInfo UserImage { get; set; }

    protected abstract IEnumerable<(string Key, object Value)> GetParams();

    /// <summary>The parameters as "key=value;..."; with <paramref name="includeEmpty"/> unset, empty values are left out.</summary>
    public string GetParamsString(bool includeEmpty) => string.Join(";", GetParams()
        .Select(p => (p.Key, Value: FormatValue(p.Value)))
        .Where(p => includeEmpty || p.Value.Length != 0)
        .Select(p => p.Key + "=" + p.Value));

    private static string FormatValue(object value) => value switch
    {
        bool b => b ? "TRUE" : "FALSE",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value?.ToString() ?? "",
    };

    public SQMethodBase Clone() => (SQMethodBase)MemberwiseClone();

    /// <summary>Weighted points as "(point,weight),(point,weight)...".</summary>
    protected static string FormatPosition(IEnumerable<PositionPoint> position) =>
        string.Join(",", position.Select(x => FormattableString.Invariant($"({(int)x.facePoint},{x.weight})")));

    /// <summary>A point pair as "(first,second)"; none as empty.</summary>
    protected static string FormatPair(Tuple<FacePoint, FacePoint> pair) => pair == null ? "" : $"({(int)pair.Item1},{(int)pair.Item2})";

    protected static string FormatColor(Color color) => $"#{color.R:X2}{color.G:X2}{color.B:X2}";

    protected static List<PositionPoint> ClonePosition(IEnumerable<PositionPoint> position) =>
        position.Select(x => new PositionPoint { facePoint = x.facePoint, weight = x.weight }).ToList();

    protected static bool SamePosition(List<PositionPoint> a, List<PositionPoint> b) =>
        a.Select(x => (x.facePoint, x.weight)).SequenceEqual(b.Select(x => (x.facePoint, x.weight)));
}
