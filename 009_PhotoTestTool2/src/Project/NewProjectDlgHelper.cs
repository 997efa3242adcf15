using System.ComponentModel;
using PhotoTestTool2.Core;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.Project;

/// <summary>
/// The new-project dialog's logic: the documents offered, the save path and the checks on OK. Written
/// with the projects job (a later issue of issue 8's list).
/// </summary>
public class NewProjectDlgHelper
{
    public NewProjectDlgHelper(TestTool tool, IUserInteractionProvider userInteraction) => throw new NotImplementedException();

    public List<DisplayedDocInfo> GetDocumentsList() => throw new NotImplementedException();

    public Dictionary<TemplateOrientation, string> GetSelectedDocuments(IEnumerable<DisplayedDocInfo> documents) =>
        throw new NotImplementedException();

    public bool TryGetMinMaxDimOfSelectedDocs(IEnumerable<DisplayedDocInfo> documents, bool useSelected, out int dimension) =>
        throw new NotImplementedException();

    public OkStatus OkButtonAction(DialogContent content) => throw new NotImplementedException();

    public class DialogContent
    {
        public bool UseNewPSD { get; set; }
        public BindingList<DisplayedDocInfo> Documents { get; set; }
        public bool UseSubsizes { get; set; }
        public ISet<int> Subsizes { get; set; }
    }

    public record OkStatus(bool Success, string Path, ISet<int> Subsizes);
}
