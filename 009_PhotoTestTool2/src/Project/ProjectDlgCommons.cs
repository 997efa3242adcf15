using PhotoTestTool2.Core;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

public static class ProjectDlgCommons
{
    /// <summary>Shows an error beside the auto-resize box while its value is not allowed: 200 to 10000 in steps of 100.</summary>
    public static void AddAutoresizeValidation(NumericUpDown autoResize, ErrorProvider errorProvider) =>
        autoResize.ValueChanged += (_, _) => errorProvider.SetError(autoResize,
            autoResize.Value is >= 200 and <= 10000 && autoResize.Value % 100 == 0 ? "" : StringResources.ProjectDlgAutoresizeValueError);

    /// <summary>
    /// What is wrong with the documents' orientations (no document has one, one orientation is chosen twice, or
    /// Universal beside others), or null when nothing is.
    /// </summary>
    public static string CheckDocuments(IEnumerable<DisplayedDocInfo> documents)
    {
        var chosen = documents.Select(x => x.Orientation).Where(x => x != TemplateOrientation.NONE).ToList();
        var repeated = chosen.GroupBy(x => x).FirstOrDefault(x => x.Count() > 1);
        if (chosen.Count == 0)
            return StringResources.ProjectDlgNoDocumentChosen;
        if (repeated != null)
            return string.Format(StringResources.ProjectDlgOrientationRepeatedFmt, PsdDataGridView.OrientationItems.First(x => x.Orientation == repeated.Key).Label);
        if (chosen.Contains(TemplateOrientation.Universal) && chosen.Count > 1)
            return StringResources.ProjectDlgUniversalWithOthers;
        return null;
    }

    /// <summary>The shortest of the documents' longer sides, read from the documents open in Photoshop; false when one is not open.</summary>
    public static bool TryGetMinMaxDim(TestTool tool, IEnumerable<string> paths, out int dimension)
    {
        var sides = new List<int>();
        var allOpen = true;
        tool.ExecuteWithPsApplication(application =>
        {
            var open = application.Documents.Cast<Photoshop.Document>().ToList();
            foreach (var path in paths)
            {
                var document = open.FirstOrDefault(x => string.Equals(x.FullName, Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase));
                allOpen &= document != null;
                if (document != null)
                    sides.Add((int)Math.Max(document.Width, document.Height));
            }
        });
        dimension = sides.DefaultIfEmpty(0).Min();
        return allOpen && sides.Count > 0;
    }
}
