/*
 * Dialog that asks the user for file paths of the document types in docsToFind, with one selector
 * control per type and unneeded rows hidden. Each pick goes through TrySetNewPath, which rejects
 * paths already in use, updates the selector and copies its non-null paths into the helper's
 * dictionary that DocPaths exposes. The continue-with-psd button is enabled only while every
 * needed path exists on disk. OK re-validates through the helper before closing. The without-psd
 * button appears only when a cached template is available and sets ProceedWithoutPsd.
 */
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    public partial class RestoreDocumentsForm : GATrackedForm
    {
        /// <summary>
        /// Owns the path dictionary, the list of types to find and the conflict and validity
        /// checks.
        /// </summary>
        readonly RestoreDocumentsHelper commons;

        protected readonly Dictionary<Document.TYPE, RestoreDocumentUserControl> pathSelectors;

        public IReadOnlyDictionary<Document.TYPE, string> DocPaths => commons.docPaths;

        public bool ProceedWithoutPsd { get; private set; } = false;

        /// <summary>
        /// Only non-null selector paths are copied; a null path leaves any existing entry for that
        /// type unchanged.
        /// </summary>
        void UpdateDocPaths()
        {
            foreach (var kv in pathSelectors)
                if (kv.Value.DocPath != null)
                    commons.docPaths[kv.Key] = kv.Value.DocPath;
        }

        /// <summary>
        /// allDocs must hold a key for every type in docsToFind, because the loop below reads it
        /// with the indexer, which throws KeyNotFoundException otherwise.
        /// </summary>
        public RestoreDocumentsForm(IReadOnlyDictionary<Document.TYPE, string> allDocs, List<Document.TYPE> docsToFind, bool cachedTemplateAvailable = false)
        {
            commons = new RestoreDocumentsHelper(
                allDocs,
                docsToFind,
                cachedTemplateAvailable,
                new SystemDialogs.MessageBoxProviderImpl(this)
                );

            InitializeComponent();
            // Mono wraps an auto-sized label at its minimum width, not at the width it is docked to.
            DocumentNotFoundLabel.MinimumSize = new Size(ClientSize.Width, DocumentNotFoundLabel.MinimumSize.Height);
            // LocalizeComponent reads commons.CachedTemplateAvailable, so the helper must be built
            // before this call.
            LocalizeComponent();

            // Built after InitializeComponent because the designer creates these controls.
            pathSelectors = new()
            {
                {Document.TYPE.UNIVERSAL, RestoreDocumentUniversal },
                {Document.TYPE.VERTICAL, RestoreDocumentVertical },
                {Document.TYPE.HORIZONTAL, RestoreDocumentHorizontal },
                {Document.TYPE.SQUARE, RestoreDocumentSquare },
                {Document.TYPE.STORIES, RestoreDocumentStories }
            };
            foreach (var kv in pathSelectors)
            {
                kv.Value.DocType = kv.Key;
                var visible = docsToFind.Contains(kv.Key);
                kv.Value.Visible = visible;
                // Hidden selectors get no handler and no starting path.
                if (visible)
                {
                    kv.Value.DocPath = allDocs[kv.Key];
                    kv.Value.PathSelected += (s, e) =>
                    {
                        var docType = (s as RestoreDocumentUserControl)!.DocType;
                        TrySetNewPath(e.NewPath, docType);
                    };
                }
            }
            // Seeds the shared dictionary with the starting paths of the visible selectors.
            UpdateDocPaths();

            ContinueWithoutPsd.Visible = cachedTemplateAvailable;
        }

        private void LocalizeComponent()
        {
            this.Text = StringResources.RestoreDocumentFormTitle;
            var labelText = StringResources.RestoreDocumentFormDescription;
            if (commons.CachedTemplateAvailable) labelText += StringResources.RestoreDocumentFormDescriptionNoPsd;
            this.DocumentNotFoundLabel.AddTextWithLinkArea(labelText, StringResources.RestoreDocumentFormFaqLinkText);
            this.DocumentNotFoundLabel.LinkClicked += DocumentNotFoundLabel_LinkClicked;

            this.ContinueWithoutPsd.Text = StringResources.RestoreDocumentFormContinueWithoutPsd;
            this.ContinueWithPsd.Text = StringResources.RestoreDocumentFormContinueWithPsd;
        }

        private void DocumentNotFoundLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            commons.OpenFaqLink();
        }

        void UpdateUIState()
        {
            // Types outside docsToFind are ignored, and File.Exists returns false for a null path;
            // e.g. docsToFind = {VERTICAL} with a vertical path missing on disk keeps the button
            // disabled.
            ContinueWithPsd.Enabled = pathSelectors.All(x => !commons.docsToFind.Contains(x.Key) || File.Exists(x.Value.DocPath!));
        }

        private void RestoreDocumentsForm_Load(object sender, EventArgs e)
        {
            var height = this.Height;

            // Adds the extra height of the wrapped label, e.g. 69 high against a minimum of 23
            // adds 46.
            height += DocumentNotFoundLabel.Height - DocumentNotFoundLabel.MinimumSize.Height;
            foreach (var hiddenSelector in pathSelectors.Values.Where(x => !x.Visible))
            {
                // E.g. three hidden 92-high rows remove 276 pixels.
                height -= hiddenSelector.Height; // height of a single user control row
            }

            Size = new Size(Width, height);
            MinimumSize = Size; // do not allow to resize
            MaximumSize = new Size(MaximumSize.Width, height); // do not allow to resize vertically
            CenterToParent(); // move to center of parents center

            // The button starts disabled in the designer, so its first real state is set here.
            UpdateUIState();
        }

        protected void buttonOk_Click(object sender, EventArgs e)
        {
            // An invalid set leaves the dialog open.
            if (!commons.AllDocsValid(DocPaths.Values)) return;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ContinueWithoutPsd_Click(object sender, EventArgs e)
        {
            ProceedWithoutPsd = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Set new doc path only if it does not conflicts with other paths
        /// </summary>
        public void TrySetNewPath(string newPath, Document.TYPE docType)
        {
            // On conflict the selector and the shared dictionary stay unchanged.
            if (commons.HasPathConflict(newPath, docType))
            {
                MessageBox.Show(this, StringResources.SplitDlgMBPathAlreadyUsed, StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            pathSelectors[docType].DocPath = newPath;
            UpdateUIState();
            UpdateDocPaths();
        }
    }
}
