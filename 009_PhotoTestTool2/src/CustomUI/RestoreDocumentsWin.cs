/*
 * Windows Forms provider that shows RestoreDocumentsForm modally over the current window and maps
 * its outcome. Any result other than OK becomes Cancel with null paths; OK becomes
 * OpenWithNewTemplate when the user chose to continue without psd, otherwise TryOpenInPhotoshop.
 */
using PhotoTestTool2.Core.UI;
using PhotoTestTool2.Project.Xml;
using SystemDialogs;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    public class RestoreDocumentsWin : IRestoreDocumentsProvider
    {
        readonly IParentWindowProviderWinForms getMessagesOwner;

        public RestoreDocumentsWin(IParentWindowProviderWinForms getMessagesOwner)
        {
            this.getMessagesOwner = getMessagesOwner;
        }

        public IRestoreDocumentsProvider.Result RestoreDocuments(IReadOnlyDictionary<Document.TYPE, string> allDocs, List<Document.TYPE> docsToFind, bool cachedTemplateAvailable)
        {
            using var form = new RestoreDocumentsForm(allDocs, docsToFind, cachedTemplateAvailable);
            if (form.ShowDialog(getMessagesOwner.CurrentWindow) != DialogResult.OK)
                return new (IRestoreDocumentsProvider.OpenMode.Cancel, null);
            // ToDictionary copies the paths, so the result stays usable after the form is
            // disposed.
            return new IRestoreDocumentsProvider.Result(
                form.ProceedWithoutPsd? IRestoreDocumentsProvider.OpenMode.OpenWithNewTemplate : IRestoreDocumentsProvider.OpenMode.TryOpenInPhotoshop, 
                form.DocPaths.ToDictionary(kv => kv.Key, kv => kv.Value));
        }
    }
}
