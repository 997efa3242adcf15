using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PhotoTestTool2.Project.Xml;
using SystemDialogs;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// State and rules of the restore-documents dialog: the path of every document type, the types
    /// the user must find, and whether a cached template lets the project open without them.
    /// </summary>
    public class RestoreDocumentsHelper
    {
        public readonly Dictionary<Document.TYPE, string> docPaths;
        public readonly List<Document.TYPE> docsToFind;
        private readonly IMessageBoxProvider messageBox;

        public RestoreDocumentsHelper(IReadOnlyDictionary<Document.TYPE, string> allDocs, List<Document.TYPE> docsToFind,
            bool cachedTemplateAvailable, IMessageBoxProvider messageBox)
        {
            docPaths = allDocs.ToDictionary(kv => kv.Key, kv => kv.Value);
            this.docsToFind = docsToFind;
            CachedTemplateAvailable = cachedTemplateAvailable;
            this.messageBox = messageBox;
        }

        public bool CachedTemplateAvailable { get; }

        /// <summary>A path conflicts when another document type already uses the same file.</summary>
        public bool HasPathConflict(string newPath, Document.TYPE docType)
        {
            return docPaths.Any(kv => kv.Key != docType && kv.Value != null &&
                                      string.Equals(Path.GetFullPath(kv.Value), Path.GetFullPath(newPath), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Every path must name an existing file; the first missing one is reported.</summary>
        public bool AllDocsValid(IEnumerable<string> paths)
        {
            var missing = paths.FirstOrDefault(p => !File.Exists(p));
            if (missing == null)
                return true;
            messageBox.Show(missing, Properties.StringResources.MBTitleError, icon: MessageType.Error);
            return false;
        }

        public void OpenFaqLink()
        {
            SysLib.SystemUtils.OpenHyperlink(Properties.StringResources.RestoreDocumentFormFaqLink);
        }
    }
}
