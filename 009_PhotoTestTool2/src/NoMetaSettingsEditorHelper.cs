/*
 * Turns the edited value, a list of mask kinds, into one row per detector kind with its flag. It
 * also turns edited rows back into the list of flagged kinds, so GetNewValue expects the rows
 * GetDataSourceData built.
 */
using System.ComponentModel;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2;

/// <summary>
/// The no-meta setting per detector: the edited value lists the detectors whose detection runs
/// without meta data.
/// </summary>
public class NoMetaSettingsEditorHelper(object value)
{
    /// <summary>
    /// Kinds that get no row; every other enum value becomes a row.
    /// </summary>
    private static readonly DynamicMaskKind[] notDetectors =
        [DynamicMaskKind.DynamicPosition, DynamicMaskKind.Sticker, DynamicMaskKind.Local, DynamicMaskKind.Photo];

    public List<DetectorDisplayInfo> GetDataSourceData()
    {
        // A null value, or one that is not a kind list, counts as empty, so every row starts
        // unflagged.
        var noMeta = (value as IEnumerable<DynamicMaskKind>)?.ToList() ?? [];
        return Enum.GetValues(typeof(DynamicMaskKind)).Cast<DynamicMaskKind>()
            .Where(kind => !notDetectors.Contains(kind))
            .Select(kind => new DetectorDisplayInfo(kind) { IgnoreMeta = noMeta.Contains(kind) })
            .ToList();
    }

    public List<DynamicMaskKind> GetNewValue(BindingList<DetectorDisplayInfo> rows)
    {
        // Row order follows the enum, so the new list is in enum order whatever order the old
        // value had.
        return rows.Where(row => row.IgnoreMeta).Select(row => row.Kind).ToList();
    }

    public class DetectorDisplayInfo(DynamicMaskKind kind)
    {
        public DynamicMaskKind Kind { get; } = kind;

        public string DisplayName => Kind.GetFriendlyName();

        public bool IgnoreMeta { get; set; }
    }
}
