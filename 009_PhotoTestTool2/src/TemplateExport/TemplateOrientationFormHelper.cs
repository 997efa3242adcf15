using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport.OrientationManager;
using SystemDialogs;

namespace PhotoTestTool2.TemplateExport
{
    /// <summary>
    /// The copy-orientation dialog's logic: the new document's state and default name, the result and
    /// its check.
    /// </summary>
    public class TemplateOrientationFormHelper
    {
        public static readonly TemplateOrientation[] ALL_ORIENTATIONS =
        {
            TemplateOrientation.Vertical, TemplateOrientation.Horizontal, TemplateOrientation.Square,
            TemplateOrientation.Strip, TemplateOrientation.Panorama
        };

        private readonly TemplateInfo template;
        private readonly string projectName;
        private readonly IMessageBoxProvider messageBoxProvider;

        public TemplateOrientationFormHelper(TemplateInfo template, string projectName, IMessageBoxProvider messageBoxProvider)
        {
            this.template = template;
            this.projectName = projectName;
            this.messageBoxProvider = messageBoxProvider;
        }

        /// <summary>
        /// The default name for a copy pasted as the target, unless the user typed a name of his own:
        /// an empty name, or the default of another target, is replaced; null keeps the current one.
        /// </summary>
        public string GetDefaultNewDocFilename(string currentName, ComboItem source, ComboItem target)
        {
            if (target == null || target.IsEmpty)
                return null;
            if (currentName.Length > 0 && !ALL_ORIENTATIONS.Any(o => currentName == GetDefaultName(source, o)))
                return null;
            return GetDefaultName(source, target.Orientation.Value);
        }

        /// <summary>The project's name (else the source document's) with the orientation's suffix.</summary>
        private string GetDefaultName(ComboItem source, TemplateOrientation target)
        {
            var baseName = Path.GetFileNameWithoutExtension(projectName ?? string.Empty);
            if (baseName.Length == 0 && source is { IsEmpty: false })
                baseName = Path.GetFileNameWithoutExtension(GetDocument(source.Orientation.Value));
            return GetNewDocFileName($"{baseName}_{target.GetSuffix()}");
        }

        /// <summary>The typed name as a file name: characters a file name can't hold become '_', and it ends in .psd.</summary>
        public string GetNewDocFileName(string name)
        {
            foreach (var c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name.EndsWith(".psd", StringComparison.OrdinalIgnoreCase) ? name : name + ".psd";
        }

        /// <summary>
        /// A new document is a must unless the template's orientations already share one (joined)
        /// document, where the copy may go as another orientation's layer set.
        /// </summary>
        public (bool Checked, bool Enabled) GetNewDocumentUiState()
        {
            bool joined = template.Documents.Count > 1 && template.Documents.Values.Distinct(StringComparer.OrdinalIgnoreCase).Count() == 1;
            return joined ? (false, true) : (true, false);
        }

        public CopySettings CreateResult(ComboItem source, ComboItem target, ComboItem change, bool newDocRequested, string newDocFileName)
        {
            var sourceDocument = GetDocument(source.Orientation.Value);
            return new CopySettings
            {
                Source = source.Orientation.Value,
                Target = target.Orientation.Value,
                PanoramaNewOrientation = source.Orientation == TemplateOrientation.Panorama ? change?.Orientation : null,
                NewDocument = newDocRequested,
                NewDocumentPath = newDocRequested
                    ? Path.Combine(sourceDocument.Length > 0 ? Path.GetDirectoryName(sourceDocument) : string.Empty, newDocFileName)
                    : null,
            };
        }

        /// <summary>Refuses, telling the user, a new document that would overwrite an existing file.</summary>
        public bool ValidateResult(CopySettings settings)
        {
            if (settings.NewDocument && File.Exists(settings.NewDocumentPath))
            {
                messageBoxProvider.Show(string.Format(StringResources.OrientationFormMBFileExists, settings.NewDocumentPath),
                    StringResources.MBTitleError, UserResponseOption.OK, MessageType.Error);
                return false;
            }
            return true;
        }

        private string GetDocument(TemplateOrientation orientation) =>
            template.Documents.TryGetValue(orientation, out var path) && path != null ? path : string.Empty;

        /// <summary>An orientation in the dialog's lists; the empty item stands for no choice.</summary>
        public class ComboItem
        {
            public static readonly ComboItem EMPTY = new ComboItem(null);

            public ComboItem(TemplateOrientation? orientation)
            {
                Orientation = orientation;
            }

            public TemplateOrientation? Orientation { get; }

            /// <summary>The lists' ValueMember and DisplayMember.</summary>
            public ComboItem Self => this;
            public string Name => ToString();

            public bool IsEmpty => Orientation == null;

            public override string ToString() => Orientation?.GetFriendlyName() ?? string.Empty;
        }
    }
}
