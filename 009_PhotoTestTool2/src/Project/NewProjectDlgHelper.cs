using System.ComponentModel;
using PhotoTestTool2.Core;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.Project;

/// <summary>
/// The new-project dialog's logic: the documents offered (those open in Photoshop with a file), the save path
/// and the checks on OK.
/// </summary>
public class NewProjectDlgHelper
{
    private readonly TestTool tool;
    private readonly IUserInteractionProvider userInteraction;

    public NewProjectDlgHelper(TestTool tool, IUserInteractionProvider userInteraction)
    {
        this.tool = tool;
        this.userInteraction = userInteraction;
    }

    /// <summary>Each open document with a file, offered for the orientation of its proportion unless an earlier one has it.</summary>
    public List<DisplayedDocInfo> GetDocumentsList()
    {
        var documents = new List<DisplayedDocInfo>();
        tool.ExecuteWithPsApplication(application =>
        {
            foreach (Photoshop.Document document in application.Documents)
            {
                if (document.FullName.Length == 0)
                    continue;
                var orientation = TemplateOrientationExtensions.FromProportion((float)(document.Width / document.Height));
                if (orientation == TemplateOrientation.Panorama || documents.Any(x => x.Orientation == orientation))
                    orientation = TemplateOrientation.NONE;
                documents.Add(new DisplayedDocInfo { Name = document.Name, Path = document.FullName, Orientation = orientation });
            }
        });
        return documents;
    }

    public Dictionary<TemplateOrientation, string> GetSelectedDocuments(IEnumerable<DisplayedDocInfo> documents) =>
        documents.Where(x => x.Orientation != TemplateOrientation.NONE).ToDictionary(x => x.Orientation, x => x.Path);

    /// <summary>The shortest longer side of the chosen documents, or with new documents the longer side they are made with.</summary>
    public bool TryGetMinMaxDimOfSelectedDocs(IEnumerable<DisplayedDocInfo> documents, bool useSelected, out int dimension)
    {
        dimension = TestTool.NewDocumentLongerSide;
        return !useSelected || ProjectDlgCommons.TryGetMinMaxDim(tool, GetSelectedDocuments(documents).Values, out dimension);
    }

    /// <summary>
    /// Refuses chosen documents that <see cref="ProjectDlgCommons.CheckDocuments"/> finds wrong, then asks where to
    /// save the project; the subsizes are kept only when used.
    /// </summary>
    public OkStatus OkButtonAction(DialogContent content)
    {
        var failed = new OkStatus(false, null, null);
        var error = content.UseNewPSD ? null : ProjectDlgCommons.CheckDocuments(content.Documents);
        if (error != null)
        {
            userInteraction.Show(error, StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
            return failed;
        }

        var path = userInteraction.SelectFileToWrite(new SelectFileToWriteOptions(
            fileFilter: "Photo Test Tool Projects|*" + Ptt2Project.FileExtension, defaultExtension: Ptt2Project.FileExtension));
        return path == null ? failed : new OkStatus(true, path, content.UseSubsizes ? new HashSet<int>(content.Subsizes) : new HashSet<int>());
    }

    public class DialogContent
    {
        public bool UseNewPSD { get; set; }
        public BindingList<DisplayedDocInfo> Documents { get; set; }
        public bool UseSubsizes { get; set; }
        public ISet<int> Subsizes { get; set; }
    }

    public record OkStatus(bool Success, string Path, ISet<int> Subsizes);
}
