using System.Collections.Generic;
using PhotoTestTool2.Project.Xml;

namespace PhotoTestTool2.Core.UI
{
    /// <summary>
    /// Asks the user where a project's documents are when they are not found at their saved paths.
    /// </summary>
    public interface IRestoreDocumentsProvider
    {
        enum OpenMode
        {
            Cancel,
            TryOpenInPhotoshop,
            OpenWithNewTemplate
        }

        record Result(OpenMode Mode, IReadOnlyDictionary<Document.TYPE, string> DocPaths);

        Result RestoreDocuments(IReadOnlyDictionary<Document.TYPE, string> allDocs, List<Document.TYPE> docsToFind, bool cachedTemplateAvailable);
    }
}
