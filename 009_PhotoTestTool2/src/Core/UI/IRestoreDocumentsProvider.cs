using PhotoTestTool2.Project.Xml;

namespace PhotoTestTool2.Core.UI;

/// <summary>Asks the user where a project's missing documents are, when the project is opened.</summary>
public interface IRestoreDocumentsProvider
{
    enum OpenMode
    {
        Cancel,
        OpenWithNewTemplate,
        TryOpenInPhotoshop,
    }

    record Result(OpenMode Mode, Dictionary<Document.TYPE, string>? DocPaths);

    Result RestoreDocuments(IReadOnlyDictionary<Document.TYPE, string> allDocs, List<Document.TYPE> docsToFind, bool cachedTemplateAvailable);
}
